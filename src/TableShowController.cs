using System.Collections.Generic;
using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// One table of the hall's carousel (newcoverflow makes one per room): its fade and drawing order,
/// and, on the centred table, the room's entry terms. A tap on the table (TableListener) selects
/// it, and a tap on the selected table enters it (TableInfoItem.activeItem). While a panel, an
/// alert or the chat covers the hall, hideTables takes every table away.
/// </summary>
public class TableShowController : MonoBehaviour
{
	static readonly List<TableShowController> tables = new List<TableShowController>();

	/// <summary>The centred table shows this label with the room's entry terms.</summary>
	public UILabel infoLabel;

	int index;
	UIWidget[] widgets;
	int[] widgetDepths;

	public static void showTables()
	{
		foreach (TableShowController table in tables)
		{
			table.gameObject.SetActive(true);
		}
	}

	public static void hideTables()
	{
		foreach (TableShowController table in tables)
		{
			table.gameObject.SetActive(false);
		}
	}

	/// <summary>The room's index in HallInfo.instance.roomlist.</summary>
	public int tableindex
	{
		set { index = value; }
	}

	public float alpha
	{
		set
		{
			foreach (UIWidget w in widgets)
			{
				w.alpha = value;
			}
		}
	}

	/// <summary>Draws the table at this depth, its parts keeping their order among themselves.</summary>
	public int depth
	{
		set
		{
			for (int i = 0; i < widgets.Length; i++)
			{
				widgets[i].depth = value + widgetDepths[i];
			}
		}
	}

	public bool isCenter
	{
		set
		{
			infoLabel.gameObject.SetActive(value);
			if (value && index < HallInfo.instance.roomlist.Count)
			{
				RoomInfo room = HallInfo.instance.roomlist[index];
				infoLabel.text = string.Format(LangPack.getLang("enter_room_info", "{0}\n{1}"),
					NumberUtil.formatAddDou(room.minBringChip.ToString()), NumberUtil.formatAddDou(room.minbosscoin.ToString()));
			}
		}
	}

	public void FadeTo(float alpha, float duration)
	{
		foreach (UIWidget w in widgets)
		{
			TweenAlpha.Begin(w.gameObject, duration, alpha);
		}
	}

	void Awake()
	{
		tables.Add(this);
		widgets = GetComponentsInChildren<UIWidget>();
		widgetDepths = new int[widgets.Length];
		for (int i = 0; i < widgets.Length; i++)
		{
			widgetDepths[i] = widgets[i].depth;
		}
	}

	void OnDestroy()
	{
		tables.Remove(this);
	}

	void OnTableClick()
	{
		TableInfoItem.activeItem(index);
	}
}
