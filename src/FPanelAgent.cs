/*
 * Shows agents grouped by region id (rid). It fetches the agent list once with request tag 1,
 * caches it in static dictionaries, then builds one radio item per region. Picking a region item
 * sets currPrefecture and calls CreateCurrAgentList. The agent items it creates call back into
 * ShowAgentInfo through the static onlyOne reference, which fills the detail labels and fetches
 * the avatar (tag 2). For the player's own agent entry, ModifyInfo turns the modify button into a
 * save button, and Save posts the new values (tag 3). A success reply copies them into currAgent
 * and returns to view mode through Cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GardeVio.PelteNo;

public class FPanelAgent : MonoBehaviour, BGIRequestResult {
	
	/// <summary>
	/// Cached agents per region id. It is static, so it outlives the panel, and a non-empty cache
	/// makes Start skip the network request. In this code entries are only ever added.
	/// </summary>
	public static Dictionary<string, List<AgentInfo>> agentList = new Dictionary<string,List<AgentInfo>>();
	/// <summary>
	/// Region id to display name, cleared and refilled by each tag-1 reply; CreatePrefectureList
	/// reads it for every key of agentList.
	/// </summary>
	public static Dictionary<string, string> prefectureList = new Dictionary<string, string>();
	/// <summary>
	/// Selected region id: the region item whose key equals it starts checked, and
	/// CreateCurrAgentList shows its agents.
	/// </summary>
	public static string currPrefecture = "1";
	/// <summary>
	/// Agent whose details are shown; set by ShowAgentInfo and read by ModifyInfo, Save, SendEmail
	/// and the tag-3 reply, so those need an agent to have been shown first.
	/// </summary>
	public static AgentInfo currAgent = null;
	public GameObject prefecturePrefab;
	public GameObject agentPrefab;
	public GameObject prefectureParent;
	public GameObject agentParent;
	public GameObject name;
	public GameObject phone;
	public GameObject chips;
	public GameObject info;
	public GameObject avatar;
	public GameObject sendEmailBtn;
	public GameObject applyBtn;
	public GameObject modifyBtn;
	public GameObject cencalBtn;
	public GameObject phoneInput;
	public GameObject infoInput;

	/// <summary>
	/// Set in Awake so item components can call back into the panel without a reference of their
	/// own; the last panel awakened holds it.
	/// </summary>
	public static FPanelAgent onlyOne = null;
	
	#region BGIRequestResult implementation
	/// <summary>
	/// Handles text replies: tag 1 is the agent list requested in Start, tag 3 is the reply to
	/// Save.
	/// </summary>
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag) {
        if (requestTag == 1)
        {
            Hashtable hash = MiniJSON.jsonDecode(responeStr) as Hashtable;
            if (hash == null)
            {
                return;
            }
			
            ArrayList ja = hash["list"] as ArrayList;
            if (ja == null)
            {
                return;
            }
			
            // Only region names are reset; agents are appended to whatever agentList already
            // holds.
            prefectureList.Clear();
			
            foreach (Hashtable h in ja)
            {
                if (h == null)
                {
                    continue;
                }
                AgentInfo info = new AgentInfo();
                // Fields read with ToString must be present and non-null, while those read through
                // Convert.ToString become an empty string when null.
                info.Uid = h["uid"].ToString();
                info.Agent = h["agent"].ToString();
                info.Region = h["region"].ToString();
                info.Phone = h["phone"].ToString();
                info.Msnqq = h["msnqq"].ToString();
                info.Rid = h["rid"].ToString();
                info.Info = Convert.ToString(h["info"]);
                info.Ads = Convert.ToString(h["ads"]);
                // An entry without a bank value is dropped before it reaches either dictionary, so
                // a region whose every agent lacks one gets no item.
                if (!h.ContainsKey("bank") || h["bank"] == null)
                {
                    continue;
                }
                info.Bank = h["bank"].ToString();
                info.Nickname = Convert.ToString(h["nickname"]);
                info.Username = Convert.ToString(h["username"]);
				
                // The first region name seen for a rid is kept; later entries with that rid only
                // add agents.
                if (!prefectureList.ContainsKey(info.Rid))
                {
                    prefectureList.Add(info.Rid, info.Region);
                }
				
                // Groups agents by rid, creating the list on first sight; e.g. two entries with
                // rid 3 end up in one list of two.
                List<AgentInfo> agentParams = null;
                if (agentList.ContainsKey(info.Rid))
                {
                    agentParams = agentList[info.Rid];
                }
                else
                {
                    agentParams = new List<AgentInfo>();
                    agentList.Add(info.Rid, agentParams);
                }
				
                agentParams.Add(info);
            }

            // Items are built only after the whole reply is parsed.
            CreatePrefectureList();
        }
        else if (requestTag == 3)
        {
            Hashtable hash = MiniJSON.jsonDecode(responeStr) as Hashtable;
            if (hash == null)
            {
                FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_modify_faild"));
                return;
            }

            // A result of 0 means the edit was accepted; any other code is appended to the failure
            // key, e.g. 2 looks up agent_modify_faild2.
            int result = Convert.ToInt32(hash["result"]);
            if (result == 0)
            {
                // Inputs are read before Cancel clears them; an empty input keeps the old value,
                // the same fallback Save used when sending.
                currAgent.Phone = phoneInput.GetComponent<UIInput>().text.Length > 0 ? phoneInput.GetComponent<UIInput>().text : currAgent.Phone;
                phone.GetComponent<UILabel>().text = Localization.instance.Get("agent_phone") + currAgent.Phone;

                string tempStr = infoInput.GetComponent<UIInput>().text.Length > 0 ? infoInput.GetComponent<UIInput>().text : currAgent.Info;
                info.GetComponent<UILabel>().text = tempStr;
                currAgent.Info = tempStr;
                // Leaves edit mode: hides the inputs, shows the labels again and turns the button
                // back into modify.
                Cancel();
                FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_modify_success"));
            }
            else
            {
                FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_modify_faild" + result));
            }
        }
	}
	
	/// <summary>
	/// Failures are ignored; if the list request fails, agentList stays empty and the next Start
	/// requests it again.
	/// </summary>
	void BGIRequestResult.requestFail (int requestTag)
	{
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		// Tag 2 is the avatar requested by ShowAgentInfo.
		if (requestTag == 2)
		{
			avatar.GetComponent<UITexture>().material = new Material(Shader.Find("Unlit/Transparent Colored"));
			avatar.GetComponent<UITexture>().mainTexture = texure;
			// Fades the avatar's alpha to 1 over one second.
			TweenAlpha.Begin(avatar, 1, 1);
		}
	}
	#endregion
	
	/// <summary>
	/// Edit controls start hidden; ModifyInfo shows them and Cancel hides them again.
	/// </summary>
	private void Awake()
	{
		onlyOne = this;
		
		modifyBtn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("agent_modify");
		modifyBtn.SetActive(false);
		cencalBtn.SetActive(false);
		phoneInput.SetActive(false);
		infoInput.SetActive(false);
	}
	
	private void Start () 
	{
		// Requests the list only when the static cache is empty; otherwise builds the region items
		// from the cache at once.
		if (agentList.Count == 0)
		{
            BGHttpRequest.newRequest(
                        this,
                        BGHttpRequest.RequestType.TEXT,
                        Configs.HttpServerUrl + "/main/saler.php?fromidx=0" + "&sk=" + UserData.sessionKey,
                        1,
                        20.0f,
                        false,
                        false
                        );
		}
		else
		{
			CreatePrefectureList();
		}
	}
	
	private void OnDestroy()
	{
	}
	
	private void CreatePrefectureList()
	{
		// One radio item per region key, with prefectureParent as radio root so only one is
		// checked at a time; empty keys and null lists are skipped.
		foreach (KeyValuePair<string, List<AgentInfo>> pair in agentList)
		{
			if (string.IsNullOrEmpty(pair.Key) || pair.Value == null)
			{
				continue;
			}
			GameObject go = Instantiate(prefecturePrefab,Vector3.zero,Quaternion.identity) as GameObject;
			if (go != null)
			{
				go.transform.parent = prefectureParent.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = "prefecture_" + pair.Key;
				if (pair.Key.Equals(currPrefecture))
				{
                    go.GetComponent<UICheckbox>().isChecked = true;
				}
				go.GetComponent<UICheckbox>().radioButtonRoot = prefectureParent.transform;
				// The tag-1 parse adds a rid to prefectureList and agentList together, so this
				// lookup relies on that pairing.
				go.GetComponent<FPanelPrefectureItem>().Prefecture = prefectureList[pair.Key];
				go.GetComponent<FPanelPrefectureItem>().Rid = pair.Key;
			}
		}
		
		// Lays the new children out in grid order.
		prefectureParent.GetComponent<UIGrid>().Reposition();
	}

   public void CreateCurrAgentList()
   {
        // DestroyImmediate removes the previous region's items at once, so the grid layout below
        // sees only the new ones.
        FPanelAgenttem[] items = agentParent.GetComponentsInChildren<FPanelAgenttem>();
        foreach (FPanelAgenttem item in items)
        {
            DestroyImmediate(item.gameObject);
        }

        // Agents of the selected region; the key comes from a region item that was built from
        // agentList's keys.
        List<AgentInfo> agents = agentList[currPrefecture];
        foreach (AgentInfo info in agents)
        {
            if (info == null)
            {
                continue;
            }
            GameObject goIG = Instantiate(agentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            if (goIG != null)
            {
                goIG.transform.parent = agentParent.transform;
                goIG.transform.localPosition = Vector3.zero;
                goIG.transform.localScale = Vector3.one;
                goIG.GetComponent<UICheckbox>().radioButtonRoot = agentParent.transform;
                goIG.GetComponent<FPanelAgenttem>().ShowAgent(info);
                // Removes the UIPanel component the prefab carries from each instance.
                DestroyImmediate(goIG.GetComponent<UIPanel>());
                // Re-checks and re-shows the previously selected agent, matched by Uid, so
                // returning to its region restores the selection.
                if (currAgent != null && currAgent.Uid == info.Uid)
                {
                    goIG.GetComponent<UICheckbox>().isChecked = true;
                    ShowAgentInfo(info);
                }
            }
        }
		// After layout, the scroll view is reset to its starting position.
		agentParent.GetComponent<UIGrid>().Reposition();
		agentParent.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
        agentParent.transform.parent.localPosition = new Vector3(0, 138, -27);
    }
	
	public void ShowAgentInfo(AgentInfo info)
	{
		currAgent = info;
		name.GetComponent<UISysFontLabel>().Text = info.Nickname;
        phone.GetComponent<UILabel>().text = Localization.instance.Get("agent_phone") + info.Phone;
        chips.GetComponent<UILabel>().text = Localization.instance.Get("agent_chips") + NumberUtil.formatAddDou(info.Bank);
        this.info.GetComponent<UILabel>().text = info.Info;

        // The avatar comes back through requestSuccessedTexture with tag 2; its URL is the avatar
        // base URL plus the username.
        BGHttpRequest.newRequest(
                    this,
                    BGHttpRequest.RequestType.IMAGE,
                    Configs.HttpServerAvatarUrl + info.Username,
                    2,
                    20.0f,
                    false,
                    false
                    );
	}
	
	public void SendEmail()
	{
		// Needs a selected agent; otherwise it shows a prompt and stops.
		if (currAgent == null)
		{
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_choose"));
			return;
		}
		GameObject prefab = null;
		// iPhone builds the panel through FPanelHelper, while iPad and PC instantiate it under the
		// login scene's root panel.
		if (Base.IOS_IPHONE)
		{
			prefab = FPanelHelper.createNewPanel("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email");
		}
		else if (Base.IOS_IPAD || (Base.PC))
		{
            prefab = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email") as GameObject) as GameObject;
            prefab.transform.parent = LoginSceneManager.rootPanel.transform;
            prefab.transform.localPosition = new Vector3(0f, 0f, -350f);
		}
		prefab.transform.localScale = new Vector3(1, 1, 1);
		FPEmailStartDr email = prefab.GetComponent<FPEmailStartDr>();
		// Prefills the mail with the selected agent as recipient and switches the email panel to
		// its write layout.
		FPEmail fpMail = new FPEmail();
		fpMail.fromid = currAgent.Uid;
		fpMail.nickname = currAgent.Nickname;
		fpMail.username = currAgent.Username;
		email.fpMail = fpMail;
		
		// 修改UI样式
		email.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;

	}
	
	// 申请代理请求
	public void ApplyAgent()
	{
		// Opens the application form the same way SendEmail opens the email panel;
		// FPanelApplyAgent.OnClickCencal closes it in the matching way for each platform.
		GameObject prefab = null;
		if(Base.IOS_IPHONE)
		{
			prefab = FPanelHelper.createNewPanel("Profabs/FunctionPanel-IOS/FPanel-Agent/FPanelApplyAgent");
		}
		else if (Base.IOS_IPAD || (Base.PC))
		{
            prefab = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Agent/FPanelApplyAgent") as GameObject) as GameObject;
            prefab.transform.parent = LoginSceneManager.rootPanel.transform;
            prefab.transform.localPosition = new Vector3(0f, 0f, -350f);
		}
		prefab.transform.localScale = new Vector3(1, 1, 1);
	}
	
	// 修改代理资料
	public void ModifyInfo()
	{
		// Turns the modify button into a save button by renaming the message it sends; Cancel sets
		// it back to ModifyInfo.
		modifyBtn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("agent_save");
		modifyBtn.GetComponent<UIButtonMessage>().functionName = "Save";
		
		cencalBtn.SetActive(true);
		phoneInput.SetActive(true);
		// Current values appear as placeholder text, so leaving an input empty keeps that value
		// when saving.
		phoneInput.GetComponent<UIInput>().defaultText = currAgent.Phone;
		infoInput.SetActive(true);
		infoInput.GetComponent<UIInput>().defaultText = info.GetComponent<UILabel>().text;
		phone.SetActive(false);
		info.SetActive(false);
	}

    //保存代理信息
    public void Save()
    {
        // params is a JSON array of uid, phone and info, escaped for the query string; empty
        // inputs fall back to currAgent's values.
        ArrayList array = new ArrayList();
        array.Add(currAgent.Uid);
        array.Add(phoneInput.GetComponent<UIInput>().text.Length > 0 ? phoneInput.GetComponent<UIInput>().text : currAgent.Phone);//phone
        array.Add(infoInput.GetComponent<UIInput>().text.Length > 0 ? infoInput.GetComponent<UIInput>().text : currAgent.Info);//info

        string logUrl = Configs.HttpServerUrl + "/main/saler.php?ac=modi" + "&gametype=" + Configs.GameType + "&params=" + Uri.EscapeDataString(MiniJSON.jsonEncode(array));
        string url = logUrl + "&sessionKey=" + UserData.sessionKey;
		BGHttpRequest.newRequest(
            this,
            BGHttpRequest.RequestType.TEXT,
            url,
			3,
			20.0f,
			false,
			false
		);
        // Logs the URL built before the session key is appended, so the key does not appear in the
        // log.
        Debug.LogError(logUrl);
    }
	
	// 取消修改代理信息
	public void Cancel()
	{
		// Does nothing outside edit mode, so agent selection can call it at any time.
		if (cencalBtn.activeSelf)
		{
            modifyBtn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("agent_modify");
			modifyBtn.GetComponent<UIButtonMessage>().functionName = "ModifyInfo";

            cencalBtn.SetActive(false);
			phoneInput.GetComponent<UIInput>().text = string.Empty;
			phoneInput.SetActive(false);
			infoInput.GetComponent<UIInput>().text = string.Empty;
			infoInput.SetActive(false);
			phone.SetActive(true);
			info.SetActive(true);
		}
	}
}
