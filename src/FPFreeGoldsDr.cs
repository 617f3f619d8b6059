/*
 * Renders the seven-day login reward panel and reports claims back to the FPFreeBtDr that opened
 * it. Awake collects the FPDayDr components of Status children day1 to day7 into Days at indexes 0
 * to 6. Setting reward draws the panel from the day and islogin set before it, and clicking the
 * panel destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
public class FPFreeGoldsDr : MonoBehaviour, BGIRequestResult
{
    public UISysFontLabel DayTitle;
    public UISysFontLabel GoldsTitle;
	public GameObject Status;
	public const int ReqCardFrTag = 1;
	private string _day;
	
	private ArrayList Days = new ArrayList();
	private ArrayList _reward;

	private string _islogin;

	/// <summary>
	/// On ret "0" this marks today as received, advances the button's day, adds reward[day] to the
	/// player's golds and removes the Button child.
	/// </summary>
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		if (requestTag == 1)
		{
			Hashtable json_dataHash = (Hashtable)MiniJSON.jsonDecode(responeStr);
			string errorCode = json_dataHash["ret"].ToString();
			if(errorCode=="0")
			{
				_islogin = "1";
				this.freeBt.islogin = "1";
				this.freeBt.NowDay = (int.Parse(_day) + 1).ToString();
				GardeVio.PelteNo.HallInfo.instance.player.golds = GardeVio.PelteNo.HallInfo.instance.player.golds + long.Parse(_reward[System.Convert.ToInt32(_day)].ToString());
				Destroy(this.transform.FindChild("Button").gameObject);
			}else{

			}
		}

	}

	void BGIRequestResult.requestFail(int requestTag)
	{
		if (requestTag == 1)
		{
			Debug.Log("FPMyBankBtDriver get content  fail!");
		}

	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{

	}
	private FPFreeBtDr _freeBt;
	public FPFreeBtDr freeBt
	{
		set
		{
			_freeBt = value;
		}
		get
		{
			return _freeBt;
		}

	}
    void Awake()
    {
		
		for (int i = 1; i < 8; i++)
		{
			FPDayDr dr = Status.transform.FindChild("day" + i).gameObject.GetComponent<FPDayDr>();
			Days.Add(dr);
		}
    }
	public string islogin
	{

		set
		{

			_islogin = value;
			if (_islogin == "1")
			{

			}

		}
	}

	public string day
	{

		set
		{
			_day = value;
		}
		get
		{

			return _day;
		}
	}

	public ArrayList reward
	{
		get
		{
			return _reward;
		}
		// num is the zero-based current day and must be 0 to 6 to index Days; GoldsTitle always
		// shows reward[0]. With islogin "0" and day "2", days 0 and 1 are marked had, day 2 is
		// marked now, DayTitle shows 3, and the claim is requested at once. With "1", DayTitle
		// shows 2 and no day is marked now. Any other islogin only stores the list.
		set
		{
			_reward = value;
			int num = System.Convert.ToInt32(_day);
			if (_islogin == "0")
			{
				GoldsTitle.Text = _reward[0].ToString();
				DayTitle.Text = (num+1).ToString();
				for (int i = 0; i < 7; i++)
				{
					FPDayDr fpday = (FPDayDr)Days[i];
					fpday.dayNum = i;
					if (i < num)
					{
						fpday.dayType = FPDayDr.DayType.had;
					}
					else
					{
						fpday.dayType = FPDayDr.DayType.none;
					}
				}

				Debug.Log("num=" + num + "days.len=" + Days.Count);
				FPDayDr n = (FPDayDr)Days[num];
				n.dayNum = num;
				n.dayType = FPDayDr.DayType.now;
				getGoldsOnClick();
			}
			else if (_islogin == "1")
			{
				GoldsTitle.Text = _reward[0].ToString();
				DayTitle.Text = num.ToString();
				for (int i = 0; i < 7; i++)
				{
					FPDayDr fpday = (FPDayDr)Days[i];
					fpday.dayNum = i;
					if (i < num)
					{
						fpday.dayType = FPDayDr.DayType.had;
					}
					else
					{
						fpday.dayType = FPDayDr.DayType.none;
					}

				}
				
			}


		}
	}
	
    /// <summary>
    /// MakePixelPerfect resizes the sprite to its native size in the new atlas.
    /// </summary>
    public static void changeSprite(UISprite spr, UIAtlas atlas, string spriteName)
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
        spr.MakePixelPerfect();
    }
	public void getGoldsOnClick(){
		if(freeBt!=null)
		{
			freeBt.GetComponent<FPFreeBtDr>().getGoldsOnClick();
		}
		
	}
    void OnClick()
    {
        Destroy(this.gameObject);
    }
}
