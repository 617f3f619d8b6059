/*
 * Shows the player's profile numbers in child labels that it finds by name. Awake binds the
 * nickname of HallInfo's player one way to setNickname, so the name label follows later changes.
 * The player setter, which FPBaseInfoDriver calls once its reply arrives, fills the rest of the
 * labels. ID, level, exp, stones and current golds come from HallInfo's global player, while
 * rounds, wins, max golds and boss counts come from the assigned FPPlayerInfo.
 */
using UnityEngine;
using System;
using obtarix.framework.data.binding;
using GardeVio.PelteNo;

public class FPBaseValueDriver : MonoBehaviour{

	private FPPlayerInfo _player;
	
	private void Awake(){
		Binding.bind(HallInfo.instance.player, this, DataUtil.Hash(
				"nickname", "setNickname"
		), BindingMode.ONE_WAY);
	}
	
	public FPPlayerInfo player{
		get{
			return _player;
		}
		set{
			_player = value;
			// The name is written at once because the binding only reacts to later changes.
			setNickname = HallInfo.instance.player.nickname.ToString();
			transform.FindChild("ID").GetComponent<UILabel>().Text = HallInfo.instance.player.uid.ToString();
			transform.FindChild("Level").GetComponent<UILabel>().Text = HallInfo.instance.player.level.ToString();
			transform.FindChild("Exp").GetComponent<UILabel>().Text = HallInfo.instance.player.exps.ToString();
			transform.FindChild("HasStones").GetComponent<UILabel>().Text = HallInfo.instance.player.stones.ToString();
			transform.FindChild("HasGoldsNow").GetComponent<UILabel>().Text = HallInfo.instance.player.golds.ToString();
			//判断最大值是否小于当前
			if(long.Parse(_player.maxgolds) >= HallInfo.instance.player.golds)
			{
				transform.FindChild("HasGoldsMax").GetComponent<UILabel>().Text = _player.maxgolds.ToString();
			}
			else
			{
				transform.FindChild("HasGoldsMax").GetComponent<UILabel>().Text = HallInfo.instance.player.golds.ToString();
			}
			
			// rounds and wins must be numeric strings. Losses are rounds minus wins, so 10 rounds
			// and 4 wins show 6.
			int lost = Convert.ToInt32(_player.rounds) - Convert.ToInt32(_player.wins) ;
			string lv = dealLv(lost);
			transform.FindChild("Shu").GetComponent<UILabel>().Text = lost + string.Empty;
			transform.FindChild("Ying").GetComponent<UILabel>().Text = _player.wins;
			transform.FindChild("ShengLv").GetComponent<UILabel>().Text = lv;
			transform.FindChild("ShangZhuang").GetComponent<UILabel>().Text = _player.upbosses;
			transform.FindChild("Zuidalz").GetComponent<UILabel>().Text = _player.maxbossings;
		}	
	}
	public string setNickname{
		set{
			transform.FindChild("UserName").GetComponent<UISysFontLabel>().Text = value;
		}
	}
	
	/// <summary>
	/// Returns the win rate as a whole-number percent. For example, 4 wins in 10 rounds gives 40,
	/// formatted with "0" as "40%". Zero rounds returns "0%" directly, so the double division never
	/// yields NaN or Infinity.
	/// </summary>
	private string dealLv(int lost){
		if(Convert.ToDouble(_player.rounds) == 0)
		{
			return  "0%";
		}
		else
		{
			return (Convert.ToDouble(_player.wins)*100 / Convert.ToDouble(_player.rounds)).ToString("0") + "%";
		}
	}
}
