/*
 * Shows a small menu with two ways to get chips: open the free-chips panel, or start a recharge.
 * Either choice closes this menu. On iPad builds an FPanelHelper component is added when the
 * object wakes.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FreeChips : MonoBehaviour {

	#region 属性面板相关

	/// <summary>
	/// 格子背景
	/// </summary>
	public UISprite background;
	
	/// <summary>
	/// 标题
	/// </summary>
	public UISprite tohao;
	
	#endregion

	/// <summary>
	/// 免费碼界面预制
	/// </summary>
	public GameObject freeChipsPrefab;
	
	private void Awake(){
		if(Base.IOS_IPAD){
			gameObject.AddComponent<FPanelHelper>();
		}
	}
	
	// Use this for initialization
	private void Start () {
		(background as UISprite).spriteName = Localization.instance.Get("freechips_background");
		(tohao as UISprite).spriteName = Localization.instance.Get("getchips_buy_label_tw");
	}
	
	/// <summary>
	/// 单击免费领取按钮事件
	/// </summary>
	public void OnClickFreeChips(){
		// The new panel is parented to the shared root panel, not to this object. Because of that,
		// the DestroyImmediate in OnClickClose below removes only this menu and leaves the new
		// panel alive.
		GameObject list = Instantiate(freeChipsPrefab) as GameObject;
    	if(list != null){
	    	(list.transform as Transform).parent = LoginSceneManager.rootPanel.transform;
	    	(list.transform as Transform).localScale = Vector3.one;
	    	(list.transform as Transform).localPosition = new Vector3(0f,0f,-400f);                
    	}
    	// Closing happens after the new panel is set up, so only one of the two is visible
    	// afterwards.
    	OnClickClose();
	}
	
	/// <summary>
	/// 单击购买游戏币按钮事件
	/// </summary>
	public void OnClickBuyChips(){
		HallsRechargeDr.startRecharge();
		OnClickClose();
	}

	/// <summary>
	/// 单击关闭按钮事件
	/// </summary>
	public void OnClickClose(){
		DestroyImmediate(gameObject);
	}
}
