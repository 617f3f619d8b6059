/*
 * On click, compares inputLabel's text with the empty string.
 */
using UnityEngine;

public class test : MonoBehaviour {

    public GameObject inputLabel;

    void OnClick() {
        if (!inputLabel.GetComponent<UISysFontLabel>().Text.Equals(string.Empty))
        { 
        
        }

    }
}
