/*
 * Forwards a release on a header button to TabelInfoScript.TableInfoButtonClicked with this
 * button's index, using a scene object chosen by platform.
 */
using UnityEngine;

public class TableInfoButtonsScript : MonoBehaviour
{
	public delegate void Clicked(int index);
	public Clicked clicked;
	public int index;
	// Use this for initialization
	void Start()
	{
		if(Base.IOS_IPHONE){
		clicked = GameObject.Find("HallManage").GetComponent<TabelInfoScript>().TableInfoButtonClicked;
		}else if(Base.IOS_IPAD || Base.PC){
		clicked = GameObject.Find("TableInfoListGameObject").GetComponent<TabelInfoScript>().TableInfoButtonClicked;
		}
	}
	
	void OnPress(bool pressed)
	{
		// Only the release triggers the click.
		if (pressed) {
			return;
		}
		clicked(index);
	}
	
}
