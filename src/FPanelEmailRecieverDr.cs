/*
 * One recipient button: clicking it passes its label and user id to the target compose view.
 */
using UnityEngine;

public class FPanelEmailRecieverDr : MonoBehaviour {

	public GameObject labelObj;

	private GameObject _target;
	private string _label;
	private string _userId;

	public string userId{
		get{return _userId;}
		set{
			_userId = value;
		}
	}

	public string label{
		get{return _label;}
		set{
			_label = value;
			labelObj.GetComponent<UILabel>().Text = _label;
		}
	}

	public GameObject target{
		get{return _target;}
		set{
			_target = value;
		}
	}

	public void OnClick(){
		if(_target != null){
			FPWriteEmailDriver drHandle = _target.GetComponent<FPWriteEmailDriver>();
			drHandle.nickName = label;
			drHandle.fromId = _userId;

			// nickName is set before fromId. The object three levels above this button is then
			// destroyed.
			Destroy(transform.parent.parent.parent.gameObject);
		}
	}
}
