/*
 * Toggles a star list panel. The first call instantiates StarListPrefab as a sibling at z -200
 * with unit scale, and the next call destroys it.
 */
using UnityEngine;

public class JackPot : MonoBehaviour
{
    /// <summary> 
    /// 贴图列表
    /// </summary>
    public GameObject StarListPrefab;

    private GameObject StarList;
    // Use this for initialization

    void Start()
    {
    }

    /// <summary> 
    /// 显示列表
    /// </summary>
   
    void ShowStarListPanel()
    {
        if (StarList == null)
        {
            StarList = Instantiate(StarListPrefab) as GameObject;
            if (StarList != null)
            {
                StarList.transform.parent = transform.parent;
                StarList.transform.localPosition = new Vector3(0, 0, -200);
                StarList.transform.localScale = new Vector3(1, 1, 1);;
            }
        }
        else
        {
            // Once destroyed, the field compares equal to null, so a later call creates a new
            // list.
            DestroyObject(StarList);
        }
    }
}
