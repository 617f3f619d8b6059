/*
 * Compose tab: passes a reply target on to the compose view and clears that view whenever the
 * tab's checkbox becomes unchecked.
 */
using UnityEngine;

public class FPWriteEmailTabDriver : MonoBehaviour {


    public GameObject targetReciever;

	public FPEmail _fpEmail;
	

	public FPEmail fpEmail{
		get{return _fpEmail;}
		set{
			_fpEmail = value;
			targetReciever.GetComponent<FPWriteEmailDriver>().fpEmail = _fpEmail;
        }
	}

	public void OnActivate () {
		
		bool isActive = GetComponent<UICheckbox>().isChecked;
		if(isActive == false)
		targetReciever.GetComponent<FPWriteEmailDriver>().cleanData();
	}
}
