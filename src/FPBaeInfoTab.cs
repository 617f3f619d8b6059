/// <summary>
/// When the tab's checkbox is checked on activation, the base info panel's driver is asked to fetch
/// user info.
/// </summary>
public class FPBaeInfoTab : UnityEngine.MonoBehaviour {
	
	public UnityEngine.GameObject baseInfoPanel;
	
	void OnActivate(){
		bool isChecked = GetComponent<UICheckbox>().isChecked;
		
		if(isChecked){
			baseInfoPanel.GetComponent<FPBaseInfoDriver>().getUserInfo();
		}
	}
}
