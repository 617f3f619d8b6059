using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GardeVio.PelteNo;
using obtarix.framework.data.binding;

/// <summary>
/// One row of the hall's room list (TabelInfoScript makes one per room, row i for roomlist[i]).
/// The static part is the chosen table: activeItem(i) first selects table i (its row lit, the
/// carousel turned to it); asked again for the selected table it enters it, as the quick start
/// does: the game socket's CONN for that room, then the game scene.
/// </summary>
public class TableInfoItem : MonoBehaviour
{
	/// <summary>The selected table's index in roomlist, -1 for none.</summary>
	public static int currentIndex = -1;
	/// <summary>The rows of the list, in the order they were made.</summary>
	public static List<TableInfoItem> items = new List<TableInfoItem>();

	public UILabel idLabel;
	public UILabel nameLabel;
	public UILabel betLeastLabel;
	public UILabel baseChipLabel;
	public UILabel minBossLabel;
	public UILabel onlineLabel;
	public UILabel stateLabel;
	/// <summary>Shown over a room the player can't afford.</summary>
	public UISprite ilock;
	/// <summary>Shown while this row's table is the selected one.</summary>
	public GameObject highlight;
	public int index;

	RoomInfo room;

	public static void activeItem(int index)
	{
		// A friend outside any room gives -1.
		if (index < 0 || index >= HallInfo.instance.roomlist.Count)
		{
			return;
		}
		if (index != currentIndex)
		{
			currentIndex = index;
			foreach (TableInfoItem item in items)
			{
				item.highlight.SetActive(item.index == index);
			}
			GameObject cover = GameObject.Find("CoverFlow");
			if (cover != null)
			{
				cover.GetComponent<newcoverflow>().moveSlider(index);
			}
			return;
		}
		enterRoom(index);
	}

	/// <summary>
	/// The room's chip range (TabelInfoScript.canEnter) decides; a player outside it gets a
	/// message instead.
	/// </summary>
	static void enterRoom(int index)
	{
		RoomInfo info = HallInfo.instance.roomlist[index];
		if (!TabelInfoScript.canEnter(index))
		{
			string msg = HallInfo.instance.player.chip < info.minBringChip ?
				LangPack.getLang("chip_not_enough_room") : LangPack.getLang("chip_over");
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, msg, true);
			return;
		}
		RoomData.selectRoom(index);
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendPkey(info.roomid, info.rid, info.tableid);
		Global.goToGame();
	}

	/// <summary>Shows the room in this row and follows its changes (players online).</summary>
	public void setRoomInfo(RoomInfo info)
	{
		if (room != null)
		{
			Binding.unbind(room, this);
		}
		room = info;
		idLabel.text = info.rid.ToString();
		nameLabel.text = info.tableName;
		betLeastLabel.text = NumberUtil.formatAddDou(info.betLeast.ToString());
		baseChipLabel.text = info.baseChip;
		minBossLabel.text = NumberUtil.formatAddDou(info.minbosscoin.ToString());
		Binding.bind(info, this, DataUtil.Hash("onlineNum", "setOnline"), BindingMode.ONE_WAY);
	}

	/// <summary>Binding target: the players online, and the room's state from them.</summary>
	public int setOnline
	{
		set
		{
			onlineLabel.text = value + "/" + room.onlineMaxNum;
			string state = "idle";
			if (room.onlineMaxNum > 0 && value >= room.onlineMaxNum)
			{
				state = "full";
			}
			else if (value > 0)
			{
				state = "busy";
			}
			stateLabel.text = LangPack.getLang(state);
		}
	}

	void Awake()
	{
		items.Add(this);
	}

	void OnDestroy()
	{
		items.Remove(this);
		if (room != null)
		{
			Binding.unbind(room, this);
		}
	}

	void OnClick()
	{
		activeItem(index);
	}
}
