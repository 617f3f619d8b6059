/*
 * Shows a scrolling list of NChatInfo entries using a small set of reusable FriendInfoitem cells.
 * One-finger or two-finger drags inside the panel's screen rectangle build up a target offset in
 * idealYaw. Each LateUpdate, Apply eases yaw toward that target and sends each step to moveSlider.
 * moveposition then shifts the cells, culls those that leave the band and advances startIndex.
 * reposition places and rebinds the cells to infos starting at startIndex. Culled cells go into
 * removes, where createItem reuses them or reposition destroys them.
 */
using System;


using System.Collections.Generic;

using UnityEngine;



/// <summary>
/// Awake's GetComponent cast relies on the UIPanel that RequireComponent guarantees;
/// ExecuteInEditMode makes these callbacks run in the editor too.
/// </summary>
[RequireComponent (typeof(UIPanel))]
[ExecuteInEditMode]
public class FriendListPanel : MonoBehaviour
{
	public float itemH = 30f;  
 
	public float itemW;

	public GameObject cellObj;  

	/// <summary>
	/// Computed once in Awake as h / itemH + 2; for example, h 300 and itemH 30 give 12 slots.
	/// </summary>
	private int maxVisibleItemNum;

	private UIPanel panel;

	/// <summary>
	/// The y of the top cell; moveposition resets it to h / 2 and raises it to the highest cell
	/// that survives culling.
	/// </summary>
	private float firstY ;

	/// <summary>
	/// The stored speed starts at 0 and only ever gets reset to 0 or halved, so any real motion
	/// arrives through moveSlider's temporary value.
	/// </summary>
	private float moveSpeed = 0f;

	public BetterList<FriendInfoitem> items = new BetterList<FriendInfoitem> ();
	
	public BetterList<NChatInfo> infos = new BetterList<NChatInfo> ();

	/// <summary>
	/// Detached cells waiting to be reused by createItem; reposition destroys whatever is left at
	/// its end.
	/// </summary>
	private BetterList<FriendInfoitem> removes = new BetterList<FriendInfoitem> ();

	/// <summary>
	/// Cell items[k] always shows infos[startIndex + k].
	/// </summary>
	int startIndex = 0;

	int baseIndex = 0;
 
	/// <summary>
	/// Awake fills these with the clip rectangle in screen-style coordinates: x is the left edge, y
	/// the top edge, w and h the size.
	/// </summary>
	private float x, y, w, h;

	private Vector3 panOffset = Vector3.zero;

	void Awake ()  
	{
		//初始化面板参数
		panel = (UIPanel)GetComponent (typeof(UIPanel));
		//获得面板大小参数
		x = this.transform.localPosition.x + panel.clipRange.x;
		// Example: localPosition (0,0) and clipRange (0,0,400,300) give x 512 - 200 = 312 and y
		// 384 + 150 = 534, so the drag area spans x 312..712 and y 234..534.
		y = this.transform.localPosition.y + panel.clipRange.y;
		//1024为本类使用的UiRoot的宽，在NGUI中面板的position坐标为中心位置，
		//固使用1024/2加到x上，下面以高度为例子进行一次坐标系转化，使得操作在屏幕坐标系中进行
		x = (float)(x + 1024.0/2);
		w = panel.clipRange.z;
		h = panel.clipRange.w;
		x = x -w/2;
		y = (float)(y + 768.0/2);
		y = y + h/2;

		//计算最大可显示的项,这里+2是为了美化显示并不是必须的
		maxVisibleItemNum = (int)(h / itemH) + 2;
		//修正好起始值
		firstY = w / 2;
	} 
	
	void Start ()
	{ 
	}
	
	void Update ()
	{ 
	}
	
	void LateUpdate ()
	{
		// Apply runs first and may already scroll through moveSlider; the following call, with
		// moveSpeed at 0, moves nothing and acts as a per-frame reposition, so added or removed
		// infos appear.
		Apply ();
		moveposition();
	}
	private float idealYaw = 0;
	
	private float yaw = 0;
 
	public float smoothOrbitSpeed = 4f;

	public float smoothPanningSpeed = 8f;
	
	public bool smoothMotion = true;  
 
	
	/// <summary>
	/// Swaps distance in as the speed for one pass, then restores the old value, so the halving
	/// inside moveposition does not carry over.
	/// </summary>
	public void  moveSlider(float distance)
	{
		float temp = moveSpeed;
		moveSpeed = distance;
		moveposition();
		moveSpeed = temp;
	}
	
	
	public void  addItem(NChatInfo item)
	{
		infos.Add(item);
	}
	
	
	public void  removeItem(NChatInfo item)
	{
		infos.Remove(item);
	}
	
	
	public void  moveposition()
	{
		firstY = h / 2;
		// Moves the first index by whole rows and keeps it within 0..infos.size-1; for example,
		// moveSpeed 40 with itemH 30 gives round(1.33) = 1.
		startIndex = Mathf.Clamp(startIndex + Mathf.RoundToInt(moveSpeed / itemH), 0, Mathf.Max(0, infos.size - 1));
		// Shifts under one pixel skip the per-cell move, so only reposition runs.
		if(Mathf.Abs(moveSpeed) >= 1f)
		{
			for(int i = 0; i < items.size; i++)
			{
				Vector3 pos = items[i].transform.localPosition;
				pos.y += moveSpeed;
				items[i].transform.localPosition = pos;
				// Cells outside local y -150..160 are detached; i-- revisits the slot the next
				// cell moved into.
				if(pos.y < -150f || pos.y > 160f)
				{
					removes.Add(items[i]);
					items.RemoveAt(i);
					i--;
				}
				else if(pos.y > firstY)
				{
					firstY = pos.y;
				}
			}
		}
		// Overwrites every remaining cell's position from firstY and its slot, so the shift above
		// mainly decides culling and firstY.
		reposition();
		moveSpeed *=0.5f;
	}
	
	
	public void  reposition()
	{
		// Walks slots from the last visible one down to startIndex; slot k is i - startIndex.
		for(int i = maxVisibleItemNum+startIndex-1; i>=startIndex;i--)
		{
		 
			if(i >= infos.size)
			{
				// Past the end of infos, the cell in this slot is dropped if one exists.
				if(i-startIndex<items.size)
				{
					removes.Add(items[i-startIndex]);
					items.RemoveAt(i-startIndex);
				}
			}
			else if(i<infos.size)
			{
				if(i-startIndex >=items.size)
				{
					// Add appends, so the new cell lands in slot k only when k equals items.size.
					FriendInfoitem tempitem=createItem();
					
					items.Add(tempitem);
				} 
			}
			// An error in one slot is logged with slot and count instead of stopping the loop.
			try
			{
				if(i-startIndex < items.size)
				{
					// Example: firstY 150, itemH 30, slot 2 give y 90.
					items[i-startIndex].transform.localPosition= new Vector3 ( 0f,firstY - (i - startIndex) * itemH, 0f );
					items[i-startIndex].setfriendInfo(infos[i]);
				}
			}catch(Exception ex)
			{ 
				Debug.Log("###"+(i-startIndex)+"@@"  + items.size);
				Debug.Log(ex);
			} 
		}
		//清理内存
		for (int i = 0;i< removes.size;i++ )
		{
			// Only cells that createItem did not take back during this pass are destroyed here.
			Destroy(removes[i].gameObject);
		}
		removes.Clear();
	} 
	
	private FriendInfoitem createItem() 
	{
		// Reuses a pooled cell before instantiating a new one from cellObj.
		if(removes.size>0)
		{
			
			FriendInfoitem tempitemsss=this.removes[0];
			this.removes.RemoveAt(0);
			return tempitemsss;
		}
		GameObject tempitem = Instantiate (cellObj) as GameObject; 
		// Parenting puts the cell in the panel's local space; the scale is reset after parenting.
		tempitem.transform.parent = base.gameObject.transform;
		tempitem.transform.localScale = Vector3.one;
		return  tempitem.GetComponent<FriendInfoitem>();
	}
	
	//apply the new scroll锛孌o actual sorolling with the Lerp	
	void Apply ()		
	{
		if(yaw==idealYaw)
		{
			return ;		
		}
		
		float newSpeed = yaw;
		
		if ( smoothMotion ) {
			// The target is truncated to whole pixels, and each step is at least 1: gap 100,
			// deltaTime 0.02 and smoothOrbitSpeed 4 give a step of 8.
			idealYaw = ( int )( idealYaw );
			yaw = Mathf.MoveTowards( yaw, idealYaw, Mathf.Max( 1f, ( int )( Mathf.Abs( idealYaw - yaw ) * Time.deltaTime * smoothOrbitSpeed ) ) );
			 	 
		} else {
			yaw = idealYaw; 
		}
		
		// When a scroll starts from rest, the current startIndex is recorded.
		if( newSpeed == 0f ){
			baseIndex = this.startIndex;
		}

		// Sends the negated step: with idealYaw -50, yaw goes 0 to -8 and moveSlider(8) shifts the
		// cells up by 8.
		moveSlider( newSpeed - yaw );
 
	}
	private float pitch = 0f;
 
	private float lastPanTime = 0f;
 

	private void OnEnable()
	{ 
		// Two-finger drags share the one-finger handler; OnDisable removes the same three
		// handlers.
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove ;
		FingerGestures.OnTwoFingerDragMove += FingerGestures_OnDragMove;
	}

	private void OnDisable()
	{
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove ;
		FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnDragMove;
		
	}
	private float lastDeltaY = 0;
	private void FingerGestures_OnDragMove( Vector2 fingerPos,Vector2 delta  )
{
Debug.Log("IdealYaw:"+idealYaw+",deltax:"+delta.x+",delta.y:"+delta.y+",x:"+fingerPos.x+",y:"+fingerPos.y);
Debug.Log("x:"+x+",y:"+y+",w:"+w+",z:"+h);
			 // Drags outside the panel rectangle, converted by ScreenTools, are ignored.
			 if(fingerPos.y<ScreenTools.getLocalY(y-h)||fingerPos.y>ScreenTools.getLocalY(y))
			 {
					return;
			 }
			  if(fingerPos.x<ScreenTools.getLocalX(x)||fingerPos.x>ScreenTools.getLocalX(x+w))
			 {
					return;
			}  
			// A change in vertical direction drops the pending motion so the list does not keep
			// easing the old way.
			if((delta.y<0&&lastDeltaY>0)||(lastDeltaY<0&&delta.y>0))
			{
				yaw =0;
				idealYaw = 0;
				moveSpeed = 0;
			}
			lastDeltaY = delta.y;
	 		// Dragging by +delta.y lowers the target, which Apply turns into a positive cell
	 		// shift.
	 		idealYaw -=delta.y;
	 
	} 
	
	private void FingerGestures_OnPinchMove (Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{ 
		 
	}
}
