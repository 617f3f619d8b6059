/*
 * Chooses at start between the single-room panel and the multi-room table, based on how many rooms
 * HallInfo lists. The single panel is the default and stays shown when the list is null, empty or
 * holds one room.
 */
using UnityEngine;
using GardeVio.PelteNo;
public class BJLOneRoomManager : MonoBehaviour
{
    public GameObject moreRoomTable;
    
    public GameObject OneRoomPanel;


	void Start ()
	{
		moreRoomTable.SetActive(false);
		OneRoomPanel.SetActive(true);
        
        if (HallInfo.instance.roomlist == null) return;
        
        if(HallInfo.instance.roomlist.Count == 1)
        {
            moreRoomTable.SetActive(false);
            OneRoomPanel.SetActive(true);
        }
        else if (HallInfo.instance.roomlist.Count > 1)
        {
            
            moreRoomTable.SetActive(true);
            OneRoomPanel.SetActive(false);
        }
	}
    // Update is called once per frame
    void Update()
    {
    }

}
