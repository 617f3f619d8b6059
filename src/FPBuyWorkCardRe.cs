/*
 * Fills a UIGrid with one row per entry in FPanelData.WorkAndPreItems when the component activates
 * while its UICheckbox is checked. Each row is copied from a prefab, placed under the grid, and
 * set up through its FPBuyItemDr as a work-card purchase. The request callbacks only log.
 */
using System.Collections;
using UnityEngine;

public class FPBuyWorkCardRe : MonoBehaviour,BGIRequestResult
{
    /// <summary>
    /// Tag that the request callbacks compare against to recognise the card request.
    /// </summary>
    private const int ReqCardFrTag=1;

    public GameObject FPanelBuyItemPrefab; 

	public UIGrid FPanelListViewGrid;
    /// <summary>
    /// Rows made by refreshList. Once it holds any row, later calls to refreshList return without
    /// rebuilding.
    /// </summary>
    private ArrayList prefabsList= new ArrayList(); 



    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		Debug.LogWarning(responeStr);
		if (requestTag == ReqCardFrTag){
		}
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if (requestTag == ReqCardFrTag) {
			Debug.Log ("FPMyBankBtDriver get content  fail!");
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{	
	}

    void OnActivate() {
        // Activation while unchecked builds nothing.
        if (!GetComponent<UICheckbox>().isChecked) return;
        refreshList();
    }

    public void refreshList() {
        Debug.Log("FPanelRefresh.OnActivate");
        if (prefabsList.Count > 0) return;
        foreach (GameObject go in prefabsList) {
            Destroy(go);
        }
        prefabsList.Clear();

        // A null item list leaves the grid empty.
        if (FPanelData.WorkAndPreItems == null) return;

        int count = FPanelData.WorkAndPreItems.Count;
        for (int i = 0; i < count; i++) {
            GameObject listPrefab = Instantiate(FPanelBuyItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Destroy(listPrefab.GetComponent<UIPanel>());
            listPrefab.transform.parent = FPanelListViewGrid.transform;
            listPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
            listPrefab.transform.localPosition = new Vector3(0f, 0f, -1f);
            prefabsList.Add(listPrefab);

            // The cast throws InvalidCastException if an entry is not an FPWorkCardItem.
            FPWorkCardItem itemWorkCard = (FPWorkCardItem)FPanelData.WorkAndPreItems[i];

            FPBuyItemDr dr = listPrefab.GetComponent<FPBuyItemDr>();
            dr.buyType = FPBuyItemDr.BuyType.workCard;
            dr.workCardItem = itemWorkCard;
      
        }
        // Asks the grid to lay out its children once all rows are added.
        FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;

    }




    void OnDestroy()
    {
    }

}
