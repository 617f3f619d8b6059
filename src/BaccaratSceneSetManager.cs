using UnityEngine;

/// <summary>
/// Keeps references to the bet text and the be-banker button objects.
/// </summary>
public class BaccaratSceneSetManager : MonoBehaviour {

	private GameObject betText;
	private GameObject beBankerButton;
	// Use this for initialization
	void Start () {
	
	}
}
