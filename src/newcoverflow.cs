/*
 * Shows the room tables as a coverflow carousel. The init coroutine spawns one table per room, or
 * 20 when no room list exists, with one spawned per frame. It then centres index 0. moveSlider
 * tweens each table's position, scale, rotation, alpha and depth from its distance to the centred
 * index. Drags inside a screen band build up idealYaw, and LateUpdate eases yaw toward it, turning
 * every 200 local units of yaw into one index step from where the drag began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class newcoverflow : MonoBehaviour {

	public   UISlider uiSlider;
	

	public GameObject Panel;

	
	public GameObject desk;

	public GameObject[] desks;

	public Texture2D refMask;
	public Texture  tablereflect;
	public Texture  table;



	/// <summary>
	/// Static, so it is shared by every carousel; -1 means no table is centred, and moveSlider
	/// returns early when asked for the index that is already centred.
	/// </summary>
	public static int currentIndex = -1;
    /// <summary>
    /// Time at which the current tweens finish; it is used to lengthen a move that starts while
    /// another is still running.
    /// </summary>
    private float objTime = 0;
	int photosCount =20;
	private int startIndex;

    private float MARGIN_X = 90;
    private float tableY = 160;


	// Use this for initialization
	void Start () {  

		StartCoroutine("init");

	
	}


	IEnumerator init() {

		// A new carousel has no table in the middle yet, whatever the last one had.
		currentIndex = -1;
		if (GardeVio.PelteNo.HallInfo.instance.roomlist != null)
		{
			photosCount = GardeVio.PelteNo.HallInfo.instance.roomlist.Count;
		}
		else
		{
			photosCount = 20;
		}
		desks = new GameObject[photosCount];
		for (int i = 0; i < photosCount; i++) {

			
			desks[i] =  Instantiate(desk, transform.position , Quaternion.identity)  as GameObject;
			desks[i].name = "table" + i;
			desks[i].transform.parent = Panel.transform;
			desks[i].transform.localScale = new Vector3(1,1,1);

			desks[i].GetComponent<TableShowController>().alpha = 0;
			desks[i].GetComponent<TableShowController>().tableindex = i;
			

			// Yields one frame per table, so a drag during init can reach moveSlider while later
			// slots are still null.
			yield return 1;
		}

		// currentIndex is reset to -1, so this first call does not return early and lays out every
		// table around the first one.
		currentIndex = -1;
		moveSlider(0);

	}

 

    /// <summary>
    /// 物件移动
    /// </summary>
    /// <param name="id"> 当前的id编号 </param>
	 public void moveSlider(int id ){
        if (id >= photosCount) id = photosCount - 1;
        if (id < 0) id = 0;
        if (currentIndex == id) return;
         int lastIndex = currentIndex;
         currentIndex = id;
         if (TableInfoItem.currentIndex != currentIndex)
         {
             TableInfoItem.activeItem(currentIndex);
         }

         // Moving from 2 to 6 gives sqrt(4)*1.5 = 3 s; if the previous tween still had 1 s left,
         // half of that is added, giving 3.5 s.
         float move_time = Mathf.Sqrt(Mathf.Abs(currentIndex - lastIndex)) * 1.5f;
         if (objTime != 0 && objTime > Time.time)
             move_time += (objTime - Time.time) / 2;
         objTime = move_time + Time.time;

       

		for (int i=0;i<photosCount;i++){

			float x = 0;
            var y = tableY;
			var z = 0f;


			GameObject table    = desks[i];
			// Skips slots that init has not filled yet, or tables that have been destroyed.
			if(!table) continue;


            int distIndex = Mathf.Abs(i - id);
            int rot = (i - id);
            iTween.Resume(table);



            // Spacing grows with distance: two steps right gives 90*2*1.05^2 = 198.45.
            x = MARGIN_X * (i - id) * Mathf.Pow(1.05f, distIndex);

			y = 160;
            // Pushes farther tables back: 0.75 at the centre, 20.75 one step away, 40.75 two steps
            // away.
            z = 0.75f + 20 * Mathf.Abs(i - id);

            table.GetComponent<TableShowController>().isCenter = (i == id);


            // Scale falls by 10% per step: 1, 0.9, 0.81.
            float scale = Mathf.Pow(0.9f, distIndex);

            float alpha = 1;
			// Tables four or more steps away fade out completely.
			if (Mathf.Abs(i - id) >= 4)
				alpha = 0;

 
          
           // Depth is 101 at the centre and drops by one per step away.
           table.GetComponent<TableShowController>().depth = 101 - Mathf.Abs(i - id);
			iTween.ScaleTo(table,  DataUtil.Hash( "islocal",true,"scale" ,new Vector3( scale , scale , scale) , "time", move_time));
			iTween.MoveTo(table , DataUtil.Hash(  "islocal",true, "position",new Vector3(x,y,z), "time" ,move_time));
			table.GetComponent<TableShowController>().FadeTo(alpha, move_time);

			// Each step right turns the table a further 30 degrees about y and -5 about z; tables
			// to the left mirror this.
			iTween.RotateTo(table, DataUtil.Hash( "islocal" ,true, "rotation",new Vector3(0,30f * rot,-5f * rot), "time" ,move_time));

		}

		
	}

  
    /// <summary>
    /// 滚动速度
    /// </summary>
    public float smoothOrbitSpeed = 4;

    /// <summary>
    /// 滚动速度
    /// </summary>
    public float smoothPanningSpeed = 8;

    /// <summary>
    /// 是否平滑移动
    /// </summary>
    public bool smoothMotion = true;

    /// <summary>
    /// 滑动偏移量
    /// </summary>
    Vector3 panOffset = Vector3.zero;

    /// <summary>
    /// 当前水平坐标
    /// </summary>
    private float yaw = 0f;
    
    /// <summary>
    /// 当前垂直坐标
    /// </summary>
    private float pitch = 0f;

    //最后滑动的时间
    float lastPanTime;

    private float lastDeltaX = 0;
    void LateUpdate()
    {
        Apply();
    }


    /// <summary>
    /// 物件移动
    /// </summary>
    void Apply()
    {

        //算出目标角度

        if (yaw == idealYaw) return;
        // When idle, a drag has no effect until it exceeds 200 local units, so small touches do
        // not move the carousel.
        if (yaw == 0 && Mathf.Abs(idealYaw) < ScreenTools.getLocalX(200)) return;
        float lastYaw = yaw;

        if (smoothMotion)
        {
            // Truncating to int makes yaw advance in whole units; the reset below ends the ease
            // once yaw is within 100 units.
            idealYaw = (int)idealYaw;
            yaw = (int)Mathf.Lerp(yaw, idealYaw, Time.deltaTime * smoothOrbitSpeed);
        }
        else
        {
            yaw = idealYaw;
        }
        // A zero lastYaw marks the start of a gesture, so the index at that moment becomes the
        // base that steps are counted from.
        if (lastYaw == 0) startIndex = currentIndex;
        // For example, yaw -450 with 200 units per step rounds -2.25 to -2, centring startIndex-2.
        moveSlider(startIndex + Mathf.RoundToInt(yaw / ScreenTools.getLocalX(200)));
        if (Mathf.Abs(yaw - idealYaw) < ScreenTools.getLocalX(100))
        {
            // Resetting both values ends the gesture; the next Apply returns at the first check.
            idealYaw = 0;
            yaw = 0;
        }
        
    }

    /// <summary>
    /// 理想的水平坐标
    /// </summary>
    private float idealYaw = 0f;

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled carousel receives no drags; a
        // two-finger drag shares the one-finger handler.
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnDragMove;
    }

    void OnDisable()
    {
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnDragMove;
    }

    /// 
    /// 单指拖动
    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // Only drags inside the vertical band between getLocalY(500) and getLocalY(700) count.
        if (fingerPos.y < ScreenTools.getLocalY(500) || fingerPos.y > ScreenTools.getLocalY(700)) return;
        if ((delta.x < 0 && lastDeltaX > 0) ||
            (lastDeltaX < 0 && delta.x > 0))
        {
            // When the drag reverses direction, the gesture starts again, and the next Apply
            // rebases on the current index.
            yaw = 0;
            idealYaw = 0;
            objTime = 0;
        }
        lastDeltaX = delta.x;
        // Subtracting delta.x means a leftward drag raises idealYaw and moves toward higher
        // indexes.
        idealYaw -= delta.x;
    }

    /// 
    /// 双指拖动
    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
    }






}
