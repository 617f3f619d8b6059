/// <summary>
/// On press down, loads the friends panel prefab for the device, parents it under
/// LoginSceneManager.rootPanel and sets its scale to 1. The iPhone layout is placed at x =
/// FPanelHelper.scrW(), and the iPad or PC layout is placed at the origin.
/// </summary>
public class HallsFriendDr: UnityEngine.MonoBehaviour
{
		private void OnPress(bool bol)
		{
				if (bol) {
						UnityEngine.GameObject _myFriendDlg = null;
						
						if (Base.IOS_IPHONE) {
								_myFriendDlg = Instantiate(UnityEngine.Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Friends/FPanel-Friends")) as UnityEngine.GameObject;
								_myFriendDlg.transform.parent = LoginSceneManager.rootPanel.transform;
								_myFriendDlg.transform.localPosition = new UnityEngine.Vector3(FPanelHelper.scrW(), 0, -200);
						} else if (Base.IOS_IPAD || Base.PC) {
								_myFriendDlg = Instantiate(UnityEngine.Resources.Load("Profabs/FunctionPanel/FPanel-Friends/FPanel-Friends")) as UnityEngine.GameObject;
								_myFriendDlg.transform.parent = LoginSceneManager.rootPanel.transform;
								_myFriendDlg.transform.localPosition = new UnityEngine.Vector3(0, 0, -250);
						}
						// If no platform flag is set, _myFriendDlg stays null and this line throws
						// NullReferenceException.
						_myFriendDlg.transform.localScale = new UnityEngine.Vector3(1,1,1);
				}
		}
}
