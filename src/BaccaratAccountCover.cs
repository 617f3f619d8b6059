/*
 * Shows baccarat round results and betting prompts over the table. showCorver stores a
 * BaccaratAccountData, hides the prompts and adds a 0.4 s TweenAlpha whose finish message calls
 * showArea. showArea notifies the scene manager through the coverShowDone delegate, then lights
 * the win/lose borders in showBoarder. ShowBetPrompt separately shows the five prompts for three
 * seconds in a coroutine. Start must run first, since it resolves the borders on iPad/PC, hides
 * them and binds the delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Outcome flags for one round, read by showBoarder; a fresh instance has all five false, which
/// showBoarder renders as tie lost, banker won and both pairs lost.
/// </summary>
public class BaccaratAccountData  {
	public BaccaratAccountData() {
		playerWin = false;
		playerPairWin = false;
		bankerWin = false;
		bankerPairWin = false;
		tieWin = false;
	}
	
	public bool playerWin;
	
	public bool playerPairWin;
	
	public bool bankerWin;
	
	public bool bankerPairWin;
	
	public bool tieWin;
}

public class BaccaratAccountCover : MonoBehaviour {
	
	public delegate void CoverShowDone();

	/// <summary>
	/// Sprite names set on the borders by showBoarder; winBPPicName and loseBPPicName serve both
	/// the banker-pair and player-pair borders.
	/// </summary>
	public const string winBPicName 	  = "BJL_BP_Win";
	public const string loseBPicName = "BJL_BP_Lose";
	public const string winBPPicName  = "BJL_PP_Win";
	public const string loseBPPicName = "BJL_PP_Lose";
	public const string winTiePicName = "BJL_Tie_Win";
	public const string loseTiePicName = "BJL_Tie_Lose";
	
	public CoverShowDone coverShowDone;

	/// <summary>
	/// Set by showCorver and read later by showBoarder, so showArea relies on showCorver having run
	/// first.
	/// </summary>
	private BaccaratAccountData accountData;

	public GameObject bankerCoverBorderObj;

	public GameObject playerCoverBorderObj;

	public GameObject bankerPairCoverBorderObj;	

	public GameObject playerPairCoverBorderObj;

	public GameObject tieCoverBorderObj;
	
	public GameObject deskCover;
	
	public GameObject promptBanker;
			
	public GameObject promptBankerPair;
	
	public GameObject promptPlayer;
	
	public GameObject promptPlayerPair; 
	
	public GameObject promptTie;
	
	public BaccaratGameSceneManager baccaratGameSceneManager;
	
	// Use this for initialization
	void Start () {
		
		// On iPad and PC the desk and border references come from named children, replacing
		// inspector values; other platforms keep the inspector assignments.
		if(Base.IOS_IPAD || Base.PC) {
			
			deskCover = BGTools.FindChild(gameObject , "BaccaratDeskCover");
			bankerCoverBorderObj  = BGTools.FindChild(gameObject , "bankerCoverBorder");
			playerCoverBorderObj = BGTools.FindChild(gameObject , "playerCoverBorder");
			bankerPairCoverBorderObj = BGTools.FindChild(gameObject , "bankerPairCoverBorder");
			playerPairCoverBorderObj = BGTools.FindChild(gameObject , "playerPairCoverBorder");
			tieCoverBorderObj  = BGTools.FindChild(gameObject , "tieCoverBorder");
		}

		bankerCoverBorderObj.SetActive(false);
		playerCoverBorderObj.SetActive(false);
		bankerPairCoverBorderObj.SetActive(false);
		playerPairCoverBorderObj.SetActive(false);
		tieCoverBorderObj.SetActive(false);

		// baccaratGameSceneManager must be assigned before Start, because its method is bound here
		// and invoked from showArea.
		coverShowDone = new CoverShowDone(baccaratGameSceneManager.coverShowDone);
	}	
	
	public void ShowBetPrompt() {
		// Stopping by name first makes a repeated call restart the three-second cycle rather than
		// run two coroutines that hide the prompts at different times.
		StopCoroutine("StartBetPromptAni");
		StartCoroutine("StartBetPromptAni");	
	}
	
	private IEnumerator StartBetPromptAni() {
				
		SetPromptActive(true);
		
		SetPromptLanguage();
		
		SetPromptTweenAlphaEnabled(true);
		
		yield return new WaitForSeconds(3.0f);
		
		SetPromptTweenAlphaEnabled(false);
		
		SetPromptActive(false);
	}
	
	/// <summary>
	/// Every call also hides all five result borders, so showing prompts clears a previous result
	/// and showCorver starts from bare borders.
	/// </summary>
	private void SetPromptActive(bool isActive) {
		promptBanker.SetActive(isActive);
		promptBankerPair.SetActive(isActive);
		promptPlayer.SetActive(isActive);
		promptPlayerPair.SetActive(isActive);
		promptTie.SetActive(isActive);
		
		bankerCoverBorderObj.SetActive(false);
		playerCoverBorderObj.SetActive(false);
		bankerPairCoverBorderObj.SetActive(false);
		playerPairCoverBorderObj.SetActive(false);
		tieCoverBorderObj.SetActive(false);
	}
	
	/// <summary>
	/// English selects the _en sprite names and any other language the plain ones; when neither
	/// IOS_IPHONE nor IOS_IPAD is set, the sprites stay as they are.
	/// </summary>
	private void SetPromptLanguage() {		
		
		if(Localization.instance.currentLanguage == "English") {
			if(Base.IOS_IPHONE) {
				promptBanker.GetComponent<UISprite>().spriteName = "iphone_b_en";
				promptBankerPair.GetComponent<UISprite>().spriteName = "iphone_bp_en";
				promptPlayer.GetComponent<UISprite>().spriteName = "iphone_p_en";
				promptPlayerPair.GetComponent<UISprite>().spriteName = "iphone_pp_en";
				promptTie.GetComponent<UISprite>().spriteName = "iphone_tie_en";
			}else if(Base.IOS_IPAD){
				promptBanker.GetComponent<UISprite>().spriteName = "ipad_b_en";
				promptBankerPair.GetComponent<UISprite>().spriteName = "ipad_bp_en";
				promptPlayer.GetComponent<UISprite>().spriteName = "ipad_p_en";
				promptPlayerPair.GetComponent<UISprite>().spriteName = "ipad_pp_en";
				promptTie.GetComponent<UISprite>().spriteName = "ipad_tie_en";
			} 				
				
		}else {
			if(Base.IOS_IPHONE) {
				promptBanker.GetComponent<UISprite>().spriteName = "iphone_b";
				promptBankerPair.GetComponent<UISprite>().spriteName = "iphone_bp";
				promptPlayer.GetComponent<UISprite>().spriteName = "iphone_p";
				promptPlayerPair.GetComponent<UISprite>().spriteName = "iphone_pp";
				promptTie.GetComponent<UISprite>().spriteName = "iphone_tie";
			}else if(Base.IOS_IPAD){
				promptBanker.GetComponent<UISprite>().spriteName = "ipad_b";
				promptBankerPair.GetComponent<UISprite>().spriteName = "ipad_bp";
				promptPlayer.GetComponent<UISprite>().spriteName = "ipad_p";
				promptPlayerPair.GetComponent<UISprite>().spriteName = "ipad_pp";
				promptTie.GetComponent<UISprite>().spriteName = "ipad_tie";
			} 				
			
		}
	}
	
	private void SetPromptTweenAlphaEnabled(bool isEnable) {
		
		promptBanker.GetComponent<TweenAlpha>().enabled = isEnable;
		promptBankerPair.GetComponent<TweenAlpha>().enabled = isEnable;
		promptPlayer.GetComponent<TweenAlpha>().enabled = isEnable;
		promptPlayerPair.GetComponent<TweenAlpha>().enabled = isEnable;
		promptTie.GetComponent<TweenAlpha>().enabled = isEnable;
		
	}
		
	public void showCorver(BaccaratAccountData inAccountData) {
		
		SetPromptActive(false);
		
		accountData = inAccountData;
		
		// The cover starts transparent and the tween below also runs from 0 to 0, so it only acts
		// as a 0.4 s timer.
		deskCover.GetComponent<UISprite>().alpha = 0;	
		
		// Each call adds a new TweenAlpha; on finishing it sends showArea to eventReceiver, which
		// is this same object.
		TweenAlpha temp = gameObject.AddComponent("TweenAlpha") as TweenAlpha;
		temp.from = 0;
		temp.to = 0;
		temp.duration = 0.4f;
		temp.enabled = true;
		temp.eventReceiver = gameObject;
		temp.callWhenFinished = "showArea";
	}
	
	public void showBoarder() {
		
		// On a tie only the tie border appears, as a win; the player and banker borders stay
		// hidden from SetPromptActive.
		if(accountData.tieWin) {
			
			tieCoverBorderObj.GetComponent<UISprite>().spriteName = winTiePicName;
			tieCoverBorderObj.SetActive(true);			
			
		}else {
			
			tieCoverBorderObj.GetComponent<UISprite>().spriteName = loseTiePicName;
			tieCoverBorderObj.SetActive(true);
			
			
			// Banker gets the win sprite whenever playerWin is false; bankerWin itself is not
			// read.
			if(accountData.playerWin) {
				playerCoverBorderObj.GetComponent<UISprite>().spriteName = winBPicName;
				bankerCoverBorderObj.GetComponent<UISprite>().spriteName = loseBPicName;				
			}else {
				bankerCoverBorderObj.GetComponent<UISprite>().spriteName = winBPicName;
				playerCoverBorderObj.GetComponent<UISprite>().spriteName = loseBPicName;				
			}
			playerCoverBorderObj.SetActive(true);
			bankerCoverBorderObj.SetActive(true);
		}		
		// Pair borders are shown in every case, whatever the tie result.
		if(accountData.playerPairWin) {
			playerPairCoverBorderObj.GetComponent<UISprite>().spriteName = winBPPicName;
		}else {
			playerPairCoverBorderObj.GetComponent<UISprite>().spriteName = loseBPPicName;
		}
		if(accountData.bankerPairWin) {
			bankerPairCoverBorderObj.GetComponent<UISprite>().spriteName = winBPPicName;
		}else {
			bankerPairCoverBorderObj.GetComponent<UISprite>().spriteName = loseBPPicName;	
		}
	
		bankerPairCoverBorderObj.SetActive (true);
		playerPairCoverBorderObj.SetActive (true);
				
	}
	
	/// <summary>
	/// The scene manager is notified before the borders appear.
	/// </summary>
	public void showArea() {
		coverShowDone();
		showBoarder();
	}

}
