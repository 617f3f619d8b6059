/*
 * Pairs one form field's label with its input for the account form.
 */
using UnityEngine;

public class CyradorRegFormInput : MonoBehaviour {
	
	public UISysFontLabel text;
	public UIInput input;

}
