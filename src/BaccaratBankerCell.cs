/*
 * Displays one banker-list entry: Awake caches the name, coin and level labels from child objects,
 * handleShowData builds a Player and fills the labels with the URL-unescaped nickname and
 * formatted gold, and updateLevel later refreshes only the level, which needs handleShowData to
 * have run first.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class BaccaratBankerCell : MonoBehaviour {

	private UILabel nameLabel;
	
	private UILabel creditLabel;
	
	private UILabel levelLabel;
	
	private Player player;
			
	// Use this for initialization
	void Awake () {
		nameLabel = BGTools.FindChild(gameObject , "nameLabel").GetComponent<UILabel>();
		creditLabel = BGTools.FindChild(gameObject , "coinLabel").GetComponent<UILabel>();
		levelLabel = BGTools.FindChild(gameObject , "levelLabel").GetComponent<UILabel>();
	}
	public void updateLevel(int level) {
		levelLabel.text = string.Empty + level;
		player.level = level;
	}
	
	public void handleShowData(string nickname , string goldStr , string username ,int level) {
		
		player = new Player();
		player.nickname = nickname;
		player.goldStr = goldStr;
		player.username = username;
		player.level = level;	

		string enodeNickname  = WWW.UnEscapeURL(player.nickname);
		nameLabel.text = enodeNickname;
		creditLabel.text = NumberUtil.formatLongNumber(player.goldStr , 0);		
		levelLabel.text = player.level.ToString();
	}
}
