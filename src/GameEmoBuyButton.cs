/*
 * Opens a copy of the assigned prefab under the root panel at local (0, 0, -200), tweening
 * position and scale over 0.4 s in local space, then restores iTween's default to world space.
 */
using UnityEngine;

public class GameEmoBuyButton : MonoBehaviour 
{
    public GameObject FPanelEmailProfab;

	public GameObject EmailPanelParent;

    public void OnClick()
    {
        GameObject mPanel = Instantiate(FPanelEmailProfab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as GameObject;
        mPanel.transform.parent = LoginSceneManager.rootPanel.transform;

        mPanel.transform.localScale = new Vector3(1, 1, 1);
        mPanel.transform.localPosition = new Vector3(0, 0, -200);

        iTween.Defaults.isLocal = true;
        iTween.MoveTo(mPanel, mPanel.transform.localPosition, 0.4f);
        iTween.ScaleTo(mPanel, new Vector3(1, 1, 1), 0.4f);
        iTween.Defaults.isLocal = false;
    }
}
