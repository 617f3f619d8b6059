/*
 * Fills a grid with one chip purchase row per entry in FPanelData.ChipsAndStoneItems. It runs when
 * its checkbox tab is switched on, and when FPBuyManager calls refreshList after parsing the shop
 * list. Created rows are kept in prefabsList. The request callbacks only log.
 */
using UnityEngine;
using System.Collections;

public class FPBuyGodsRefresh : MonoBehaviour,BGIRequestResult{
	
	private const int ReqCardFrTag = 1;
	public GameObject FPanelBuyItemPrefab;
	public UIGrid FPanelListViewGrid;
	private ArrayList prefabsList = new ArrayList();
	
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		Debug.LogWarning(responeStr);
		if(requestTag == ReqCardFrTag){
			
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
		if(requestTag == ReqCardFrTag){
			Debug.Log ("FPMyBankBtDriver get content  fail!");
		}
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		
	}

	private void OnActivate(){
		if(GetComponent<UICheckbox> ().isChecked == false){
			return;
		}
		refreshList ();
	}
	
	public void refreshList(){
		Debug.Log("FPanelRefresh.OnActivate");
		// Once prefabsList holds any rows the method returns here, so rows are built only on the
		// first call that finds a non-empty list, and later activations keep those rows.
		if(prefabsList.Count > 0) return;
		foreach(GameObject obj in prefabsList){
			Destroy(obj);
		}
		prefabsList.Clear();
		if(FPanelData.ChipsAndStoneItems == null){
			return ;
		}
		
		int len = FPanelData.ChipsAndStoneItems.Count;
		Debug.Log("len=" + len + " ");
		for(int i = 0; i < len ; i ++){
			GameObject di = (GameObject)Instantiate(FPanelBuyItemPrefab,new Vector3(0,0,0),Quaternion.identity);
			Destroy(di.GetComponent<UIPanel>());
			// Instantiate places the row in world space, so after reparenting its local scale is
			// reset to 1 and its local position to (0,0,-1).
			di.transform.parent = FPanelListViewGrid.transform;
			di.transform.localScale = new Vector3(1,1,1);
			di.transform.localPosition = new Vector3(0,0,-1);
			prefabsList.Add(di);
			FPPayItem fpPayItem = (FPPayItem)FPanelData.ChipsAndStoneItems[i];
			FPBuyItemDr buyItemDr = di.GetComponent<FPBuyItemDr>();
			// buyType must be set before fpPayItem, because that setter picks its price fields and
			// icon by buyType.
			buyItemDr.buyType = FPBuyItemDr.BuyType.chip;
			buyItemDr.fpPayItem = fpPayItem;
		}
		FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	void OnDestroy(){
	}
}
