using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// The chat board of the iPad and PC screens (the object "ChatBGameObject"), as FloatChatManager
/// is for phones: each message becomes a GameChatTextLine in the board's list, on its channel
/// (0 private, 1 the table, 2 the hall and the system), and only the last lines are kept. In a
/// game, show and hide open and close the large list.
/// </summary>
public class HallGameChatManager : MonoBehaviour
{
	public GameObject chatTextLinePrefab;
	/// <summary>The grid of the draggable list ("ChatBPanel") the lines go into.</summary>
	public GameObject chatTextGrid;
	/// <summary>The large list that show and hide open and close.</summary>
	public GameObject chatDetail;
	public int maxLine = 30;

	ArrayList lines = new ArrayList();

	public void show()
	{
		chatDetail.SetActive(true);
	}

	public void hide()
	{
		chatDetail.SetActive(false);
	}

	/// <summary>A line of the hall channel from someone (the agents' adverts).</summary>
	public void pushText(string nickname, string msg)
	{
		if (string.IsNullOrEmpty(nickname) || string.IsNullOrEmpty(msg))
		{
			return;
		}
		addLine().setText(nickname, BanjiaoQuanjiaoTool.ToDBC(msg), 2);
	}

	public void pushText(NChatMsg body)
	{
		// In a game, table chat shows only from the players at the table.
		if (body.type == NChatMsg.TYPE_ROOM && GamePlayerData.GetInstance().getPlayer(body.fromname) == null)
		{
			return;
		}
		string content = body.msg;
		if (body.type == NChatMsg.TYPE_GAME_BROADCAST)
		{
			Hashtable data = MiniJSON.jsonDecode(body.msg) as Hashtable;
			content = string.Format(LangPack.getLang("show_lotter_to_broadcast", ""), body.fromnick,
				RoomData.FindRoomByID(data["roomid"].ToString()).tableName, data["golds"]);
		}
		else if (content.Contains("<font color"))
		{
			content = HtmlTools.ReplaceColortagStrWithHex(content);
		}
		content = BanjiaoQuanjiaoTool.ToDBC(content);

		GameChatTextLine line = addLine();
		if (body.result == 1)
		{
			line.setText(LangPack.getLang("chatOffline", "對方当前不在線，請稍後聯繫"), 0);
		}
		else if (body.result == 2)
		{
			line.setText(LangPack.getLang("chatPunish", "您已經被禁言，請稍後再試"), 0);
		}
		else if (body.type == NChatMsg.TYPE_PRIVATE)
		{
			bool mine = body.fromid == HallInfo.instance.player.uid;
			line.setText(mine ? body.tonick : body.fromnick, content, 0, mine ? 1 : 0);
		}
		else if (body.fromid == 0 || body.type >= NChatMsg.TYPE_RESULT_SYSTEM)
		{
			line.setText(content, 2);
		}
		else
		{
			line.setText(body.fromnick, content, body.type == NChatMsg.TYPE_ROOM ? 1 : 2);
		}
	}

	GameChatTextLine addLine()
	{
		GameObject line = NGUITools.AddChild(chatTextGrid, chatTextLinePrefab);
		lines.Add(line);
		if (lines.Count > maxLine)
		{
			Destroy(lines[0] as GameObject);
			lines.RemoveAt(0);
		}
		chatTextGrid.GetComponent<UIGrid>().repositionNow = true;
		return line.GetComponent<GameChatTextLine>();
	}
}
