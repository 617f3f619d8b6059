/*
 * Runs the card table for one round: it deals ten cards in two rows of five across five areas,
 * reveals them, puts a point marker on each area, and then passes a stored string to
 * GameAccountCoverManager on the same GameObject. deal stores card ids and starts the timed
 * startDeal coroutine. compare stops that coroutine, uses beforeCompareCheck to create any cards
 * not yet dealt, reloads ids and points, and runs startCompare. compareFirstTime builds the
 * finished table at once, with no animation. Every incoming list is reordered so entries 1 to 4
 * fill slots 1 to 4 and entry 0 fills slot 5, the banker.
 */
using UnityEngine;
using System;
using System.Collections;

public class GamePokersManager : MonoBehaviour {



	/// <summary>
	/// Marker value passed to createPoint in place of the banker's own point when checkIsAllKill
	/// holds; it selects the all-kill sprite and, being at least 10, gives a multiplier of 5.
	/// </summary>
	private const int ALL_KILL_POINT = 1000;

	public GameObject pokerPerfab;
	public GameObject panel;

	public GameObject coverPanel;

	public GameObject areaPointPerfab;


	/// <summary>
	/// Kept until the end of the reveal and then passed unchanged to showGameAccountCover.
	/// </summary>
	public string  accountCoverJSString;

	public ArrayList pokerDataForFeed;

	/// <summary>
	/// Holds cards in creation order: entries 0 to 4 are the first row for areas 1 to 5, and
	/// entries 5 to 9 are the second row.
	/// </summary>
	public ArrayList pokersArray=new ArrayList();
	public ArrayList areaPointsArray=new ArrayList();


	/// <summary>
	/// Slot i-1 holds the card id for area i, with the banker in slot 4; deal and compare fill it
	/// from different elements of each entry.
	/// </summary>
	public ArrayList pokerIDArray=new ArrayList();
	public ArrayList pointArray=new ArrayList();
	/// <summary>
	/// One point per area, indexed area-1; the five zeros from Start make getXDouble return 1
	/// before any marker is created.
	/// </summary>
	public System.Collections.Generic.List<int> currentRoundPoints =new System.Collections.Generic.List<int>();

	// Use this for initialization
	void Start () {
		for (int i=0; i<5; i++) {
			currentRoundPoints.Add(0);
		}

	}


	/// <summary>
	/// Takes element [1] of each entry as the ids for the second row, moving entry 0 to the end so
	/// the banker comes last.
	/// </summary>
	public void deal(ArrayList jsonData){
		
		pokerIDArray.Clear ();
		pokerIDArray.Add ((string)((ArrayList)jsonData [1]) [1]);
		pokerIDArray.Add ((string)((ArrayList)jsonData [2]) [1]);
		pokerIDArray.Add ((string)((ArrayList)jsonData [3]) [1]);
		pokerIDArray.Add ((string)((ArrayList)jsonData [4]) [1]);
		pokerIDArray.Add ((string)((ArrayList)jsonData [0]) [1]);

		// Started by name so that compare and cleanData can stop it with
		// StopCoroutine("startDeal").
		StartCoroutine ("startDeal");
	}

	/// <summary>
	/// Deals the first row with no ids, then the second row with ids, one card every 0.2 s. Depths
	/// rise from 50 to 59, so later cards draw over earlier ones.
	/// </summary>
	public IEnumerator startDeal(){
		
		int currentDepth=50;
		for(int i=1; i<6; i++){
			GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			poker.transform.parent = panel.transform;
			poker.transform.localPosition=new Vector3(0,0,0);
			poker.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
			poker.GetComponent<GamePoker>().startDeal(i);
			poker.GetComponent<UISprite>().depth=currentDepth++;
			pokersArray.Add(poker);
			yield return new WaitForSeconds(0.2f);
		}

		for(int i=1; i<6; i++){
			GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			poker.transform.parent = panel.transform;
			poker.transform.localPosition=new Vector3(0,0,0);
			poker.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
			poker.GetComponent<GamePoker>().startDeal((string)pokerIDArray[i-1],i);
			poker.GetComponent<UISprite>().depth=currentDepth++;
			pokersArray.Add(poker);

			yield return new WaitForSeconds(0.2f);
		}

	}

	/// <summary>
	/// Completes a deal cut short by compare, so that pokersArray holds ten cards before
	/// startCompare indexes it. Example: with 3 cards dealt, the first loop creates cards 4 and 5
	/// (Count becomes 5), and the second loop then runs i from 1 to 5 and creates all five
	/// second-row cards.
	/// </summary>
	public void beforeCompareCheck(){
		int currentDepth=50;
		for(int i=pokersArray.Count+1; i<6; i++){
			if(pokersArray.Count>=i){
				GameObject poker=(GameObject)pokersArray[i-1];
				poker.GetComponent<UISprite>().depth=currentDepth++;
				poker.GetComponent<UISprite>().MakePixelPerfect();
				poker.GetComponent<GamePoker>().stopDealAndSetPos(i,1);
			}else{
				GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
				poker.transform.parent = panel.transform;
				poker.transform.localPosition=new Vector3(0,0,0);

				// Missing cards are created at full size at their resting place, with no deal
				// animation.
				poker.transform.localScale=new Vector3(63,85,0);
				poker.GetComponent<GamePoker>().stayPos(i);
				poker.GetComponent<UISprite>().depth=currentDepth++;
				pokersArray.Add(poker);
			}
		}
		
		// Count-5 is the number of second-row cards that already exist, so this loop starts at the
		// first missing one; pokerIDArray still holds the ids that deal stored.
		for(int i=pokersArray.Count-5+1; i<6; i++){
			if(pokersArray.Count-5>=i){
				Debug.LogError("_____Eend__@i:"+i+"____value:"+pokerIDArray[i-1]);

				GameObject poker=(GameObject)pokersArray[i-1];
				poker.GetComponent<UISprite>().depth=currentDepth++;
				poker.GetComponent<UISprite>().MakePixelPerfect();
				poker.GetComponent<GamePoker>().stopDealAndSetPos(i,2);
			}else{
				GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
				poker.transform.parent = panel.transform;
				poker.transform.localPosition=new Vector3(0,0,0);
				poker.transform.localScale=new Vector3(60, 83,0);
				Debug.Log("_______@i:"+i+"____value:"+pokerIDArray[i-1]);
				poker.GetComponent<GamePoker>().stayPos(i,(string)pokerIDArray[i-1]);
				poker.GetComponent<UISprite>().depth=currentDepth++;
				pokersArray.Add(poker);
			}
		}
	}
	public void beforeResultCheck(){

	}

	/// <summary>
	/// beforeCompareCheck must run before pokerIDArray is cleared, because the cards it creates
	/// read the ids that deal stored. The reveal then uses element [0] of each entry as the
	/// first-row ids.
	/// </summary>
	public void compare(ArrayList pokerIDJsonData,ArrayList pointJsonData,string dataStr){


		StopCoroutine ("startDeal");

		beforeCompareCheck ();

		accountCoverJSString = dataStr;

			pokerIDArray.Clear ();
			
			pointArray.Clear ();
			
			
			pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [1]) [0]);
			pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [2])  [0]);
			pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [3])  [0]);
			pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [4])  [0]);
			pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [0])  [0]);
			
			pointArray.Add (Convert.ToInt32 (pointJsonData [1]));
			pointArray.Add (Convert.ToInt32 (pointJsonData [2]));
			pointArray.Add (Convert.ToInt32 (pointJsonData [3]));
			pointArray.Add (Convert.ToInt32 (pointJsonData [4]));
			pointArray.Add (Convert.ToInt32 (pointJsonData [0]));


		pokerDataForFeed = pokerIDJsonData;

		StartCoroutine("startCompare");
	}

	/// <summary>
	/// Builds the finished table in one frame: first-row cards with element [1] ids and second-row
	/// cards with element [0] ids, each followed by its area marker. It does not show the cover;
	/// startCompareFirstTime does that.
	/// </summary>
	public void compareFirstTime(ArrayList pokerIDJsonData,ArrayList pointJsonData,string dataStr){

		int currentDepth=50;
		accountCoverJSString = dataStr;
		
		pokerIDArray.Clear ();
		
		pointArray.Clear ();
		
		
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [1]) [1]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [2])  [1]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [3])  [1]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [4])  [1]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [0])  [1]);
		
		pointArray.Add (Convert.ToInt32 (pointJsonData [1]));
		pointArray.Add (Convert.ToInt32 (pointJsonData [2]));
		pointArray.Add (Convert.ToInt32 (pointJsonData [3]));
		pointArray.Add (Convert.ToInt32 (pointJsonData [4]));
		pointArray.Add (Convert.ToInt32 (pointJsonData [0]));
		
		
		for(int i=1; i<6; i++){
			GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			poker.transform.parent = panel.transform;
			poker.transform.localPosition=new Vector3(0,0,0);
			poker.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
			poker.GetComponent<GamePoker>().initPos(i,true,(string)pokerIDArray[i-1]);
			poker.GetComponent<UISprite>().depth=currentDepth++;
			pokersArray.Add(poker);
		}
		
		
		
		pokerIDArray.Clear ();
		
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [1]) [0]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [2])  [0]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [3])  [0]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [4])  [0]);
		pokerIDArray.Add ((string)((ArrayList)pokerIDJsonData [0])  [0]);
		
		
		for(int i=1; i<6; i++){
			GameObject poker = Instantiate (pokerPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			poker.transform.parent = panel.transform;
			poker.transform.localPosition=new Vector3(0,0,0);
			poker.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
			poker.GetComponent<GamePoker>().initPos(i,false,(string)pokerIDArray[i-1]);
			poker.GetComponent<UISprite>().depth=currentDepth++;
			pokersArray.Add(poker);
			
			
			// Only the banker's slot (area 5) can show the all-kill marker.
			if(i==5 && checkIsAllKill()){
				createPoint(i,ALL_KILL_POINT);
			}else{
				createPoint(i,(int)pointArray[i-1]);
			}
			
			
		}
	
	}

	/// <summary>
	/// Reports whether the banker's point (slot 4) is at least each other area's point, so ties
	/// count for the banker. Example: banker 8 against 8, 5, 3, 7 gives true. It needs pointArray
	/// to hold all five values.
	/// </summary>
	public bool checkIsAllKill(){
		int bankerPoint=(int)pointArray [4];
	
		for (int i=0; i<4; i++) {
				if(bankerPoint<(int)pointArray [i]){
					return false;
				}
			}

		return true;

	}
	
	/// <summary>
	/// Waits one frame, then reveals the areas in order 1 to 5, two seconds apart, with a marker
	/// after each. The cover follows 1.5 s after the last marker.
	/// </summary>
	IEnumerator startCompare(){
		yield return 1;

			
			for(int i=0; i<5; i++){
				// An exception from one area is printed and does not stop the remaining areas or
				// the final cover.
				try{
				((GameObject)pokersArray[i]).GetComponent<GamePoker>().backMoveToMiddle((string)pokerIDArray[i]);
				((GameObject)pokersArray[i+5]).GetComponent<GamePoker>().faceMoveToMiddle();
				}catch(System.Exception e){
					print(e.ToString());
				}

				yield return new WaitForSeconds(2);
			
			if(i==4 && checkIsAllKill()){
				createPoint(i+1,ALL_KILL_POINT);
			}else{
				createPoint(i+1,(int)pointArray[i]);
			}

			}
			yield return new WaitForSeconds(1.5f);
		gameObject.GetComponent<GameAccountCoverManager> ().showGameAccountCover (accountCoverJSString);

	}

	public IEnumerator startCompareFirstTime(){
	
		yield return new WaitForSeconds(1);
		gameObject.GetComponent<GameAccountCoverManager> ().showGameAccountCover (accountCoverJSString);
		// Drops the markers from depth 99999 to 100 once the cover is shown.
		upDownAreaPointsArrayDepth ();

	}

	/// <summary>
	/// areaIndex runs from 1 to 5. On platforms that are neither iPad, PC nor iPhone the marker is
	/// left without a parent.
	/// </summary>
	public void createPoint(int areaIndex,int point){
		GameObject poker=Instantiate (areaPointPerfab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		if(Base.IOS_IPAD || Base.PC){
			poker.transform.parent = panel.transform;
			
		}else if(Base.IOS_IPHONE){
			poker.transform.parent = coverPanel.transform;
		}


		currentRoundPoints [areaIndex - 1] = point;

		print ("###########POINT:" + point);

		// Points below 10 use a numbered sprite, exactly 1000 uses the all-kill sprite, and
		// anything else uses the double sprite.
		if(point<10){
			poker.GetComponent<UISprite>().spriteName="gameScene_"+point+"_point";
		}else if(point==ALL_KILL_POINT){
			poker.GetComponent<UISprite>().spriteName="gameScene_allKill_point";
		}else{
			poker.GetComponent<UISprite>().spriteName="gameScene_double_point";
		}
		

		
		poker.transform.localScale=new Vector3(1,1,1);
		poker.transform.localPosition=getPointPos(areaIndex);
		poker.GetComponent<UISprite>().depth=99999;
		poker.GetComponent<UISprite>().MakePixelPerfect();
		areaPointsArray.Add(poker);
	}

	/// <summary>
	/// Maps the stored point of an area (1 to 5) to a multiplier: below 7 gives 1, 7 gives 2, 8
	/// gives 3, 9 gives 4, and 10 or more gives 5, including ALL_KILL_POINT.
	/// </summary>
	public int getXDouble(int area){
		int point = currentRoundPoints [area - 1];
		int xPoint = 0;
		
				if (point < 7) {
						xPoint = 1;
				} else if (point == 7) {
						xPoint = 2;
				} else if (point == 8) {
						xPoint = 3;
				} else if (point == 9) {
						xPoint = 4;
				} else if (point >= 10) {
						xPoint = 5;
				}

				return xPoint;
	}

	/// <summary>
	/// Same mapping as getXDouble, applied to a point given directly.
	/// </summary>
	public int getXDoubleWithPoint(int point){
		int xPoint = 0;
		
		if (point < 7) {
			xPoint = 1;
			
		} else if (point == 7) {
			xPoint = 2;
		} else if (point == 8) {
			xPoint = 3;
		} else if (point == 9) {
			xPoint = 4;
		} else if (point >= 10) {
			xPoint = 5;
		}
		
		return xPoint;
	}

	public void upDownAreaPointsArrayDepth(){
		foreach (GameObject go in areaPointsArray) {
			go.GetComponent<UISprite>().depth=100;
		}
	}

	/// <summary>
	/// Area numbers that match none of the GameConfigs constants get the zero vector.
	/// </summary>
	public Vector3 getPointPos(int areaIndex){
		if (areaIndex == GameConfigs.EAST) {
			return GameConfigs.eastPointPos;
		} else if (areaIndex == GameConfigs.SORTH) {
			return GameConfigs.sorthPointPos;
		} else if (areaIndex == GameConfigs.WEST) {
			return GameConfigs.westPointPos;
		} else if (areaIndex == GameConfigs.NORTH) {
			return GameConfigs.northPointPos;
		}else if (areaIndex == GameConfigs.BANKER) {
			return GameConfigs.bankerPointPos;
		}
		return new Vector3 ();
	}

	/// <summary>
	/// Destroys the cards and markers and empties their lists; the id, point and currentRoundPoints
	/// lists keep their values until the next deal or compare overwrites them.
	/// </summary>
	public void cleanData(){

		
		StopCoroutine ("startDeal");
		StopCoroutine ("startCompare");
		
		foreach(GameObject go in areaPointsArray){
			Destroy(go);
		}
		
		foreach(GameObject go in pokersArray){
			Destroy(go);
		}
		
		
		areaPointsArray.Clear ();
		pokersArray.Clear ();
		
		
	}

}
