/*
 * Button that opens the account form in its chosen mode. In Register mode it removes itself once
 * an account exists or the user is not a guest. Any instance removes itself once the config value
 * stophappi reads "1".
 */
using UnityEngine;

public class CyradorHallNewAccountBtn : MonoBehaviour {

	public CyradorRegLoginManager.formType loginType = CyradorRegLoginManager.formType.Register;
	/// <summary>
	/// Set to the most recently awakened instance, so CyradorRegLoginManager can destroy it after a
	/// successful login or registration.
	/// </summary>
	public static GameObject current=null;
	// Use this for initialization
	void Awake () {
		current = gameObject;
		if (CyradorRegLoginManager.isCyradorAcccountCreate || UserData.loginType != UserData.LoginType.GUEST)
		{
			if(loginType == CyradorRegLoginManager.formType.Register)
				GameObject.Destroy(current);
		}
	}
	
	void Start () {
	}
	void Update () {
		if (UserData.configs != null && UserData.configs.Contains ("stophappi") && UserData.configs ["stophappi"].ToString () == "1") {
			GameObject.Destroy(gameObject);
		}
	}
	public void OnClick(){
		CyradorRegLoginManager.GoLoginReg (loginType);
	}
	
}
