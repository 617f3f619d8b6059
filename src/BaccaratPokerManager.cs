/*
 * Turns one round's JSON deal data into card and point objects on the table panel. Each entry
 * point decodes the "cardArr" and "pointArr" arrays and stores the round's outcome on the scene
 * manager through createAccountData. handleDealData then runs the animated chain dealCard,
 * showSecondCards and showThirdCards, each starting the next by name, while handleFirstTime builds
 * the finished table at once. Every created card and point object is kept in pokersArray and
 * pointsArray so cleanAllData can stop the chain and destroy them. Both display paths end by
 * calling pokerAnimationDone on the BaccaratGameSceneManager on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaccaratPokerManager : MonoBehaviour {
	
	
	public GameObject deskPanel;

	public UILabel pokerCountLabel;

	public GameObject pokerPrefab;
	public GameObject pointPrefab;

	public PokerAnimationDone pokerAnimationDone;

	//cardArrayList[0] player
	//cardArrayList[1] banker
	//cardArrayList[0][0] first poker
	//cardArrayList[0][1] second poker
	private List<ArrayList> cardArrayList = new List<ArrayList>();
	//pointArrayList[0] player
	//pointArrayList[1] player
	//pointArrayList[2] banker
	//pointArrayList[3] banker

	private ArrayList pointArrayList;

	/// <summary>
	/// Cards in creation order: player first, banker first, player second, banker second, then any
	/// third cards; showSecondCards depends on indexes 0 to 3 keeping this order.
	/// </summary>
	private List<GameObject> pokersArray = new List<GameObject>();
	/// <summary>
	/// Point displays: index 0 is the player's and index 1 the banker's, as showThirdCards expects.
	/// </summary>
	private List<GameObject> pointsArray = new List<GameObject>();

    //6 card, the first one is initial
    private int pokerCount = 6;

    public delegate void PokerAnimationDone();


	// Use this for initialization
	void Start () {
		
	}

	public void handleDealData(string dealData){	
		cardArrayList.Clear();
		
		// Expects a JSON object whose "cardArr" holds the player card list, then the banker list,
		// and whose "pointArr" holds four point values.
		Hashtable hashtable = MiniJSON.jsonDecode(dealData) as Hashtable;		
		
		ArrayList baccaratData = (ArrayList)hashtable["cardArr"];		    

		pointArrayList = (ArrayList)hashtable["pointArr"];

		for(int i = 0; i < baccaratData.Count; i++){	
			cardArrayList.Add(baccaratData[i] as ArrayList);
		}		

		createAccountData();
		//cardArrayList[0] player
		//cardArrayList[1] banker
		//cardArrayList[0][0] first poker
		//cardArrayList[0][1] second poker
		
		StartCoroutine("dealCard");
	}
	
	/// <summary>
	/// Deals the first four cards alternating player and banker, 0.3 seconds apart so each
	/// 0.2-second tween finishes before the next card starts; the first two arrive face down and
	/// the second two face up.
	/// </summary>
	public IEnumerator dealCard(){		

		/////////first poker part I
		GameObject pokerObj1 = (GameObject) Instantiate(pokerPrefab);
		
		pokerObj1.transform.parent = deskPanel.transform;
		pokerObj1.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj1.GetComponent<BaccaratPoker>().startDeal(cardArrayList[0][0].ToString(), BaccaratPoker.Status.BACK, BaccaratPoker.PosType.POS_1, BaccaratPoker.Area.PLAYER);

		pokersArray.Add(pokerObj1);

		// Each created card decrements pokerCount before display, so a full six-card round
		// starting from 6 shows 5, 4, 3, 2, 1 and 0.
		updatePokerLabel(--pokerCount);	

		yield return new WaitForSeconds(0.3f);
		
		/////////first poker part II
		GameObject pokerObj2 = (GameObject) Instantiate(pokerPrefab);
		
		pokerObj2.transform.parent = deskPanel.transform;
		pokerObj2.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj2.GetComponent<BaccaratPoker>().startDeal(cardArrayList[1][0].ToString(), BaccaratPoker.Status.BACK, BaccaratPoker.PosType.POS_1, BaccaratPoker.Area.BANKER);

		pokersArray.Add(pokerObj2);

		updatePokerLabel(--pokerCount);	

		yield return new WaitForSeconds(0.3f);
			
		/////////second poker part I

		GameObject pokerObj3 = (GameObject) Instantiate(pokerPrefab);
		
		pokerObj3.transform.parent = deskPanel.transform;
		pokerObj3.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj3.GetComponent<BaccaratPoker>().startDeal(cardArrayList[0][1].ToString(), BaccaratPoker.Status.FACE, BaccaratPoker.PosType.POS_2, BaccaratPoker.Area.PLAYER);
		
		pokersArray.Add(pokerObj3);

		updatePokerLabel(--pokerCount);	


		yield return new WaitForSeconds(0.3f);
		
		/////////second poker part II

		GameObject pokerObj4 = (GameObject) Instantiate(pokerPrefab);
		
		pokerObj4.transform.parent = deskPanel.transform;
		pokerObj4.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj4.GetComponent<BaccaratPoker>().startDeal(cardArrayList[1][1].ToString(), BaccaratPoker.Status.FACE, BaccaratPoker.PosType.POS_2, BaccaratPoker.Area.BANKER);
		
		pokersArray.Add(pokerObj4);

		updatePokerLabel(--pokerCount);	

		yield return new WaitForSeconds(0.3f);
		
		StartCoroutine("showSecondCards");		
	}

	/// <summary>
	/// For each side in turn, moves the second card over the first, which turns the first face up,
	/// then shows that side's two-card point from pointArrayList index 0 or 2. Each 1.8-second wait
	/// covers both 0.8-second legs of the move, 1.6 seconds, before the point appears.
	/// </summary>
	public IEnumerator showSecondCards(){
		//将初始闲/庄牌转动到最右位置
		pokersArray[2].GetComponent<BaccaratPoker>().moveSecondPokerPart1(pokersArray[0]);
		
		yield return new WaitForSeconds(1.8f);
		
		//add player point
		GameObject playerPoint = (GameObject) Instantiate(pointPrefab);
		
		playerPoint.transform.parent = deskPanel.transform;	
		playerPoint.GetComponent<BaccaratPoint>().showPoint(0, System.Convert.ToInt32(pointArrayList[0]),false);
		
		pointsArray.Add(playerPoint);
		
		yield return new WaitForSeconds(0.8f);

		pokersArray[3].GetComponent<BaccaratPoker>().moveSecondPokerPart1(pokersArray[1]);

		yield return new WaitForSeconds(1.8f);

		GameObject bankerPoint = (GameObject) Instantiate(pointPrefab);
		
		bankerPoint.transform.parent = deskPanel.transform;	
		bankerPoint.GetComponent<BaccaratPoint>().showPoint(1, System.Convert.ToInt32(pointArrayList[2]),false);
		
		pointsArray.Add(bankerPoint);
		
		yield return new WaitForSeconds(0.8f);

		StartCoroutine("showThirdCards");		
	}
	

	/// <summary>
	/// A side gets a third card only when its list from the data has more than two entries; its
	/// point display then changes to the final value, index 1 for player and 3 for banker.
	/// </summary>
	public IEnumerator showThirdCards(){				
		if(cardArrayList[0].Count > 2){

			GameObject pokerObj5 = (GameObject) Instantiate(pokerPrefab);
			
			pokerObj5.transform.parent = deskPanel.transform;
			pokerObj5.transform.localScale = new Vector3(60, 83, 0);		
			pokerObj5.GetComponent<BaccaratPoker>().startDeal(cardArrayList[0][2].ToString(), BaccaratPoker.Status.FACE, BaccaratPoker.PosType.POS_3, BaccaratPoker.Area.PLAYER);

			pokersArray.Add(pokerObj5);
			updatePokerLabel(--pokerCount);	
			yield return new WaitForSeconds(0.8f);
				
			if(pointsArray.Count > 0){
				pointsArray[0].GetComponent<BaccaratPoint>().changePoint(System.Convert.ToInt32(pointArrayList[1]));
				yield return new WaitForSeconds(0.8f);
			}
		}

		if(cardArrayList[1].Count > 2){
			
			GameObject pokerObj6 = (GameObject) Instantiate(pokerPrefab);
			
			pokerObj6.transform.parent = deskPanel.transform;
			pokerObj6.transform.localScale = new Vector3(60, 83, 0);		
			pokerObj6.GetComponent<BaccaratPoker>().startDeal(cardArrayList[1][2].ToString(), BaccaratPoker.Status.FACE, BaccaratPoker.PosType.POS_3, BaccaratPoker.Area.BANKER);
			
			pokersArray.Add(pokerObj6);

			updatePokerLabel(--pokerCount);	
			yield return new WaitForSeconds(0.8f);
			
			if(pointsArray.Count > 1){
				pointsArray[1].GetComponent<BaccaratPoint>().changePoint(System.Convert.ToInt32(pointArrayList[3]));
				yield return new WaitForSeconds(0.8f);
			}

		}
		
		// Signals the scene manager once every animation step, including the optional third cards,
		// has been waited out.
		this.gameObject.GetComponent<BaccaratGameSceneManager>().pokerAnimationDone();
	}

	/// <summary>
	/// Compares the final points at indexes 1 and 3: equal is a tie, otherwise the higher side
	/// wins, so 7 against 5 sets playerWin. A pair is flagged for a side when its first two card
	/// IDs share the same second character.
	/// </summary>
	private void createAccountData(){
		BaccaratAccountData accountTmp = new BaccaratAccountData();
		if(System.Convert.ToInt32(pointArrayList[1]) == System.Convert.ToInt32(pointArrayList[3])){
			accountTmp.tieWin = true;
		}
		else if(System.Convert.ToInt32(pointArrayList[1]) > System.Convert.ToInt32(pointArrayList[3])){
			accountTmp.playerWin = true;
		}
		else if(System.Convert.ToInt32(pointArrayList[1]) < System.Convert.ToInt32(pointArrayList[3])){
			accountTmp.bankerWin = true;
		}

		if(cardArrayList[0][0].ToString().Substring(1,1).Equals(cardArrayList[0][1].ToString().Substring(1,1))){
			accountTmp.playerPairWin = true;
		}

		if(cardArrayList[1][0].ToString().Substring(1,1).Equals(cardArrayList[1][1].ToString().Substring(1,1))){
			accountTmp.bankerPairWin = true;
		}

		// Relies on a BaccaratGameSceneManager component on this same object; the result is stored
		// before any card appears, so it is known while the animation runs.
		this.gameObject.GetComponent<BaccaratGameSceneManager>().accountData = accountTmp;
	}

	///parse data
	public void handleFirstTime(string dealData){
		// Builds the finished round with no animation: cards go straight to their slots through
		// stayPos, showing faces for non-empty IDs, and the points show final values.
		cardArrayList.Clear();
		
		Hashtable hashtable = MiniJSON.jsonDecode(dealData) as Hashtable;		
		
		ArrayList baccaratData = (ArrayList)hashtable["cardArr"];		    
		pointArrayList = (ArrayList)hashtable["pointArr"];

		for(int i = 0; i < baccaratData.Count; i++){	
			cardArrayList.Add(baccaratData[i] as ArrayList);
		}		

		createAccountData();

		GameObject pokerObj1 = (GameObject) Instantiate(pokerPrefab);				
		pokerObj1.transform.parent = deskPanel.transform;
		pokerObj1.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj1.GetComponent<BaccaratPoker>().stayPos(cardArrayList[0][0].ToString(), BaccaratPoker.PosType.POS_1, BaccaratPoker.Area.PLAYER);
		pokersArray.Add(pokerObj1);
		updatePokerLabel(--pokerCount);	
		
		GameObject pokerObj2 = (GameObject) Instantiate(pokerPrefab);		
		pokerObj2.transform.parent = deskPanel.transform;
		pokerObj2.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj2.GetComponent<BaccaratPoker>().stayPos(cardArrayList[1][0].ToString(), BaccaratPoker.PosType.POS_1, BaccaratPoker.Area.BANKER);
		pokersArray.Add(pokerObj2);
		updatePokerLabel(--pokerCount);	

		GameObject pokerObj3 = (GameObject) Instantiate(pokerPrefab);	
		pokerObj3.transform.parent = deskPanel.transform;
		pokerObj3.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj3.GetComponent<BaccaratPoker>().stayPos(cardArrayList[0][1].ToString(), BaccaratPoker.PosType.POS_2, BaccaratPoker.Area.PLAYER);
		pokersArray.Add(pokerObj3);
		updatePokerLabel(--pokerCount);	
		
		GameObject pokerObj4 = (GameObject) Instantiate(pokerPrefab);	
		pokerObj4.transform.parent = deskPanel.transform;
		pokerObj4.transform.localScale = new Vector3(60, 83, 0);		
		pokerObj4.GetComponent<BaccaratPoker>().stayPos(cardArrayList[1][1].ToString(), BaccaratPoker.PosType.POS_2, BaccaratPoker.Area.BANKER);
		pokersArray.Add(pokerObj4);
		updatePokerLabel(--pokerCount);	
		
		if(cardArrayList[0].Count > 2){			
			GameObject pokerObj5 = (GameObject) Instantiate(pokerPrefab);	
			pokerObj5.transform.parent = deskPanel.transform;
			pokerObj5.transform.localScale = new Vector3(60, 83, 0);		
			pokerObj5.GetComponent<BaccaratPoker>().stayPos(cardArrayList[0][2].ToString(), BaccaratPoker.PosType.POS_3, BaccaratPoker.Area.PLAYER);
			pokersArray.Add(pokerObj5);	
						
			updatePokerLabel(--pokerCount);	
		}
		
		if(cardArrayList[1].Count > 2){			
			GameObject pokerObj6 = (GameObject) Instantiate(pokerPrefab);	
			pokerObj6.transform.parent = deskPanel.transform;
			pokerObj6.transform.localScale = new Vector3(60, 83, 0);		
			pokerObj6.GetComponent<BaccaratPoker>().stayPos(cardArrayList[1][2].ToString(), BaccaratPoker.PosType.POS_3, BaccaratPoker.Area.BANKER);
			pokersArray.Add(pokerObj6);	
			
			updatePokerLabel(--pokerCount);	
		}


		//add player point
		GameObject playerPoint = (GameObject) Instantiate(pointPrefab);
		playerPoint.transform.parent = deskPanel.transform;	
		// The final points at indexes 1 and 3 are shown directly here, where the animated path
		// first shows the two-card values at indexes 0 and 2.
		playerPoint.GetComponent<BaccaratPoint>().showPoint(0, System.Convert.ToInt32(pointArrayList[1]), true);		
		pointsArray.Add(playerPoint);

		GameObject bankerPoint = (GameObject) Instantiate(pointPrefab);
		bankerPoint.transform.parent = deskPanel.transform;	
		bankerPoint.GetComponent<BaccaratPoint>().showPoint(1, System.Convert.ToInt32(pointArrayList[3]), true);		
		pointsArray.Add(bankerPoint);

		this.gameObject.GetComponent<BaccaratGameSceneManager>().pokerAnimationDone();
	}
	

	
    /// <summary>
    /// Stops the deal chain with the same names handleDealData and the coroutines pass to
    /// StartCoroutine, which is why they are started by name; then destroys every tracked card and
    /// point object at once and empties both lists. The parsed data and pokerCount are left as they
    /// are.
    /// </summary>
    public void cleanAllData()
    {
        StopCoroutine("dealCard");
        StopCoroutine("showSecondCards");
        StopCoroutine("showThirdCards");

        //free points
        foreach (GameObject point in pointsArray)
        {
           DestroyImmediate(point);
        }

        //free pokers
        foreach (GameObject poker in pokersArray)
        {
            DestroyImmediate(poker);
        }

        pokersArray.Clear();
        pointsArray.Clear();
    }

    /// <summary>
    /// Parses a deal and stores the result on the scene manager without creating any objects.
    /// </summary>
    public void handleFirstDealData(string dealData)
    {
        cardArrayList.Clear();

        Hashtable hashtable = MiniJSON.jsonDecode(dealData) as Hashtable;

        ArrayList baccaratData = (ArrayList)hashtable["cardArr"];

        pointArrayList = (ArrayList)hashtable["pointArr"];

        for (int i = 0; i < baccaratData.Count; i++)
        {
            cardArrayList.Add(baccaratData[i] as ArrayList);
        }

        createAccountData();
        //cardArrayList[0] player
        //cardArrayList[1] banker
        //cardArrayList[0][0] first poker
        //cardArrayList[0][1] second poker

    }

    /// <summary>
    /// Stores the value as the new count as well as showing it, so callers pass the
    /// already-decremented count.
    /// </summary>
    public void updatePokerLabel(int pokerNum)
    {
        pokerCount = pokerNum;

        pokerCountLabel.text = pokerNum.ToString();
    }
}
