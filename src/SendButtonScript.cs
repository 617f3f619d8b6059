/*
 * Sends chat text when the button is released, taking it from the chatText label. The message goes
 * through ChatDataHandler either as a private message or as a channel message, with the channel
 * chosen by whether a game is running.
 */
using UnityEngine;
using GardeVio.PelteNo;
public class SendButtonScript : MonoBehaviour
{
	public Player test = new Player();
	byte index = 0;
	GameObject chatTextLine;
	public int chanetype =0;
	public bool IsPrivateChat = false; //判断是否是私聊
	public int toUid = 0; //私聊朋友uid
	public string toUsername; //用户名
	public string toNickname;//显示昵称
	/// <summary>
	/// Copies the private-chat target from UserInfoPanel.insance; appending "" turns a null name
	/// into an empty string.
	/// </summary>
	public void instance () {
		toUid = UserInfoPanel.insance._uid;
		toUsername = UserInfoPanel.insance._username +"";
		toNickname = UserInfoPanel.insance._nickname + "";
	}
	// Use this for initialization
	void Start()
	{
		chatTextLine = GameObject.Find("HallGameChatTextLine");		
		index = (byte)chanetype;
	}
	// Update is called once per frame
	void Update()
	{
	}
	public GameObject chatText;
	private string chatmsg;
	void OnPress(bool pressed)
	{
			if (pressed) 
			{
			return;
			}	
			// The label is emptied as the text is taken, so each message is sent once per press,
			// and an empty text sends nothing.
			if (chatText.GetComponent<UILabel>() != null) {
				chatmsg = chatText.GetComponent<UILabel>().text;
				chatText.GetComponent<UILabel>().text = "";
			}
		    if (chatmsg == "") {
				return;
				}
		print("===============" + toUsername + toNickname + toUid.ToString());
		Debug.Log(IsPrivateChat);
			if (IsPrivateChat) {
				  ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().PRIVATE_SEND_MESSAGE(toUid,toUsername,toNickname,chatmsg);
			}else {
				// Public chat passes channel 3 inside a game and channel 1 in the hall.
				if (Global.isInGame()) {
			   ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg,3);
			}else {
			   ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg,1);
			}  
			}
	}
	
}
