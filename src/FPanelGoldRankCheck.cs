/// <summary>
/// Shows either the total world gold ranking or yesterday's gold-increase ranking in a grid. Each
/// handler rebuilds the grid from FPanelData only while its checkbox is checked. OnPlayerBankClick
/// checks the yesterday box. Every row is made from goldRankPrefab and loses its UIPanel, and the
/// grid is repositioned after the rows are added.
/// </summary>
public class FPanelGoldRankCheck : UnityEngine.MonoBehaviour {

	public UICheckbox goldsYesterdayBtn;
	public UICheckbox goldsTotalBtn;
	public UnityEngine.GameObject goldRankGrid;
	public UnityEngine.GameObject goldRankPrefab;

	public void OnPlayerBankClick()
	{
		goldsYesterdayBtn.isChecked = true;
	}

	public void OnGoldsTotal()
	{
		if(goldsTotalBtn.isChecked){
			DestroyChildren();
			for(int i = 0 ; i < FPanelData.worldGoldRankList.Count ;i ++){
				UnityEngine.GameObject obj = NGUITools.AddChild(goldRankGrid,goldRankPrefab);
				obj.GetComponent<FPanelFriendGoldRankItem>().ShowItem(FPanelData.worldGoldRankList[i]);
				Destroy(obj.GetComponent<UIPanel>());
			}
			goldRankGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	public void OnGoldYesterDay()
	{
		if(goldsYesterdayBtn.isChecked){
			DestroyChildren();
			for(int i = 0 ; i < FPanelData.worldIncreasedGoldRankForYesterday.Count ;i ++){
				UnityEngine.GameObject obj = NGUITools.AddChild(goldRankGrid,goldRankPrefab);
				obj.GetComponent<FPanelFriendGoldRankItem>().ShowItem(FPanelData.worldIncreasedGoldRankForYesterday[i]);
				Destroy(obj.GetComponent<UIPanel>());
			}
			goldRankGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	private void DestroyChildren()
	{
        // Only children that carry FPanelFriendGoldRankItem are removed. DestroyImmediate makes
        // sure they are gone before the new rows are added and the grid repositions.
        FPanelFriendGoldRankItem[] items = goldRankGrid.GetComponentsInChildren<FPanelFriendGoldRankItem>();
        foreach (FPanelFriendGoldRankItem item in items)
        {
            UnityEngine.Object.DestroyImmediate(item.gameObject);
        }
	}
}
