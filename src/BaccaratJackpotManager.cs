using System.Collections;
using UnityEngine;

/// <summary>
/// The Baccarat table's jackpot panel: the jackpot the room plays for (its lottery id, from the
/// room info) and the list of its last winners, one BaccaratJackpotCellIphone per winner.
/// </summary>
public class BaccaratJackpotManager : MonoBehaviour, BGIRequestResult
{
	public static BaccaratJackpotManager onlyone = null;

	/// <summary>The list's UIGrid.</summary>
	public GameObject jackpotGrid;
	public GameObject jackpotCellPrefab;

	private string jackpotId = string.Empty;

	void Awake()
	{
		onlyone = this;
	}

	void OnDestroy()
	{
		if (onlyone == this) {
			onlyone = null;
		}
	}

	/// <summary>A new jackpot id fetches that jackpot's winners; the same id again changes nothing.</summary>
	public void SetJackpotId(string id)
	{
		if (id.Equals(jackpotId)) {
			return;
		}
		jackpotId = id;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/main/luckylist.php?ac=lotterylist&lotteryid=" + id + "&sk=" + UserData.sessionKey, 1, 20f, false, false);
	}

	/// <summary>The winners: [{"nickname","changes" (golds won),"ltime"}], newest first.</summary>
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		ArrayList list = MiniJSON.jsonDecode(responeStr) as ArrayList;
		if (list == null) {
			return;
		}
		ArrayList old = new ArrayList();
		foreach (Transform cell in jackpotGrid.transform) {
			old.Add(cell.gameObject);
		}
		foreach (GameObject cell in old) {
			NGUITools.DestroyImmediate(cell);
		}
		foreach (Hashtable winner in list) {
			GameObject cell = NGUITools.AddChild(jackpotGrid, jackpotCellPrefab);
			cell.GetComponent<BaccaratJackpotCellIphone>().SetValues(winner["nickname"].ToString(), winner["changes"].ToString(), winner["ltime"].ToString());
		}
		jackpotGrid.GetComponent<UIGrid>().Reposition();
	}

	void BGIRequestResult.requestFail(int requestTag)
	{
	}

	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
	}
}
