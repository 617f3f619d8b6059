/*
 * Fills one jackpot row's labels, with separate iPhone and iPad formats.
 */
using UnityEngine;

public class BaccaratJackpotCellIphone : MonoBehaviour
{
    public UILabel nicknameLabel;
    public UILabel jackpotNumLabel;
    public UILabel jackpotTimeLabel;

    public void SetValues(string name, string num, string time)
    {
        if (Base.IOS_IPHONE)
        {
            nicknameLabel.Text = name;
            jackpotNumLabel.Text = num;
            // Keeps the text after the first '-' up to the last ':', so "x-y z:1:2" becomes "y
            // z:1".
            jackpotTimeLabel.Text = time.Substring(time.IndexOf('-') + 1, time.LastIndexOf(':') - (time.IndexOf('-') + 1));
        }
        else if (Base.IOS_IPAD)
        {
            nicknameLabel.Text = (name.Length <= 10) ? name : name.Substring(0, 10);
            jackpotNumLabel.Text = NumberUtil.formatLongNumber(num, 5);
            // Starts at the first space itself, so "a b:1:2" gives " b:1" with a leading space.
            jackpotTimeLabel.Text = time.Substring(time.IndexOf(' '), time.LastIndexOf(':') - time.IndexOf(' '));
        }

    }
}
