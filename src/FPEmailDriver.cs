using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// Holds the content item and list view references for this panel.
/// </summary>
public class FPEmailDriver : MonoBehaviour {
	public GameObject FPanelContentItem;
	public GameObject FPanelListView;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){
	}
}
