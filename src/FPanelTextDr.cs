/*
 * Spreads Head and Tail outward around Center by the widths read from their x scales, and shifts
 * ParentObj to re-center the group.
 */
using UnityEngine;
public class FPanelTextDr : MonoBehaviour {
    public GameObject Head;
	public GameObject Center;
	public GameObject Tail;
    public GameObject ParentObj;

    private float HeadX;
    private float HeadY;
    private float HeadZ;
    private float TailX;
    private float TailY;
    private float TailZ;
    private float CenterX;
    private float CenterY;
    private float CenterZ;
  /// <summary>
  /// The starting positions are cached once, so Update always offsets from them and the shift does
  /// not accumulate over frames.
  /// </summary>
  void Awake(){
      HeadX =Head.transform.localPosition.x;
      HeadY =Head.transform.localPosition.y;
      HeadZ =Head.transform.localPosition.z;
      TailX =Tail.transform.localPosition.x;
      TailY =Tail.transform.localPosition.y;
      TailZ =Tail.transform.localPosition.z;
      CenterX = Center.transform.localPosition.x;
      CenterY = Center.transform.localPosition.y;
      CenterZ = Center.transform.localPosition.z;
  }

  void Update()
  {
      float headWidth = Head.transform.localScale.x;
      float centerWidth = Center.transform.localScale.x;
      float tailWidth = Tail.transform.localScale.x;
      //子物体的初始位置 
      float start = (HeadX - headWidth / 2 - centerWidth / 2)-10;

      float end = (TailX + tailWidth / 2 + centerWidth / 2) + 10;
      Head.transform.localPosition = new Vector3(start, HeadY, HeadZ);
      Tail.transform.localPosition = new Vector3(end, TailY, TailZ);
      //根据子物体的新位置计算父物体的新位置
      float value = start + (end - start) / 2;

      // Example: HeadX -50, TailX 50 and widths 20, 100 and 20 give start -120, end 120 and
      // midpoint 0, so ParentObj's x becomes 4 times CenterX.
      float ParentNewX = 2 * CenterX - value;
   

      ParentObj.transform.localPosition = new Vector3(ParentNewX * 2, ParentObj.transform.localPosition.y, ParentObj.transform.localPosition.z);
  }
}
