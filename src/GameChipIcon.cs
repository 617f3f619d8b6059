/*
 * Drives one chip sprite on the table. Bet picks the sprite and flies the chip from a seat or a
 * given point to a random spot in one of four betting areas. atArea places a chip in an area at
 * once, with no flight. The getBack variants add a fresh TweenPosition that flies the chip away,
 * and when it finishes backDone destroys the chip. getBack() reads fromSeatIndex and isAnother,
 * which only the seat-index Bet overload sets, so a chip placed by other means keeps the defaults.
 */
using UnityEngine;
//筹码金币图标，中奖筹码飞向列表
public class GameChipIcon : MonoBehaviour {
	//金币飞行的目标区域 
	public int area = 0;
	//是否被存入闲家
	public bool isAnother = false;
	//当前的父节点
	public int fromSeatIndex = -2;

	/// <summary>
	/// Both Bet overloads set this to the index that chose the sprite; atArea leaves it unchanged.
	/// </summary>
	public int coinIndex = -1;
	/// <summary>
	/// 玩家下注.
	/// </summary>
	/// <param name="index">Index.</param>
	public void Bet(int index,int inArea,int fromIndex){

		SoundsManager.FLY_CHIP();

		area = inArea;

		fromSeatIndex = fromIndex;

		// Only this overload sets the flag; getBack() on iPhone uses it to send chips whose
		// fromSeatIndex is -1 to noSeatPos.
		isAnother = true;

		// Sprite name is "gameScene_chip" plus index+1, so index 0 gives gameScene_chip1_icon. On
		// iPhone any index above 4 uses chip 5, so index 7 also shows gameScene_chip5_icon. If no
		// platform flag is set, the sprite is left as it was.
		if(Base.IOS_IPAD||Base.PC){
			
			this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(index+1)+"_icon";
			
		}else if(Base.IOS_IPHONE){
			
			if(index>4){
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(5)+"_icon";
				
			}else{
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(index+1)+"_icon";
				
				
			}
			
		}
		coinIndex = index;
		// Reuses the TweenPosition already on the object, while the getBack methods add a new one
		// each time.
		TweenPosition fly = this.gameObject.GetComponent<TweenPosition>();
		if(area == GameConfigs.EAST){

			// The target is the area midpoint shifted by a random positive offset bounded by
			// areaWidth and areaHeight, so chips scatter right of and above the midpoint, at the
			// fixed depth z -31. An area matching none of the four leaves fly.to unchanged.
			fly.to = new Vector3(GameConfigs.eastAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.eastAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.SORTH){

			fly.to = new Vector3(GameConfigs.southAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.southAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.WEST){

			fly.to = new Vector3(GameConfigs.westAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.westAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.NORTH){

			fly.to = new Vector3(GameConfigs.northAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.northAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}

		// Index -1 starts the flight at noSeatPos instead of a seat position.
		if(fromIndex == -1){//说明是夺庄

			fly.from = GameConfigs.noSeatPos;
		}else{
			fly.from = GameConfigs.getSeatPos(fromIndex);

		}
		// Enabling the tweener starts the flight.
		fly.enabled = true;

	}

	/// <summary>
	///  玩家下注.
	/// </summary>
	/// <param name="index">Index.</param>
	public void Bet(int index,int inArea,Vector3 fromPos){

		SoundsManager.FLY_CHIP();

		area = inArea;

		if(Base.IOS_IPAD||Base.PC){
			
			this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(index+1)+"_icon";
			
		}else if(Base.IOS_IPHONE){
			
			if(index>4){
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(5)+"_icon";
				
				
			}else{
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(index+1)+"_icon";
			}
			
		}

		TweenPosition fly = this.gameObject.GetComponent<TweenPosition>();

		coinIndex = index;
		if(area == GameConfigs.EAST){
			
			fly.to = new Vector3(GameConfigs.eastAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.eastAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.SORTH){
			
			fly.to = new Vector3(GameConfigs.southAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.southAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.WEST){
			
			fly.to = new Vector3(GameConfigs.westAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.westAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(area == GameConfigs.NORTH){
			
			fly.to = new Vector3(GameConfigs.northAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.northAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}


		// The caller gives the start point; fromSeatIndex and isAnother are not touched here.
		fly.from = fromPos;

		fly.enabled = true;
	}

	/// <summary>
	/// 收回筹码.
	/// </summary>
	public void getBack(int seatIndex){

		SoundsManager.FLY_MORECHIP();

		// A new tweener is added for each return flight, so the one used by Bet is not reused.
		TweenPosition fly = this.gameObject.AddComponent("TweenPosition") as TweenPosition;

		fly.duration = 0.8f;

		fly.method = UITweener.Method.EaseOut;

		fly.from = this.gameObject.transform.localPosition;

		fly.to = GameConfigs.getSeatPos(seatIndex);

		// When the 0.8 second tween ends, backDone is sent to eventReceiver, this chip's own
		// object, which removes it.
		fly.callWhenFinished = "backDone";
		
		fly.eventReceiver = this.gameObject;


		fly.enabled = true;

	}


	/// <summary>
	/// 收回筹码.
	/// </summary>
	public void getBackBoss(){

		// A disabled chip component gets no return flight and is not destroyed by this call.
		if(this.enabled == false || this.gameObject==null){
			return;
		}

		// temp is always 0, so this chip always flies to the seat-0 position.
		int temp = 0;

		SoundsManager.FLY_MORECHIP();

		TweenPosition fly = this.gameObject.AddComponent("TweenPosition") as TweenPosition;
		
		fly.duration = 0.8f;
		
		fly.method = UITweener.Method.EaseOut;
		
		fly.from = this.gameObject.transform.localPosition;
		
		fly.to = GameConfigs.getSeatPos(temp);
		
		fly.callWhenFinished = "backDone";
		
		fly.eventReceiver = this.gameObject;
		
		
		fly.enabled = true;
		
	}

	/// <summary>
	/// 收回筹码.
	/// </summary>
	public void getBack(){

		if(this.enabled == false || this.gameObject == null){
			return;
		}

		SoundsManager.FLY_MORECHIP();

		TweenPosition fly = this.gameObject.AddComponent("TweenPosition") as TweenPosition;
		
		fly.duration = 0.8f;
		
		fly.method = UITweener.Method.EaseOut;
		
		fly.from = this.gameObject.transform.localPosition;
		
		// Example: with fromSeatIndex -1 on iPhone and isAnother true, the target is noSeatPos; on
		// other platforms, or with isAnother false, it is seatMidPos.
		if(fromSeatIndex == -1){//如果是从区域移动的筹码


			if(Base.IOS_IPHONE ){
				
				if(isAnother){//被其他席位存起来
					
					fly.to = GameConfigs.noSeatPos;
					
				}else{//在bet显示的状态图标上
					
					fly.to = GameConfigs.seatMidPos;
					
				}
				
			}else{
				
				fly.to = GameConfigs.seatMidPos;
				
			}
			
			
		}else if(fromSeatIndex == -2){//没有被动过的 直接原地不动消失掉就可以了
			
			// For a chip that never moved, the tween has the same start and end, so it only waits
			// 0.8 seconds before backDone.
			fly.to = fly.from;
			
		}else{//如果是从玩家身上飞过来的 可能是因为庄被抢了
			
			// Keeps the seat's x and y but forces z to -31, matching the depth used in the areas.
			fly.to = new Vector3(GameConfigs.getSeatPos(fromSeatIndex).x,GameConfigs.getSeatPos(fromSeatIndex).y,-31f);
			
		}
		
		fly.callWhenFinished = "backDone";
		
		fly.eventReceiver = this.gameObject;
		
		
		fly.enabled = true;
		
	}





	/// <summary>
	/// 到相应区域.
	/// </summary>
	/// <param name="inArea">Area.</param>
	public void atArea(int inArea,int coinsIndex){


		// Uses the same sprite rule as Bet but plays no sound, starts no tween, and sets neither
		// area nor coinIndex.
		if(Base.IOS_IPAD||Base.PC){
			
			this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(coinsIndex+1)+"_icon";
			
		}else if(Base.IOS_IPHONE){
			
			if(coinsIndex>4){
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(5)+"_icon";
				
				
			}else{
				
				this.gameObject.GetComponent<UISprite>().spriteName = "gameScene_chip"+(coinsIndex+1)+"_icon";
				
			}
		}

		if(inArea == GameConfigs.EAST){
			this.gameObject.transform.localPosition = new Vector3(GameConfigs.eastAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.eastAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(inArea == GameConfigs.SORTH){
			this.gameObject.transform.localPosition = new Vector3(GameConfigs.southAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.southAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(inArea == GameConfigs.WEST){
			this.gameObject.transform.localPosition = new Vector3(GameConfigs.westAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.westAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}else if(inArea == GameConfigs.NORTH){
			this.gameObject.transform.localPosition = new Vector3(GameConfigs.northAreaMidPoint.x+Random.Range(1,GameConfigs.areaWidth),GameConfigs.northAreaMidPoint.y+Random.Range(1,GameConfigs.areaHeight),-31f);
		}
	}



	/// <summary>
	/// 隐藏掉
	/// </summary>
	public void backDone(){//一定要在这里删除掉
		// Deactivating first hides the chip straight away, since Destroy only removes the object
		// after the current frame's update.
		this.gameObject.SetActive(false);
		GameObject.Destroy(this.gameObject);
	}



}
