/*
 * Destroys its own GameObject two seconds after Start, which gives the jackpot animation a fixed
 * lifetime.
 */
using UnityEngine;

public class JackPotAnimalManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("ToDestroySelf",2f);
	}
	
	private void ToDestroySelf () {
		Destroy (this.gameObject);
	}
	void Update () {
	
	}
}
