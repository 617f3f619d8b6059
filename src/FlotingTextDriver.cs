/*
 * On click, clones _ft and spawns it at _target with fixed black text. The copy does not follow
 * the target and tweens 100 units upward over ten seconds.
 */
using UnityEngine;

public class FlotingTextDriver : MonoBehaviour {
	
	
	public GameObject _target;
	public FloatingText _ft;
	public UIFont font;
	public Transform parent;	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClick()
	{
		// _ft now holds the clone, so later clicks copy it.
		_ft = (FloatingText)Instantiate(_ft);
		
		Vector3 scale = _ft.transform.localScale;
		
						
		_ft.SpawnAt(_target, scale,parent);
		_ft.Init("Evil II", Color.black,_target);
		_ft.FollowTarget = false;
		_ft.TPosition.duration = 10f;
		_ft.TPosition.from = new Vector3(0f, 0f, 0f);
		
		_ft.TPosition.to = Vector3.up * 100f;
	}
}
