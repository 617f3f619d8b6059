/*
 * Lists the player's mail, one spawned item per entry of FPanelData.EmailList, and switches
 * between the list and a single open message. refreshInboxList rebuilds every item when the tab's
 * checkbox becomes checked and hands each item the shared list, reader and compose objects.
 * refreshNative drops one message from both the data list and the view without rebuilding the
 * rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FPInboxDriver : MonoBehaviour {
    public GameObject EmailItemPrefab;
    public GameObject LookEmailObj;
    public GameObject InboxList;
    public GameObject WriteEmailTab;

    public UIGrid FPanelListGrid;
	private ArrayList prefabsList = new ArrayList();

	public void Awake () {
        LookEmailObj.SetActive(false);
		
	}
	
	public void OnClick () {
        InboxList.SetActive(true); 
        LookEmailObj.SetActive(false);  
	}

	/// <summary>
	/// Runs when the tab checkbox changes state. Unchecking only hides the reader and repositions
	/// the grid; checking rebuilds the list.
	/// </summary>
	public void OnActivate(){
		if(!GetComponent<UICheckbox>().isChecked){
            LookEmailObj.SetActive(false);
			FPanelListGrid.GetComponent<UIGrid>().repositionNow = true;
			return;
		}
		Debug.Log("FPanelRefresh.OnActivate");
		refreshInboxList();
	}

    public void refreshInboxList()
    {
        // Destroys the previously spawned items before new ones are created from the current
        // EmailList.
        foreach (GameObject o in prefabsList)
	    {
		    Destroy(o);
	    }
        prefabsList.Clear();
        if (InboxList.active == true)
        {
            InboxList.SetActive(true);
        }
        LookEmailObj.SetActive(false); 
        if (FPanelData.EmailList == null)
        {
            return;
        }
        int len = FPanelData.EmailList.Count;
        Debug.Log("FPanelData.EmailList.Count="+len);
        for (int i = 0; i < len; i++)
        {
            GameObject obj = Instantiate(EmailItemPrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
            FPEmailItemDriver iObj = obj.GetComponent<FPEmailItemDriver>();
            iObj.WriteEmailTab = WriteEmailTab;
            iObj.InboxList = InboxList;
            iObj.LookEmailObj = LookEmailObj;

            Destroy(obj.GetComponent<UIPanel>());
            prefabsList.Add(obj);
			FPEmail email = (FPEmail)FPanelData.EmailList[i];
			iObj.fpEmail = email;

		    obj.transform.parent = FPanelListGrid.transform;
		    obj.transform.localScale = new Vector3(1,1,1);
		    obj.transform.localPosition = new Vector3(0,0,-1);

		    // Each new item copies the grid's active state, so items spawned into a hidden grid
		    // stay hidden.
		    obj.SetActive(FPanelListGrid.gameObject.active);
        }
		FPanelListGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void refreshNative(FPEmail delOne)
	{
		if(prefabsList == null)
			return;
		// Removes the entry from the shared data, then finds its item by comparing stored emails.
		// The loop breaks right after removing, so the ArrayList is not iterated again after it
		// has changed.
		FPanelData.EmailList.Remove(delOne);
		foreach (GameObject o in prefabsList)
	    {
            FPEmailItemDriver obj = o.GetComponent<FPEmailItemDriver>();
            if (delOne.Equals(obj.fpEmail))
            {
                prefabsList.Remove(o);
                // DestroyImmediate removes the item before the grid is repositioned below.
                DestroyImmediate(o);
                break;
            }
	    }

		FPanelListGrid.repositionNow = true;
		FPanelListGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		InboxList.SetActive(true);
	}
}
