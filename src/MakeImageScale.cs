/*
 * Resizes one target on this object to fit the screen. The first enabled flag whose component is
 * present picks the target: a UIPanel clip range, BoxCollider size, UISysFontLabel or UILabel
 * bounds, or otherwise localScale. Update reads the current size, replaces width and height by
 * style using the screen size from FPanelHelper or MaxSize, scales by FixSizeRatio, subtracts
 * FixSize and writes the result back; for a collider it also shifts the center according to side.
 * In edit mode this runs every frame, while in play mode Start runs Update once and the component
 * disables itself after the second run.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MakeImageScale : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
		KeepRatioMaxHeight,
		KeepRatioMaxWidth,
		FillKeepingRatio,
		FitInternalKeepingRatio
	}
	public bool SetUIPanel;
	
	public bool SetCollider;
	
	public bool SetSysLabel;
	
	public bool SetUILabel;
	
	public Side side = Side.Center;
	
	public Style style;
	
	public Vector2 MaxSize = Vector2.zero;
	
	public Vector2 FixSize = new Vector2(0,0);

    public Vector2 FixSizeRatio = new Vector2(1,1);

    private static UIRoot mRoot;

	private int runOnceCount;
	
	// Use this for initialization
	void Awake()
    {
    }
	
	// Use this for initialization
	void Start()
    {
		Update();
    }
	
	// Update is called once per frame
	void Update()
    {

		Vector3 temp = Vector3.zero;
		{
			if (SetUIPanel && GetComponent<UIPanel>() != null)
			{
				temp.x = GetComponent<UIPanel>().clipRange.z;
				temp.y = GetComponent<UIPanel>().clipRange.w;
			}
			else if (SetCollider && GetComponent<BoxCollider>() != null)
			{
                temp = GetComponent<BoxCollider>().size;
			}
			else if (SetSysLabel && GetComponent<UISysFontLabel>() != null)
			{
				temp.x = GetComponent<UISysFontLabel>().MaxWidthPixels;
				temp.y = GetComponent<UISysFontLabel>().MaxHeightPixels;
			}
			else if (SetUILabel && GetComponent<UILabel>() != null)
			{
				temp.x = GetComponent<UILabel>().lineWidth;
				// A UILabel's height is read as maxLineCount times localScale.y and converted back
				// to a line count when it is written.
				temp.y = GetComponent<UILabel>().maxLineCount * transform.localScale.y;
			}
			else
            {
				temp = transform.localScale;
			}

			float screenH = FPanelHelper.scrH();
			float screenW = FPanelHelper.scrW();
			
			switch (style)
            {
			case Style.None:
			// None, and any unlisted value, returns before anything is written, so runOnceCount
			// never advances and the component stays enabled in play mode.
			default:
				{
					return;
				}
			case Style.Horizontal:
				{
                    temp.x = screenW + 2;

                    if (SetCollider && GetComponent<BoxCollider>() != null)
                    {
                        // Collider size is in local units, so dividing by localScale.x makes the
                        // scaled collider span the screen width.
                        temp.x = temp.x / transform.localScale.x;
                    }
					break;
				}
			case Style.Both:
				{
                    temp.x = screenW + 2;
                    temp.y = screenH;

                    if (SetCollider && GetComponent<BoxCollider>() != null)
                    {
                        temp.x = temp.x / transform.localScale.x;
                        temp.y = temp.y / transform.localScale.y;
                    }
					break;
				}
			case Style.Vertical:
				{
                    temp.y = screenH + 2;

                    if (SetCollider && GetComponent<BoxCollider>() != null)
                    {
                        temp.y = temp.y / transform.localScale.y;
                    }

					break;
				}
			case Style.KeepRatioMaxHeight:
				{
					// The height fills the screen and the width keeps the aspect, for example
					// 200x100 with screenH 640 becomes 1280x640.
					temp.x = temp.x / temp.y * screenH;
					temp.y = screenH;

                    if (SetCollider && GetComponent<BoxCollider>() != null)
                    {
                        temp.x = temp.x / transform.localScale.x;
                        temp.y = temp.y / transform.localScale.y;
                    }

					break;
				}
			case Style.KeepRatioMaxWidth:
				{
	
					temp.y = temp.y / temp.x * screenW;
					temp.x = screenW;

                    if (SetCollider && GetComponent<BoxCollider>() != null)
                    {
                        temp.x = temp.x / transform.localScale.x;
                        temp.y = temp.y / transform.localScale.y;
                    }

					break;
				}
			case Style.FillKeepingRatio:
				{
					// A source wider than MaxSize matches MaxSize's height and overflows in width,
					// so MaxSize is fully covered. For example, 400x100 against 300x300 has ratio
					// 4 > 1 and becomes 1200x300.
					if (temp.x / temp.y > MaxSize.x / MaxSize.y)
					{
						temp.x = temp.x / temp.y * MaxSize.y;
						temp.y = MaxSize.y;
					}
					else
					{
						temp.y = temp.y / temp.x * MaxSize.x;
						temp.x = MaxSize.x;
					}
					break;
				}
			case Style.FitInternalKeepingRatio:
				{
					// A source narrower than MaxSize matches its height, and otherwise its width,
					// so the result fits inside MaxSize. For example, 100x200 against 300x300 has
					// ratio 0.5 < 1 and becomes 150x300.
					if (temp.x / temp.y < MaxSize.x / MaxSize.y)
					{
					    temp.x = temp.x / temp.y * MaxSize.y;
                        temp.y = MaxSize.y;

                        if (SetCollider && GetComponent<BoxCollider>() != null)
                        {
                            temp.x = temp.x / transform.localScale.x;
                            temp.y = temp.y / transform.localScale.y;
                        }
					}
					else
					{
                        temp.y = temp.y / temp.x * MaxSize.x;
						temp.x = MaxSize.x;

                        if (SetCollider && GetComponent<BoxCollider>() != null)
                        {
                            temp.x = temp.x / transform.localScale.x;
                            temp.y = temp.y / transform.localScale.y;
                        }
					}
					break;
				}
			}

			
			
			// The ratio is applied before the fixed margin is subtracted, for example width 1000
			// with ratio 0.5 and FixSize 20 gives 480.
			temp.x = temp.x * FixSizeRatio.x;
			temp.y = temp.y * FixSizeRatio.y;
			
			temp.x -= FixSize.x;
			temp.y -= FixSize.y;
			if (SetUIPanel && GetComponent<UIPanel>() != null)
			{
				Vector4 panelrange = GetComponent<UIPanel>().clipRange;
				panelrange.z = temp.x;
				panelrange.w = temp.y;
				GetComponent<UIPanel>().clipRange = panelrange;
			}
			else if (SetCollider && GetComponent<BoxCollider>() != null)
			{
				Vector3 center = Vector3.zero;
				// The center moves by half the size so the collider grows away from the anchored
				// edge. For example, Left with width 400 gives center.x 200, spanning 0 to 400,
				// and Center leaves the offset at zero.
				if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft)
				{
					center.x = temp.x / 2f;
				}
				else if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
				{
					center.x = -temp.x / 2f;
				}
				if (side == Side.Top || side == Side.TopLeft || side == Side.TopRight)
				{
					center.y = -temp.y / 2f;
				}
				else if (side == Side.Bottom || side == Side.BottomLeft || side == Side.BottomRight)
				{
					center.y = temp.y / 2f;
				}

				GetComponent<BoxCollider>().size = temp;
				GetComponent<BoxCollider>().center = center;
			}
			else if (SetSysLabel && GetComponent<UISysFontLabel>() != null)
			{
				// Pixel limits are floored to whole numbers, so 480.9 becomes 480.
				GetComponent<UISysFontLabel>().MaxWidthPixels = Mathf.FloorToInt(temp.x);
				GetComponent<UISysFontLabel>().MaxHeightPixels = Mathf.FloorToInt(temp.y);
			}
			else if (SetUILabel && GetComponent<UILabel>() != null)
			{
				GetComponent<UILabel>().lineWidth = Mathf.FloorToInt(temp.x);
				GetComponent<UILabel>().maxLineCount = Mathf.FloorToInt(temp.y / transform.localScale.y);
			}
			else
			{
				transform.localScale = temp;
			}

            if (Application.isPlaying)
            {
                if (++runOnceCount == 2)
                {
                    enabled = false;
                }
            }
        }
    }
}
