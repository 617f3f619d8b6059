/*
 * Rebuilds the owned work-card list whenever its tab's checkbox is checked. Old rows are destroyed
 * first. Then one row per entry in FPanelData.MyWorkCardList is instantiated under the grid and
 * given its item. Replies tagged 1 are only logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPMyToolsRe : MonoBehaviour, BGIRequestResult 
{
    private const int ReqCardFrTag = 1;

    public GameObject FPanelToolsItemPrefab;

    public UIGrid FPanelListViewGrid;

    /// <summary>
    /// Tracks the rows created by refreshList so the next refresh can destroy them.
    /// </summary>
    private System.Collections.ArrayList prefabsList = new System.Collections.ArrayList ();

    void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
    {
        Debug.LogWarning (responeStr);
        if (requestTag == ReqCardFrTag)
        {
        }
    }
    
    void BGIRequestResult.requestFail (int requestTag)
    {
        if (requestTag == ReqCardFrTag)
        {
            Debug.Log ("FPMyBankBtDriver get content  fail!");
        }
    }
    
    void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
    {
    }

    private void OnActivate ()
    {
        // Refreshes only while this object's UICheckbox is checked.
        if (!(GetComponent<UICheckbox> ().isChecked))
        {
            return;
        }
            refreshList ();
    }

    public void refreshList ()
    {
        Debug.Log ("FPanelRefresh.OnActivate");
        IEnumerator itor = prefabsList.GetEnumerator ();
        while (itor.MoveNext ())
        {
            // Unity's Destroy takes effect after the current update loop, so old rows still exist
            // until then.
            Destroy ((GameObject)itor.Current);
        }
        prefabsList.Clear ();

        // A null list leaves the grid empty, since the old rows were already removed.
        if (FPanelData.MyWorkCardList == null)
        {
            return;
        }
            int len = FPanelData.MyWorkCardList.Count;
            Debug.Log ("len=" + len + " ");
            for (int j = 0; j < len; j++)
            {
            GameObject prefabItemObj = UnityEngine.Object.Instantiate (FPanelToolsItemPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
            // The row's own UIPanel component is removed right after instantiation.
            Destroy (prefabItemObj.GetComponent<UIPanel> ());
            prefabItemObj.transform.parent = FPanelListViewGrid.transform;
            prefabItemObj.transform.localScale = new Vector3(1, 1, 1);
            // Each row starts at z -1 under the grid; the grid reposition below sets the layout.
            prefabItemObj.transform.localPosition = new Vector3 (0f, 0f, -1f);
            prefabsList.Add (prefabItemObj);
            FPWorkCardItem item = (FPWorkCardItem)FPanelData.MyWorkCardList [j];
            FPMyToolItemDr driver = prefabItemObj.GetComponent<FPMyToolItemDr> ();
            // buyType must be set before workCardItem, because the setter's icon lookup reads it.
            driver.buyType = FPMyToolItemDr.BuyType.workCard;
            driver.workCardItem = item;
            }
        FPanelListViewGrid.GetComponent<UIGrid> ().repositionNow = true;
    }

    void OnDestroy ()
    {
    }
}
