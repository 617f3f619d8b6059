/*
 * Shows short text messages one at a time in a banner that slides down from above. showBoard adds
 * to a static queue and, if no banner exists, builds one from the resources prefab under "Anchor".
 * getMessageShow shows the queue head for two seconds, and textShowDone then asks for the next.
 * Once the queue is empty, the banner slides back up and MoveOutDone destroys it and runs any
 * stored callback.
 */
using UnityEngine;
using System.Collections;

public class GameIPHONEMessageShowBoard : MonoBehaviour
{
    /// <summary>
    /// The live banner. It is null when none exists or once the current one starts sliding out, so
    /// the next showBoard builds a new one.
    /// </summary>
    public static GameObject gameIPHONEMessageShowBoard = null;

    public GameObject textLabel;
    /// <summary>
    /// Pending texts shared by every banner. The head is the next to show and is removed as soon as
    /// its display starts.
    /// </summary>
    public static ArrayList messageArray = new ArrayList();
    public static GameObject parentObj = null;
    /// <summary>
    /// True while a message's two-second timer runs. getMessageShow returns early then, leaving
    /// newer messages queued for textShowDone.
    /// </summary>
    public bool isShowing = false;
    /// <summary>Set once the banner slides out; it takes no more messages.</summary>
    public bool isMovingOut = false;
    public ShowDone showDone;
    public delegate void ShowDone();
    
    
    
    public static void  showBoard(string messageStr)
    {
        

        messageArray.Add(messageStr);
        if (gameIPHONEMessageShowBoard != null)
        {
                gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
        }else   
        {
                        gameIPHONEMessageShowBoard = (GameObject)GameObject.Instantiate(Resources.Load("GameIPHONEMessageShowBoard",typeof(GameObject)));
                        gameIPHONEMessageShowBoard.transform.parent = GameObject.Find("Anchor").transform;
                        gameIPHONEMessageShowBoard.transform.localScale = new Vector3(1,1,1);
                        gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
        }
                
    }
    /// <summary>
    /// Works like the overload above but also stores callback. It fires once, after the banner has
    /// shown every queued message and slid out. On an existing banner it replaces any earlier
    /// callback.
    /// </summary>
    public static void showBoard(string messageStr,ShowDone callback)
    {
        
        
        messageArray.Add(messageStr);
        if (gameIPHONEMessageShowBoard != null)
        {
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().initDelegate(callback);
        }
        else
        {
            gameIPHONEMessageShowBoard = (GameObject)GameObject.Instantiate(Resources.Load("GameIPHONEMessageShowBoard", typeof(GameObject)));
            gameIPHONEMessageShowBoard.transform.parent = GameObject.Find("Anchor").transform;
            gameIPHONEMessageShowBoard.transform.localScale = new Vector3(1, 1, 1);
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().initDelegate(callback);
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
        }
        
    }
    
    
    
    
    // Use this for initialization
    void Awake()
    {
        
        gameObject.SetActive(true);
        // Every new banner slides in from y=75 down to y=0 over one second, while the first
        // message's timer runs alongside.
        TweenPosition boardTweenPosition = gameObject.AddComponent("TweenPosition") as TweenPosition;

        boardTweenPosition.duration = 1;
        boardTweenPosition.method = UITweener.Method.EaseOut;

        boardTweenPosition.from = new Vector3(0, 75,-100);
        boardTweenPosition.to = new Vector3(0, 0,-100);

        boardTweenPosition.enabled = true;
        
       
    }
    
    public void initDelegate(ShowDone callback)
    {
        showDone = new ShowDone(callback);
    }
    public void getMessageShow()
    {
        // The queue is empty only after the last message ends: slide back up to y=75, then
        // MoveOutDone. The static is cleared now, so a message queued while this banner slides
        // out waits for a fresh one.
        if (messageArray.Count == 0)
        {
            gameIPHONEMessageShowBoard = null;
            isMovingOut = true;
            TweenPosition boardTweenPosition = gameObject.AddComponent("TweenPosition") as TweenPosition;

            boardTweenPosition.duration = 1;
            boardTweenPosition.method = UITweener.Method.EaseOut;

            boardTweenPosition.from = new Vector3(0, 0,-100);
            boardTweenPosition.to = new Vector3(0, 75,-100);

            boardTweenPosition.enabled = true;
            boardTweenPosition.eventReceiver = this.gameObject;
            boardTweenPosition.callWhenFinished = "MoveOutDone";
            
        }
        else
        {
            
            if( isShowing)
                return;
            isShowing = true;
            string message = (string)messageArray[0];
            textLabel.GetComponent<UILabel>().text = message;
            TweenPosition messageTween = textLabel.AddComponent("TweenPosition") as TweenPosition;

            messageTween.duration = 2f;
            messageTween.method = UITweener.Method.Linear;
            // From and to are the same point, so the label never moves. The two-second tween only
            // times the display and calls textShowDone when it finishes.
            messageTween.from = textLabel.transform.localPosition;
            messageTween.to = textLabel.transform.localPosition;

            messageTween.enabled = true;
            messageTween.eventReceiver = this.gameObject;
            messageTween.callWhenFinished = "textShowDone";
            
            // Dequeued at once, so the next call sees the following message. With three queued,
            // each shows for about 2 s before the 1 s slide-out.
            messageArray.RemoveAt(0);
        }
    }
    
    
    
    public void textShowDone()
    {
        isShowing = false;
        getMessageShow();
    }
    
    public void MoveOutDone()
    {
        Destroy(this.gameObject);
        // Cleared after one call so the callback cannot run twice.
        if (showDone != null)
        {
            showDone();
            showDone = null;
        }
    }
        
        
    
}
