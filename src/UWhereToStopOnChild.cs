using UnityEngine;


/// <summary>
/// 由CenterOnChild 修改
/// </summary>
[AddComponentMenu("NGUI/Interaction/Center On Child")]
public class UWhereToStopOnChild : MonoBehaviour
{
	/// <summary>
	/// Unlike NGUI's center-on-child, the list snaps its first child to StopPositionY rather than
	/// to the panel centre.
	/// </summary>
	private UIDraggablePanel mDrag;
	private GameObject mCenteredObject;
	public float StopPositionY;
	private bool isStopPosY;
	
	/// <summary>
	/// Short when the clip height holds more rows than there are children: height 300 and cell 80
	/// give ceil(3.75) = 4, so three children snap back and four do not.
	/// </summary>
	public void setOpsitionState(){
		UIGrid grid = this.gameObject.GetComponent<UIGrid>();
		float scrollHeight =  transform.parent.GetComponent<UIPanel>().clipRange.w;
		int showLen=(int)System.Math.Ceiling((double)(scrollHeight/grid.cellHeight));
		Debug.LogWarning ("maxChidren="+showLen+"grid.transform.GetChildCount()="+grid.transform.GetChildCount());
		if (showLen > grid.transform.GetChildCount()) {
			isStopPosY = true;
		} else {
			isStopPosY = false;
		}
	}

    /// <summary>
    /// Currently centered object.
    /// </summary>

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>
    /// The first Recenter call also finds the draggable panel and hooks OnDragFinished.
    /// </summary>
    void OnEnable() { this.Recenter(); }


    /// <summary>
    /// When the drag operation finishes, activate the centering operation.
    /// </summary>

    public void OnDragFinished()
    {
		setOpsitionState();
		// A list that fills the clip area scrolls freely; only a short one springs back.
		if (enabled && isStopPosY )
		{
			this.Recenter();
		}
    }

    /// <summary>
    /// Recenter the draggable list on the center-most child.
    /// </summary>

    public void Recenter()
    {
	
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);

            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }
            else
            {
                // Replaces any handler already set on onDragFinished rather than adding to it.
                mDrag.onDragFinished = OnDragFinished;
            }
        }

        if (mDrag.panel == null) return;

        // Calculate the panel's center in world coordinates
        Vector4 clip = mDrag.panel.clipRange;
        Transform dt = mDrag.panel.cachedTransform;
        Vector3 center = dt.localPosition;
        center.x += clip.x;
        center.y += clip.y;
        center = dt.parent.TransformPoint(center);
		// The target is the world point (0, StopPositionY, 0), not the panel centre.
		center = new Vector3(0,StopPositionY,0);

        // Offset this value by the momentum
        Vector3 momentum = mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
        // Momentum is cleared so leftover drag motion does not carry on past the snap.
        mDrag.currentMomentum = Vector3.zero;
        Vector3 dragCenter = center - momentum;

        // Determine the child closest to the panel's center
        float min = Mathf.Infinity;
        Transform closest = null;
        Transform trans = transform;

		// The search covers child 0 only, so the list always snaps back to its first child.
		int rightend;
		//多一个空白的额外节点
		if(trans.childCount >= 1){
			rightend = 1;
		}else{
			rightend = 0;
		}
        for (int i = 0, imax = rightend; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);
            float sqrDist = Vector3.SqrMagnitude(t.position - dragCenter);

            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }

        // If a centered object was found
        if (closest != null)
        {
            mCenteredObject = closest.gameObject;

            // Move the panel so that the child is centered on the containing widget
            Vector3 cp = dt.InverseTransformPoint(closest.position);
            Vector3 cc = dt.InverseTransformPoint(center);
            Vector3 offset = cp - cc;

            // Axes the panel cannot drag on keep their position.
            if (mDrag.scale.x == 0f) offset.x = 0f;
            if (mDrag.scale.y == 0f) offset.y = 0f;
            if (mDrag.scale.z == 0f) offset.z = 0f;

            // Strength 8 sets how fast the spring moves the panel to the target.
            SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, 8f);
        }
        else mCenteredObject = null;
    }

}
