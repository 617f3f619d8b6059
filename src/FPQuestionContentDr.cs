/*
 * Every fifth frame, if its parent is named "1111" and the table's object is active, flags the
 * UITable two levels up to reposition its rows.
 */
using UnityEngine;

public class FPQuestionContentDr : MonoBehaviour {
    private UITable table;
    private string parentName;
    // Use this for initialization
    void Start()
    {
        table = transform.parent.parent.GetComponent<UITable>();
        parentName = transform.parent.name;
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            if (parentName == "1111"&&table.gameObject.active)
            {
                table.repositionNow = true;
            }
        }
    }
}
