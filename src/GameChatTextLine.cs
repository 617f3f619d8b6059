/*
 * One line in the chat list, with a text label and a name label coloured by channel type. Awake
 * ties the line's drag contents to the panel named ChatBPanel, so the line scrolls with it. The
 * three setText overloads write a plain message, a message with the sender, or a private message
 * worded by direction. A channel type other than 0, 1 or 2 is still stored but leaves the colours
 * as they were.
 */
using  UnityEngine;

public class GameChatTextLine : MonoBehaviour {

    //channel的type， 0---私人channel
    //              1---公共channel
    //              2---世界channel
    public GameObject textLabel;
    public GameObject nameLabel;
    /// <summary>
    /// Starts as 2 until a setText call stores the channel.
    /// </summary>
    public  int  type=2;
	// Use this for initialization
    void Awake(){
        // Throws if no ChatBPanel object is present when the line is created.
        this.gameObject.GetComponent<UIDragPanelContents> ().draggablePanel = GameObject.Find("ChatBPanel").GetComponent<UIDraggablePanel>();

    }
    void Start () {
	
    }
    public void setText(string msg,int channelType)
    {
        textLabel.GetComponent<UISysFontLabel>().Text = msg;
        // Clears the name label so a name from an earlier call does not stay.
        nameLabel.GetComponent<UISysFontLabel>().Text = "";
        type = channelType;
        if (channelType == 2)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.365f,0.482f,0.512f);
        }
        else if (channelType == 0)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.122f,0.384f,0.470f);
        }
        else if (channelType == 1)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.078f,0.259f,0.306f);
        }
    }

    public void setText(string textFromName, string msg, int channelType)
    {
        // For example, sender Bob and message hi gives "[Bob]:hi", with "[Bob]" in the name label.
        textLabel.GetComponent<UISysFontLabel>().Text = "["+textFromName+"]" + ":" + msg;
        nameLabel.GetComponent<UISysFontLabel>().Text = "["+textFromName + "]";
        type = channelType;
        if (channelType == 2)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.365f,0.482f,0.512f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.365f, 0.482f, 0.512f);
        }
        else if (channelType == 0)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.122f,0.384f,0.470f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.122f, 0.384f, 0.470f);
        }
        else if (channelType == 1)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.078f,0.259f,0.306f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.078f, 0.259f, 0.306f);
        }
    }
    /// <summary>
    /// A talkType other than 0 or 1 leaves both texts unchanged, but the channel and colours are
    /// still set.
    /// </summary>
    public void setText(string textFromName, string msg, int channelType, int talkType)
    {

        //talkType = 0为别人send了一条消息，1为自己send了一条消息
        
        if (talkType == 0)
        {
            textLabel.GetComponent<UISysFontLabel>().Text = "[" + textFromName + "]"+"to您" + ":" + msg;
            nameLabel.GetComponent<UISysFontLabel>().Text = "[" + textFromName  + "]";
        }
        else if (talkType == 1)
        {
            textLabel.GetComponent<UISysFontLabel>().Text = "您"+ "to[" + textFromName + "]" + ":" + msg;
            nameLabel.GetComponent<UISysFontLabel>().Text = "您" + "to[" + textFromName + "]";
        }
        type = channelType;
        if (channelType == 2)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.365f, 0.482f, 0.512f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.365f, 0.482f, 0.512f);
        }
        else if (channelType == 0)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.122f, 0.384f, 0.470f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.122f, 0.384f, 0.470f);
        }
        else if (channelType == 1)
        {
            textLabel.GetComponent<UISysFontLabel>().color = new Color(0.078f, 0.259f, 0.306f);
            nameLabel.GetComponent<UISysFontLabel>().color = new Color(0.078f, 0.259f, 0.306f);
        }
    }
}
