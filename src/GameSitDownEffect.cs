/*
 * Pulsing scale effect: while shown, each frame shrinks the object from 1 toward scaleMin and
 * grows it back, moving scaleStep per second. showEffect restarts the cycle at full size and
 * activates the object; hideEffect stops updates and deactivates it.
 */
using UnityEngine;

public class GameSitDownEffect : MonoBehaviour {

    public bool isShowEffect;
    /// <summary>
    /// 开关状态
    /// </summary>
	private Status status = Status.MAX_TO_MIN;

    /// <summary>
    /// 最小缩放
    /// </summary>
	public float scaleMin = 0.7f;
    /// <summary>
    /// 缩放变化
    /// </summary>
	public float scaleStep = 1.5f;
    /// <summary>
    /// 当前缩放
    /// </summary>
	public float currentScale = 1.0f;
    /// <summary>
    /// 开关状态
    /// </summary>
	public enum Status {
		MAX_TO_MIN,
		MIN_TO_MAX
	}
	
	private void Start() {

	}

    /// <summary>
    /// 显示开关
    /// </summary>
	public void showEffect() {
		isShowEffect = true;
		status = Status.MAX_TO_MIN;
		currentScale = 1;
		gameObject.SetActive(true);
	}

    /// <summary>
    /// 隐藏开关
    /// </summary>
	public void hideEffect() {
		isShowEffect = false;
		gameObject.SetActive(false);
	}

	private void Update() {
		if (isShowEffect) {
			switch (status) {
				case Status.MAX_TO_MIN:
					currentScale -= scaleStep * Time.deltaTime;
					// The flip happens only after passing the bound, so scale can overshoot: at
					// 0.75 with step 1.5 and a 0.1 s frame, it drops to 0.6 before turning.
					if (currentScale < scaleMin) {
						status = Status.MIN_TO_MAX;
					}
					break;
				case Status.MIN_TO_MAX:
					currentScale += scaleStep * Time.deltaTime;
					if (currentScale > 1) {
						status = Status.MAX_TO_MIN;
					}
					break;
			}
			// Multiplies 121 and 125 by the current scale with zero z; e.g. 0.7 gives 84.7 by
			// 87.5.
			gameObject.transform.localScale = new Vector3(currentScale * 121, currentScale * 125, 0);
		}
	}
}
