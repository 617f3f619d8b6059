/*
 * Selects the inbox or write-email tab by checking the matching child checkbox under CheckTabs,
 * passing the current email to the write tab, with the selected panel kept in a static field
 * shared by all instances.
 */
using UnityEngine;

public class FPEmailStartDr : MonoBehaviour
{
    public GameObject CheckTabs;
    public static FPanelType _fpanelType = FPanelType.none;
	public FPEmail _fpMail;
    public enum FPanelType
    {
        Inbox,
        WriteEmail,
        none
    }

	public FPEmail fpMail{
		get{
			return _fpMail;
		}
		set{
			_fpMail = value;
		}
	}

	public FPanelType fpanelType{
		get{
			return _fpanelType;
		}
		set{
			_fpanelType = value;
			GameObject obj = null;
			switch(_fpanelType)
			{
			// fpMail must be set before this assignment for the write tab to receive it.
			case FPanelType.WriteEmail:
				obj = CheckTabs.transform.FindChild("WriteEmail").gameObject;
				obj.GetComponent<FPWriteEmailTabDriver>().fpEmail = _fpMail;
				obj.GetComponent<UICheckbox>().isChecked = true;
				break;				
			case FPanelType.Inbox:
				obj = CheckTabs.transform.FindChild("Inbox").gameObject;
				obj.GetComponent<UICheckbox>().isChecked = true;
				break;				
			// Setting none checks no tab and leaves any checked tab as it is.
			default:
				break;
			}
		}
	}

	void OnDestroy()
	{
		// Clears the shared static choice so a later instance starts at none.
		_fpanelType = FPanelType.none;
	}
	
}
