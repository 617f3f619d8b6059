using UnityEngine;

public class GameSitDownButton : MonoBehaviour {

    /// <summary>
    /// 索引
    /// </summary>
    public int index = -1;
    private void Start()
    {
        // The Baccarat table's empty seats carry this button too; there the seat manager is BaccaratSeatManager.
        GamePlayerSeatManager seats = InstancesInGame.objOnlyInGame.GetComponent<GamePlayerSeatManager>();
        clicked = seats != null ? new Clicked(seats.empytSitDownButtonClicked) : new Clicked(InstancesInGame.objOnlyInGame.GetComponent<BaccaratSeatManager>().empytSitDownButtonClicked);
    }
	public delegate void Clicked(int index);
	public Clicked clicked;

    public void somebodySeatDown()
    {
        gameObject.SetActive(false);
    }

    public void somebodyStandUp()
    {
        gameObject.SetActive(true);
    }

	/// <summary>
	/// NGUI calls OnPress on both press and release; only the release reports this seat's index.
	/// </summary>
	private void OnPress(bool pressed) {
		if (pressed) {
			return;
		}
		clicked (index);
	}

}
