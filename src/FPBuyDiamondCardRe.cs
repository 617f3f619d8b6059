/*
 * Rebuilds a grid of purchase rows from FPanelData.DiamondCardList each time its checkbox tab is
 * activated while checked. Each row's FPBuyItemDr receives one diamond card item, and the grid is
 * then told to lay out again.
 */
using UnityEngine;

public class FPBuyDiamondCardRe : MonoBehaviour {
	
	private const int ReqCardFrTag = 1;
	public GameObject FPanelBuyItemPrefab;
	public UIGrid FPanelListViewGrid;

	private void OnActivate(){
		if(GetComponent<UICheckbox> ().isChecked == false){
			return;
		}
		refreshList ();
	}
	
	public void refreshList(){
		Debug.Log("FPanelRefresh.OnActivate");
		if(FPanelData.DiamondCardList == null){
			return ;
		}
		FPBuyItemDr[] items = FPanelListViewGrid.GetComponentsInChildren<FPBuyItemDr>();
		foreach(FPBuyItemDr item in items){
			// DestroyImmediate removes the old rows at once, so they are gone before the new
			// children are added to the grid.
			DestroyImmediate(item.gameObject);
		}
		
		int len = FPanelData.DiamondCardList.Count;
		for(int i = 0; i < len ; i ++){
			GameObject di = NGUITools.AddChild(FPanelListViewGrid.gameObject,FPanelBuyItemPrefab);
			Destroy (di.GetComponent<UIPanel> ());
			// The DiamondCardItem setter sets the row's buyType itself, so no buyType needs to be
			// set first here.
			di.GetComponent<FPBuyItemDr>().DiamondCardItem =(FPanelData.DiamondCardList[i] as FPDiamondCardItem);
		}
		FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;
	}

}
