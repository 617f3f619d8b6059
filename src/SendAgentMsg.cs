/*
 * Fetches the agent list on start and, whenever the local clock's minutes and seconds read 00:00,
 * posts each agent's nickname and info to the chat panel for the current platform, three seconds
 * apart. Awake sends the request, requestSuccessed stores the parsed list, Update watches the
 * clock and Send walks the list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SendAgentMsg : MonoBehaviour,BGIRequestResult {

	/// <summary>
	/// Built when the component is created, so it carries the session key held at that moment.
	/// </summary>
	private readonly string _reqURL = Configs.HttpServerUrl + "/main/saler.php?fromidx=0&sk="+UserData.sessionKey;
	private const int _agentTag = 1;
	private List<AgentInfo> _agentInfoList;
	private int updateOnce = 0;

	void Awake () {
		BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, _reqURL, _agentTag, 20, false, false);
	}

	void Update(){
		// Update runs many times within the second that reads 00:00; the flag stops Send from
		// starting more than once, and Send clears it when done.
		if(updateOnce != 1){
			if(System.DateTime.Now.ToString("mm:ss") == "00:00"){
				updateOnce = 1;
				StartCoroutine("Send");
			}
		}
	}
	IEnumerator Send(){
		if(null!=_agentInfoList){
			for(int i = 0;i<_agentInfoList.Count;){
				if (Base.IOS_IPAD || Base.PC){
					//ios_ipad	
					GameObject GameChat = GameObject.Find("ChatBGameObject");
					if(GameChat != null){
						GameChat.GetComponent<HallGameChatManager>().pushText(_agentInfoList[i].Nickname,_agentInfoList[i].Info);
					}
				}
				else if(Base.IOS_IPHONE){
					//ios_iphone
					GameObject GameChat = GameObject.Find("ChatPanel");
					if(GameChat != null){
						GameChat.GetComponent<FloatChatManager>().pushText(_agentInfoList[i].Nickname,_agentInfoList[i].Info);
					}
				}
				yield return new WaitForSeconds(3);
				i++;
			}
			updateOnce = 0;
		}
	}

	public void requestSuccessed(string responeStr, int requestTag){
		// Only the reply tagged 1, the agent request, is parsed.
		if(requestTag==_agentTag){
			_agentInfoList = AgentCtrl.AnalyzeJson(responeStr);
		}
	}

	public void requestSuccessedTexture(UnityEngine.Texture texture, int requestTag)
	{
	}
	public void requestFail(int requestTag)
	{
	}

}
