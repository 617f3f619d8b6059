/*
 * Collects winner records and builds one row per record under the first child, which carries a
 * UIGrid. AddPlayerInfo and ClearPlayerInfo manage the record buffer. CreateList instantiates
 * listItem for each record, fills its name, num and time labels, removes the row's own UIPanel and
 * finally repositions the grid.
 */
using UnityEngine;

public class StarList : MonoBehaviour
{
    public GameObject listItem;

    BetterList<WinnerInfo> Winner = new BetterList<WinnerInfo>();

    public void AddPlayerInfo(WinnerInfo info)
    {
        Winner.Add(info);
    }

    public void ClearPlayerInfo()
    {
        Winner.Clear();

    }

    /// <summary>
    /// 生成列表组件
    /// </summary>
    public void CreateList()
    {
        for (int index = 0; index < Winner.size; index++)
        {
            WinnerInfo info = Winner[index];
            GameObject child = Instantiate(listItem) as GameObject;
            if (child != null)
            {
                // Rows are placed at zero, and the grid's Reposition call after the loop lays them
                // out.
                child.transform.parent = transform.GetChild(0);
                child.transform.localPosition = Vector3.zero;
                child.transform.localScale = Vector3.one;
                child.transform.FindChild("name").GetComponent<UISysFontLabel>().Text = info.nickname;
                child.transform.FindChild("num").GetComponent<UILabel>().Text = NumberUtil.formatLongNumber(info.changes, 9);
                child.transform.FindChild("time").GetComponent<UILabel>().Text = FPDateUtils.getMyDate("yyyy-MM-dd hh:mm:ss", info.time);
                Destroy(child.GetComponent<UIPanel>());
            }
        }
        transform.GetChild(0).GetComponent<UIGrid>().Reposition();
    }
}
