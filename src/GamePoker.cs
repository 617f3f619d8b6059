/*
 * Moves one card sprite through the deal and reveal animations, using NGUI's UISprite, TweenScale
 * and TweenPosition components on the same GameObject. The startDeal overloads animate a card to
 * its area's first slot, face-down at Poker1Pos, or its second slot, face-up at Poker2Pos. stayPos
 * and stopDealAndSetPos cut those tweens short and snap the card to the same slot instead. A
 * reveal runs as a chain: backMoveToMiddle or faceMoveToMiddle slides the card to the area's
 * middle point in 0.2 s, and that tween's finish callback calls backMove or faceMove by name,
 * which slides the card back out over 1.5 s. currentArea, recorded by the deal, stay and init
 * methods, picks the area for the move methods, and pokerID carries the face to show from
 * backMoveToMiddle into backMove.
 */
using UnityEngine;

public class GamePoker : MonoBehaviour {


    public enum Status{
        FACE,
        BACK
    }

    /// <summary>
    /// These hold the last NGUI components looked up on this GameObject. They are re-fetched, or
    /// replaced with newly added ones, in each method that uses them, and are not set once in
    /// Start.
    /// </summary>
    private UISprite spirte;
	private TweenScale tweenScale;
    private TweenPosition tweenPosition;
    private Status status = Status.BACK;

    /// <summary>
    /// Stays -1 until startDeal, stayPos or initPos records an area. The move methods only set
    /// from/to points when this equals one of the five GameConfigs area values.
    /// </summary>
    private int currentArea = -1;
    /// <summary>
    /// Set by backMoveToMiddle so that backMove can build the face sprite name. backMove is invoked
    /// later by the tween callback with no arguments, so it can only read the ID from this field.
    /// </summary>
    private string pokerID = string.Empty;    // 牌的点数ID 

	// Use this for initialization
	void Start () {
	}

    // 停止发送动画,并设置位置
    public void stopDealAndSetPos(int toArea ,int type)
    {

        // These are the tweens a deal may have left on the object. Either one may already have
        // been removed, which is why each is null-checked below.
        tweenScale = gameObject.GetComponent<TweenScale>();
        tweenPosition = gameObject.GetComponent<TweenPosition>();

        if (tweenScale != null)
        {
            tweenScale.enabled = false;
            // DestroyImmediate removes the component at once rather than at the end of the frame,
            // so a later GetComponent or AddComponent on this object in the same frame no longer
            // sees it.
            DestroyImmediate(tweenScale);
        }
        if (tweenPosition != null)
        {
            tweenPosition.enabled = false;
            DestroyImmediate(tweenPosition);
        }
        // type 1 snaps the card to the area's Poker1Pos slot, where startDeal(int) sends the
        // face-down card. Any other value snaps it to Poker2Pos, where the face-up card goes. An
        // area matching none of the five constants leaves the position unchanged.
        if (type == 1)         // 1. 第一张 , 2 第二章
        {
            if (toArea == GameConfigs.EAST)
            {
                gameObject.transform.localPosition = GameConfigs.eastAreaPoker1Pos;
            }
            else if (toArea == GameConfigs.NORTH)
            {
                gameObject.transform.localPosition = GameConfigs.northAreaPoker1Pos;
            }
            else if (toArea == GameConfigs.WEST)
            {
                gameObject.transform.localPosition = GameConfigs.westAreaPoker1Pos;
            }
            else if (toArea == GameConfigs.SORTH)
            {
                gameObject.transform.localPosition = GameConfigs.sorthAreaPoker1Pos;
            }
            else if (toArea == GameConfigs.BANKER)
            {
                gameObject.transform.localPosition = GameConfigs.bankerAreaPoker1Pos;
            }
        }
        else
        {
            if (toArea == GameConfigs.EAST)
            {
                gameObject.transform.localPosition = GameConfigs.eastAreaPoker2Pos;
            }
            else if (toArea == GameConfigs.NORTH)
            {
                gameObject.transform.localPosition = GameConfigs.northAreaPoker2Pos;
            }
            else if (toArea == GameConfigs.WEST)
            {
                gameObject.transform.localPosition = GameConfigs.westAreaPoker2Pos;
            }
            else if (toArea == GameConfigs.SORTH)
            {
                gameObject.transform.localPosition = GameConfigs.sorthAreaPoker2Pos;
            }
            else if (toArea == GameConfigs.BANKER)
            {
                gameObject.transform.localPosition = GameConfigs.bankerAreaPoker2Pos;
            }
        }
    }

	// 开始发牌
	public void startDeal(string pokerID,int toArea){

        SoundsManager.FLY_CARD();

        // TweenScale, TweenPosition and UISprite must already be attached. Only the tween target
        // and durations change here, so the start point and the scale values come from the
        // existing components.
        tweenScale = gameObject.GetComponent<TweenScale>();
        tweenPosition = gameObject.GetComponent<TweenPosition>();

        spirte = gameObject.GetComponent<UISprite>();
        currentArea = toArea;
        // For the face-up sprite, the name is the prefix poker_ with the ID appended unchanged.
        // This ID is not stored in the pokerID field.
        spirte.spriteName = "poker_" + pokerID;
        // Every area gets the same 0.2 s duration for both tweens. Only the destination differs:
        // the area's second slot, Poker2Pos.
        if (toArea == (int)GameConfigs.EAST)
        {
            tweenPosition.to = GameConfigs.eastAreaPoker2Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;
        }
        else if (toArea == (int)GameConfigs.NORTH)
        {
            tweenPosition.to = GameConfigs.northAreaPoker2Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.WEST)
        {
            tweenPosition.to = GameConfigs.westAreaPoker2Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.SORTH)
        {
            tweenPosition.to = GameConfigs.sorthAreaPoker2Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.BANKER)
        {
            tweenPosition.to = GameConfigs.bankerAreaPoker2Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }

        // Enabling the components starts both tweens. For an area that matches no branch, they
        // replay with whatever target and duration they already had.
        tweenScale.enabled = true;
        tweenPosition.enabled = true;
	}

    // 开始发牌
    public void startDeal(int toArea)
    {
        SoundsManager.FLY_CARD();

        // This overload has the same precondition as the other one: both tweens and the sprite
        // must already be on the object.
        tweenScale = gameObject.GetComponent<TweenScale>();
        tweenPosition = gameObject.GetComponent<TweenPosition>();

        spirte = gameObject.GetComponent<UISprite>();
        currentArea = toArea;

        // This is the face-down sprite, sent to the area's first slot, Poker1Pos. It is the
        // counterpart of startDeal(string,int), which sends the face card to Poker2Pos.
        spirte.spriteName = "gameScene_card_background6";
        if (toArea == (int)GameConfigs.EAST)
        {
            tweenPosition.to = GameConfigs.eastAreaPoker1Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;
        }
        else if (toArea == (int)GameConfigs.NORTH)
        {
            tweenPosition.to = GameConfigs.northAreaPoker1Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.WEST)
        {
            tweenPosition.to = GameConfigs.westAreaPoker1Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.SORTH)
        {
            tweenPosition.to = GameConfigs.sorthAreaPoker1Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }
        else if (toArea == (int)GameConfigs.BANKER)
        {
            tweenPosition.to = GameConfigs.bankerAreaPoker1Pos;
            tweenScale.duration = 0.2f;
            tweenPosition.duration = 0.2f;

        }

        tweenScale.enabled = true;
        tweenPosition.enabled = true;
    }


    // 停止动画,并停在区域位置
    public void stayPos(int toArea, string pokerID = null)
    {

        // Produces the end state of the two startDeal overloads without the animation. Unlike
        // stopDealAndSetPos, there are no null checks here, so both tweens must still be attached
        // when this runs.
        tweenScale = gameObject.GetComponent<TweenScale>();
        tweenPosition = gameObject.GetComponent<TweenPosition>();
        tweenScale.enabled = false;
        tweenPosition.enabled = false;
 
        // After this the dealing tweens are gone. The move methods below therefore add new
        // TweenPosition components instead of looking them up.
        DestroyImmediate(tweenScale);
        DestroyImmediate(tweenPosition);


        spirte = gameObject.GetComponent<UISprite>();
        currentArea = toArea;
         
        // With no ID, the card ends face-down at Poker1Pos, as startDeal(int) leaves it. With an
        // ID, it ends face-up at Poker2Pos, as startDeal(string,int) leaves it.
        if(pokerID == null){
            spirte.spriteName = "gameScene_card_background6";
            if (toArea == (int)GameConfigs.EAST)
            {
                gameObject.transform.localPosition = GameConfigs.eastAreaPoker1Pos;
            }
            else if (toArea == (int)GameConfigs.NORTH)
            {
                gameObject.transform.localPosition = GameConfigs.northAreaPoker1Pos;
            }
            else if (toArea == (int)GameConfigs.WEST)
            {
                gameObject.transform.localPosition = GameConfigs.westAreaPoker1Pos;
            }
            else if (toArea == (int)GameConfigs.SORTH)
            {
                gameObject.transform.localPosition = GameConfigs.sorthAreaPoker1Pos;
            }
            else if (toArea == (int)GameConfigs.BANKER)
            {
                gameObject.transform.localPosition = GameConfigs.bankerAreaPoker1Pos;
            }
        }else{
            spirte = gameObject.GetComponent<UISprite>();
            spirte.spriteName = "poker_" + pokerID;
            if (toArea == (int)GameConfigs.EAST)
            {
                gameObject.transform.localPosition = GameConfigs.eastAreaPoker2Pos;
            }
            else if (toArea == (int)GameConfigs.NORTH)
            {
                gameObject.transform.localPosition = GameConfigs.northAreaPoker2Pos;
            }
            else if (toArea == (int)GameConfigs.WEST)
            {
                gameObject.transform.localPosition = GameConfigs.westAreaPoker2Pos;
            }
            else if (toArea == (int)GameConfigs.SORTH)
            {
                gameObject.transform.localPosition = GameConfigs.sorthAreaPoker2Pos;
            }
            else if (toArea == (int)GameConfigs.BANKER)
            {
                gameObject.transform.localPosition = GameConfigs.bankerAreaPoker2Pos;
            }
        }
    }

    //背部移动
    public void backMove()
    {

        // Runs as the finish callback of backMoveToMiddle's tween. A new TweenPosition is added on
        // every call rather than reusing the one that just finished, so the object gains one more
        // tween component per reveal.
        TweenPosition tween = gameObject.AddComponent("TweenPosition") as TweenPosition;
        // Runs for 1.5 s with ease-in, from the area's middle point back out to the first slot,
        // Poker1Pos.
        tween.duration = 1.5f;
        tween.method = UITweener.Method.EaseIn;
        if (currentArea == GameConfigs.EAST)
        {
            tween.from = GameConfigs.eastAreaPokerMiddlePos;
            tween.to = GameConfigs.eastAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.NORTH)
        {
            tween.from = GameConfigs.northAreaPokerMiddlePos;
            tween.to = GameConfigs.northAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.WEST)
        {
            tween.from = GameConfigs.westAreaPokerMiddlePos;
            tween.to = GameConfigs.westAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.SORTH)
        {
            tween.from = GameConfigs.sorthAreaPokerMiddlePos;
            tween.to = GameConfigs.sorthAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.BANKER)
        {
            tween.from = GameConfigs.bankerAreaPokerMiddlePos;
            tween.to = GameConfigs.bankerAreaPoker1Pos;
        }
        // Places the card at the middle point before the tween is enabled, so the slide starts
        // there regardless of where the card currently sits.
        gameObject.transform.localPosition = tween.from;
        spirte = gameObject.GetComponent<UISprite>();
        // The face-down card turns face-up here, using the ID stored by backMoveToMiddle. That
        // call must come first for the right face to show.
        spirte.spriteName = "poker_" + pokerID;
        tween.enabled = true;
    }

    //正面移动
    public void faceMove()
    {

        // Counterpart of backMove for the card that is already face-up. It uses the same 1.5 s
        // ease-in from the middle point but ends at Poker2Pos, changes no sprite and does not jump
        // to the start point first.
        TweenPosition tween = gameObject.AddComponent("TweenPosition") as TweenPosition;
        tween.duration = 1.5f;
        tween.method = UITweener.Method.EaseIn;
        if (currentArea == GameConfigs.EAST)
        {
            tween.from = GameConfigs.eastAreaPokerMiddlePos;
            tween.to = GameConfigs.eastAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.NORTH)
        {
            tween.from = GameConfigs.northAreaPokerMiddlePos;
            tween.to = GameConfigs.northAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.WEST)
        {
            tween.from = GameConfigs.westAreaPokerMiddlePos;
            tween.to = GameConfigs.westAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.SORTH)
        {
            tween.from = GameConfigs.sorthAreaPokerMiddlePos;
            tween.to = GameConfigs.sorthAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.BANKER)
        {
            tween.from = GameConfigs.bankerAreaPokerMiddlePos;
            tween.to = GameConfigs.bankerAreaPoker2Pos;
        }
        tween.enabled = true;
    }


    // 背部移动到中间
        public void backMoveToMiddle(string inPokerID)
    {
        // Stored before the tween starts, because backMove reads it after this 0.2 s tween ends
        // and takes no arguments.
        this.pokerID = inPokerID;

        // Adding a new TweenPosition, instead of fetching one, lets this work after stayPos or
        // stopDealAndSetPos destroyed the dealing tween. It also makes the tweenPosition field
        // point at the new component.
        tweenPosition = gameObject.AddComponent("TweenPosition") as TweenPosition;
        tweenPosition.duration = 0.2f;
        tweenPosition.method = UITweener.Method.EaseIn;
        // The path runs from the first slot, Poker1Pos, to the middle point, the reverse of the
        // path backMove takes afterwards.
        if (currentArea == GameConfigs.EAST)
        {
            tweenPosition.to = GameConfigs.eastAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.eastAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.NORTH)
        {
            tweenPosition.to = GameConfigs.northAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.northAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.WEST)
        {
            tweenPosition.to = GameConfigs.westAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.westAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.SORTH)
        {
            tweenPosition.to = GameConfigs.sorthAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.sorthAreaPoker1Pos;
        }
        else if (currentArea == GameConfigs.BANKER)
        {
            tweenPosition.to = GameConfigs.bankerAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.bankerAreaPoker1Pos;
        }
        // NGUI's tweener sends a message named by callWhenFinished to eventReceiver when the tween
        // ends; here that calls backMove on this same object. Because the call is made by name,
        // renaming backMove breaks the chain without a compile error.
        tweenPosition.callWhenFinished = "backMove";
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.enabled = true;
    }

 
    // 正面移动到中间
    public void faceMoveToMiddle()
    {
        // Works like backMoveToMiddle but starts from the second slot, Poker2Pos. It takes no ID
        // and leaves the sprite as it is.
        tweenPosition = gameObject.AddComponent("TweenPosition") as TweenPosition;
        tweenPosition.duration = 0.2f;
        tweenPosition.method = UITweener.Method.EaseIn;
        if (currentArea == GameConfigs.EAST)
        {
            tweenPosition.to = GameConfigs.eastAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.eastAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.NORTH)
        {
            tweenPosition.to = GameConfigs.northAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.northAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.WEST)
        {
            tweenPosition.to = GameConfigs.westAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.westAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.SORTH)
        {
            tweenPosition.to = GameConfigs.sorthAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.sorthAreaPoker2Pos;
        }
        else if (currentArea == GameConfigs.BANKER)
        {
            tweenPosition.to = GameConfigs.bankerAreaPokerMiddlePos;
            tweenPosition.from = GameConfigs.bankerAreaPoker2Pos;
        }

        // Writes the middle-point target coordinates to the log.
        print("#############");
        print("" + tweenPosition.to.x + "~~" + tweenPosition.to.y + "~" + tweenPosition.to.z);


        // After 0.2 s this chains into faceMove by name, the same way backMoveToMiddle chains into
        // backMove.
        tweenPosition.callWhenFinished = "faceMove";
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.enabled = true;
    }



    // 待机位置
    public void initPos(int area)
    {
        // Places the card immediately, face-down, with no animation and without touching any
        // tween. It puts the back sprite at Poker2Pos, the slot stayPos uses for the face-up card.
        spirte = gameObject.GetComponent<UISprite>();
        currentArea = area;
        spirte.spriteName = "gameScene_card_background6";
        if (area == GameConfigs.EAST)
        {
            gameObject.transform.localPosition = GameConfigs.eastAreaPoker2Pos;
        }
        else if (area == GameConfigs.NORTH)
        {
            gameObject.transform.localPosition = GameConfigs.northAreaPoker2Pos;
        }
        else if (area == GameConfigs.WEST)
        {
            gameObject.transform.localPosition = GameConfigs.westAreaPoker2Pos;
        }
        else if (area == GameConfigs.SORTH)
        {
            gameObject.transform.localPosition = GameConfigs.sorthAreaPoker2Pos;
        }
        else if (area == GameConfigs.BANKER)
        {
            gameObject.transform.localPosition = GameConfigs.bankerAreaPoker2Pos;
        }

    }

    // 待机位置
    public void initPos(int area, bool isFirstPoker,string pokerID)
    {
        // Sets a face-up card but still plays the existing scale tween. from and to are set to the
        // same point, so the position tween holds the card still while the 0.1 s scale animation
        // runs. Both tweens must already be attached.
        spirte = gameObject.GetComponent<UISprite>();
        currentArea = area;
        spirte.spriteName = "poker_" + pokerID;

        tweenScale = gameObject.GetComponent<TweenScale>();
        tweenPosition = gameObject.GetComponent<TweenPosition>();


        // true selects Poker2Pos and false selects Poker1Pos. For example, initPos(EAST, true, id)
        // tweens from eastAreaPoker2Pos to eastAreaPoker2Pos, so the card stays there.
        if (isFirstPoker)
        {
            if (area == GameConfigs.EAST)
            {
                tweenPosition.from = GameConfigs.eastAreaPoker2Pos;
                tweenPosition.to = GameConfigs.eastAreaPoker2Pos;
            }
            else if (area == GameConfigs.NORTH)
            {
                tweenPosition.from = GameConfigs.northAreaPoker2Pos;
                tweenPosition.to = GameConfigs.northAreaPoker2Pos;
            }
            else if (area == GameConfigs.WEST)
            {
                tweenPosition.from = GameConfigs.westAreaPoker2Pos;
                tweenPosition.to = GameConfigs.westAreaPoker2Pos;
            }
            else if (area == GameConfigs.SORTH)
            {
                tweenPosition.from = GameConfigs.sorthAreaPoker2Pos;
                tweenPosition.to = GameConfigs.sorthAreaPoker2Pos;
            }
            else if (area == GameConfigs.BANKER)
            {
                tweenPosition.from = GameConfigs.bankerAreaPoker2Pos;
                tweenPosition.to = GameConfigs.bankerAreaPoker2Pos;
            }
        }
        else
        {
            if (area == GameConfigs.EAST)
            {
                tweenPosition.from = GameConfigs.eastAreaPoker1Pos;
                tweenPosition.to = GameConfigs.eastAreaPoker1Pos;
            }
            else if (area == GameConfigs.NORTH)
            {
                tweenPosition.from = GameConfigs.northAreaPoker1Pos;
                tweenPosition.to = GameConfigs.northAreaPoker1Pos;
            }
            else if (area == GameConfigs.WEST)
            {
                tweenPosition.from = GameConfigs.westAreaPoker1Pos;
                tweenPosition.to = GameConfigs.westAreaPoker1Pos;
            }
            else if (area == GameConfigs.SORTH)
            {
                tweenPosition.from = GameConfigs.sorthAreaPoker1Pos;
                tweenPosition.to = GameConfigs.sorthAreaPoker1Pos;
            }
            else if (area == GameConfigs.BANKER)
            {
                tweenPosition.from = GameConfigs.bankerAreaPoker1Pos;
                tweenPosition.to = GameConfigs.bankerAreaPoker1Pos;
            }
        }

        tweenScale.duration = 0.1f;
        tweenPosition.duration = 0.1f;
        tweenScale.enabled = true;
        tweenPosition.enabled = true;
    }
}
