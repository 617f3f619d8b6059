/*
 * Animates and places a single card sprite on the table. startDeal tweens the card from a shared
 * start point into one of three slots on the player or banker side, while stayPos puts it there
 * with no animation. moveSecondPokerPart1 and moveSecondPokerPart2 form a two-step move chained
 * through the tween's finish callback: the card slides to the first slot, turns another card face
 * up through showSprite, then slides to the second slot. The side chosen at deal or placement is
 * stored, so the later moves know which side's slots to use.
 */
using UnityEngine;

public class BaccaratPoker : MonoBehaviour {
	
	public enum Area{
		NONE,
		PLAYER,
		BANKER
	}

	public enum Status{		
		FACE,
		BACK
	}
	
	public enum PosType{
		POS_1,
		POS_2,
		POS_3
	}

	private Area currentArea;
	private PosType posType;
	
	private Status status = Status.BACK;
	/// <summary>
	/// Card identifier used to build the face sprite name as "poker_" plus this value; an empty
	/// value makes stayPos show the card back.
	/// </summary>
	private string pokerID = string.Empty;
 
	/// <summary>
	/// Card whose face is revealed halfway through the second-card move; set in
	/// moveSecondPokerPart1 and read in moveSecondPokerPart2.
	/// </summary>
	private GameObject showPokerObj;
	
	public void startDeal(string inPokerID, Status inStatus, PosType inPosType, Area toArea){
		SoundsManager.FLY_CARD();
		pokerID = inPokerID;
		status = inStatus;

		TweenScale  tweenScaleTmp = (TweenScale) gameObject.AddComponent("TweenScale");

		TweenPosition tweenPosTmp = (TweenPosition) gameObject.AddComponent("TweenPosition");

		tweenScaleTmp = gameObject.GetComponent<TweenScale>();
		tweenPosTmp = gameObject.GetComponent<TweenPosition>();
		UISprite uiSpriteTmp = gameObject.GetComponent<UISprite>();

		// BACK shows the shared back sprite but the ID is still stored, so showSprite can turn the
		// card face up later.
		if(inStatus == Status.BACK){			
			uiSpriteTmp.spriteName = "gameScene_card_background6";		
		}
		else{
			uiSpriteTmp.spriteName = "poker_" + pokerID;		
		}
		
		currentArea = toArea;
		posType = inPosType;
		
		// Scale grows from zero to the 60 by 83 card size over 0.2 seconds while the card flies
		// from the start point.
		tweenScaleTmp.from = new Vector3(0, 0, 0);
		tweenScaleTmp.to = new Vector3(60, 83, 1);
		
		tweenPosTmp.from = BaccaratGameConfigs.pokerStartPos;
	    
		if(toArea == Area.PLAYER){
			switch(posType){
			case PosType.POS_1:
				tweenPosTmp.to = BaccaratGameConfigs.playerPoker1Pos;
				break;
			case PosType.POS_2:
				tweenPosTmp.to = BaccaratGameConfigs.playerPoker2Pos;
				break;
			case PosType.POS_3:
				tweenPosTmp.to = BaccaratGameConfigs.playerPoker3Pos;
				break;
			default:
				print("错的你都敢传?");
				break;
			}

			tweenScaleTmp.duration = 0.2f;
			tweenPosTmp.duration = 0.2f;
		}

		else if(toArea == Area.BANKER){
			switch(posType){
			case PosType.POS_1:
				tweenPosTmp.to = BaccaratGameConfigs.bankerPoker1Pos;
				break;
			case PosType.POS_2:
				tweenPosTmp.to = BaccaratGameConfigs.bankerPoker2Pos;
				break;
			case PosType.POS_3:
				tweenPosTmp.to = BaccaratGameConfigs.bankerPoker3Pos;
				break;
			default:
				print("错的你都敢传?");
				break;
			}
			
			tweenScaleTmp.duration = 0.2f;
			tweenPosTmp.duration = 0.2f;
		}
		
		tweenScaleTmp.enabled = true;	
		tweenPosTmp.enabled = true;		
	}

	public void stayPos(string inPokerID, PosType posType, Area toArea){
		pokerID = inPokerID;
		UISprite uiSpite = gameObject.GetComponent<UISprite>();
		if(pokerID.Equals(string.Empty)){			
			uiSpite.spriteName = "gameScene_card_background6";		
		}
		else{
			uiSpite.spriteName = "poker_" + pokerID;		
		}
		uiSpite.MakePixelPerfect();
		currentArea = toArea;
		if(toArea == Area.PLAYER){
			switch(posType){
			case PosType.POS_1:
				gameObject.transform.localPosition = BaccaratGameConfigs.playerPoker1Pos;
				break;
			case PosType.POS_2:
				gameObject.transform.localPosition = BaccaratGameConfigs.playerPoker2Pos;
				break;
			case PosType.POS_3:
				gameObject.transform.localPosition = BaccaratGameConfigs.playerPoker3Pos;					
				break;
			default:
				print("错的你都敢传?");
				break;
			}
		}
		else if(toArea == Area.BANKER){
			switch(posType){
			case PosType.POS_1:
				gameObject.transform.localPosition = BaccaratGameConfigs.bankerPoker1Pos;
				break;
			case PosType.POS_2:
				gameObject.transform.localPosition = BaccaratGameConfigs.bankerPoker2Pos;
				break;
			case PosType.POS_3:
				gameObject.transform.localPosition = BaccaratGameConfigs.bankerPoker3Pos;
				break;
			default:
				print("错的你都敢传?");
				break;
			}
		}
	}

	public void showSprite(){
		UISprite uiSpriteTmp = gameObject.GetComponent<UISprite>();
		uiSpriteTmp.spriteName = "poker_" + pokerID;		
		uiSpriteTmp.MakePixelPerfect();
	}
	
	//initial poker has been replaced with the first dealt poker, fill it up
	public void moveSecondPokerPart1(GameObject tmpShowPokerObj){
		showPokerObj = tmpShowPokerObj;
		// The tween left from the deal is removed before a fresh one is added, so its old start
		// and end points do not drive this move.
		Destroy(gameObject.GetComponent<TweenPosition>());
		TweenPosition tpTmp = (TweenPosition) gameObject.AddComponent("TweenPosition");
		tpTmp.from = gameObject.transform.localPosition;
		
		if(currentArea == Area.PLAYER){
			tpTmp.to = BaccaratGameConfigs.playerPoker1Pos;
			tpTmp.duration = 0.8f;
		}
		else if(currentArea == Area.BANKER){
			tpTmp.to = BaccaratGameConfigs.bankerPoker1Pos;
			tpTmp.duration = 0.8f;
		}
					
		tpTmp.enabled = true;				
		// When the 0.8-second slide ends, the tween calls moveSecondPokerPart2 by name on this
		// object, so renaming that method breaks the chain.
		tpTmp.eventReceiver = this.gameObject;
		tpTmp.callWhenFinished = "moveSecondPokerPart2";			
	}

	public void moveSecondPokerPart2(){		
		// Reveals the other card's face while this card sits over the first slot, then slides this
		// card on to the second slot.
		showPokerObj.GetComponent<BaccaratPoker>().showSprite();
		Destroy(gameObject.GetComponent<TweenPosition>());
		TweenPosition tpTmp = (TweenPosition) gameObject.AddComponent("TweenPosition");
		tpTmp.from = gameObject.transform.localPosition;
		if(currentArea == Area.PLAYER){
			tpTmp.to = BaccaratGameConfigs.playerPoker2Pos;
			tpTmp.duration = 0.8f;
		}
		else if(currentArea == Area.BANKER){
			tpTmp.to = BaccaratGameConfigs.bankerPoker2Pos;
			tpTmp.duration = 0.8f;
		}
		tpTmp.enabled = true;		
	}
}
