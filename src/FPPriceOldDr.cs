/*
 * Every fifth frame, sizes the strike line for an old price and places the currency mark to the
 * left of this price, treating localScale.x as width.
 */
using UnityEngine;

public class FPPriceOldDr : MonoBehaviour {

	public GameObject redLineObj;
	public GameObject Currency;
	public PriceType priceType = PriceType.oldPrice;
	public enum PriceType
	{
		oldPrice,
		newPrice
	}

	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount%5==0){
			if (priceType == PriceType.oldPrice) {
				redLineObj.transform.localScale = new Vector3 (this.transform.localScale.x + 10, 3, this.transform.localScale.z - 5);
			}
			if (Currency != null) {
				float scaleX = this.transform.localPosition.x;
				float currScaleX = this.transform.localScale.x;
				float changeScaleX = Currency.transform.localScale.x;
				// With x 100, width 40 and currency width 20, this gives 100 - 20 - 10 - 2 = 68.
				float reDefineX = scaleX - currScaleX / 2 - changeScaleX / 2 - 2;
				Currency.transform.localPosition = new Vector3 (reDefineX, this.transform.localPosition.y, this.transform.localPosition.z);
			}
		}
	}

	void OnEnable(){
	}
}
