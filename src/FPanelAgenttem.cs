/*
 * One agent row in the list. ShowAgent fills its labels from an AgentInfo and requests the avatar,
 * which replaces the default image when it arrives. When the row's radio checkbox becomes checked,
 * it pushes the agent into the panel held by FPanelAgent.onlyOne and leaves edit mode. It then
 * picks which buttons show: modify for the player's own agent entry, email and apply for anyone
 * else's.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FPanelAgenttem : MonoBehaviour, BGIRequestResult {
	
	public GameObject name;
	public GameObject prefecture;
	public GameObject phone;
	public GameObject chips;
	public GameObject avatar;
	public GameObject deAvatar;

	private AgentInfo agentInfo;

	#region BGIRequestResult implementation
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
	}
	
	/// <summary>
	/// Any texture reply is taken as the avatar whatever its tag, and the default image is hidden
	/// once it arrives.
	/// </summary>
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		avatar.GetComponent<UITexture>().material = new Material(Shader.Find("Unlit/Transparent Colored"));
		avatar.GetComponent<UITexture>().mainTexture = texure;
		TweenAlpha.Begin(avatar, 1, 1);
		deAvatar.SetActive(false);
	}
	#endregion
	
	public void ShowAgent (AgentInfo info)
	{
		// Kept so OnActivate can pass this same agent to the panel.
		agentInfo = info;
		name.GetComponent<UISysFontLabel>().Text = info.Nickname;
		prefecture.GetComponent<UILabel>().text = info.Region;
        phone.GetComponent<UILabel>().text = Localization.instance.Get("agent_phone") + info.Phone;
        chips.GetComponent<UILabel>().text = Localization.instance.Get("agent_chips") + NumberUtil.formatAddDou(info.Bank);

        BGHttpRequest.newRequest(
            this,
            BGHttpRequest.RequestType.IMAGE,
            Configs.HttpServerAvatarUrl + info.Username,
            1,
            20.0f,
            false,
            false
        );
	}
	
	public void OnActivate()
	{
		if (GetComponent<UICheckbox>().isChecked)
		{
			FPanelAgent.onlyOne.ShowAgentInfo(agentInfo);
			FPanelAgent.onlyOne.Cancel();
			// Compares the agent's uid with the logged-in player's; e.g. uid "1024" and player uid
			// 1024 shows only the modify button.
			if (int.Parse(agentInfo.Uid) == HallInfo.instance.player.uid)
			{
				FPanelAgent.onlyOne.sendEmailBtn.SetActive(false);
				FPanelAgent.onlyOne.applyBtn.SetActive(false);
				FPanelAgent.onlyOne.modifyBtn.SetActive(true);
			}
			else
			{
				FPanelAgent.onlyOne.sendEmailBtn.SetActive(true);
				FPanelAgent.onlyOne.applyBtn.SetActive(true);
				FPanelAgent.onlyOne.modifyBtn.SetActive(false);
			}
		}
	}
}
