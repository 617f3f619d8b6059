/*
 * On click, destroys the parent GameObject of the object holding this.
 */
using UnityEngine;

public class FPClickDestroy : MonoBehaviour {
    public FPClickDestroy() {
    }

    void OnClick() {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
