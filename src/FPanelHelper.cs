using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the function panels (the prefabs under Profabs/FunctionPanel[-IOS]/). Each
/// panel carries one: while it lives the hall's tables are hidden and the panel stands on the
/// stack of open panels. A panel put off to the right (x = scrW(), the iPhone openers) is brought
/// into view by sliding its parent left; goBackCurrent closes the top panel and slides back.
/// An alert made from a panel prefab sets isAlert and drops its helper, leaving the tables to
/// FPAlertDialog.
/// </summary>
public class FPanelHelper : MonoBehaviour
{
	const float SLIDE_TIME = 0.3f;

	static readonly List<FPanelHelper> panels = new List<FPanelHelper>();
	static Transform anchor;

	bool alert;

	/// <summary>The scene's "Anchor": panels and boards go under it, alerts under its parent.</summary>
	public static Transform mAnchor
	{
		get
		{
			if (anchor == null)
			{
				GameObject go = GameObject.Find("Anchor");
				anchor = go != null ? go.transform : null;
			}
			return anchor;
		}
	}

	/// <summary>An alert's helper is no panel to go back from: it leaves the stack at once.</summary>
	public bool isAlert
	{
		set
		{
			alert = value;
			if (alert)
			{
				panels.Remove(this);
			}
		}
	}

	/// <summary>The screen's height in UI units (the UIRoot's manual height).</summary>
	public static float scrH()
	{
		return UIRootHelper.CountManualHeight();
	}

	/// <summary>The screen's width in UI units.</summary>
	public static float scrW()
	{
		return scrH() * Screen.width / Screen.height;
	}

	/// <summary>
	/// Loads the panel prefab under the root panel, one screen to the right; its helper slides it
	/// in.
	/// </summary>
	public static GameObject createNewPanel(string prefabName)
	{
		GameObject panel = Instantiate(Resources.Load(prefabName)) as GameObject;
		panel.transform.parent = LoginSceneManager.rootPanel.transform;
		panel.transform.localPosition = new Vector3(scrW(), 0, -200);
		panel.transform.localScale = new Vector3(1, 1, 1);
		return panel;
	}

	/// <summary>Closes the panel on top and brings back the view of the one under it.</summary>
	public static void goBackCurrent()
	{
		if (panels.Count == 0)
		{
			return;
		}
		FPanelHelper top = panels[panels.Count - 1];
		panels.Remove(top);
		top.slideParentTo(panels.Count > 0 && panels[panels.Count - 1].transform.parent == top.transform.parent ?
			panels[panels.Count - 1].transform.localPosition.x : 0);
		Destroy(top.gameObject);
	}

	void Awake()
	{
		panels.Add(this);
		TableShowController.hideTables();
	}

	void Start()
	{
		if (transform.localPosition.x != 0)
		{
			slideParentTo(transform.localPosition.x);
		}
	}

	void OnDestroy()
	{
		panels.Remove(this);
		if (!alert)
		{
			TableShowController.showTables();
		}
	}

	/// <summary>Moves the parent so that the point x of it is at the centre.</summary>
	void slideParentTo(float x)
	{
		Transform parent = transform.parent;
		if (parent == null)
		{
			return;
		}
		Vector3 to = parent.localPosition;
		to.x = -x;
		TweenPosition.Begin(parent.gameObject, SLIDE_TIME, to);
	}
}
