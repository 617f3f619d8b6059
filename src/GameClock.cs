/*
 * Runs a real-time countdown that updates a slider and a label every frame and calls a delegate at
 * zero. bindDelegate must run before any countdown ends, because the coroutine calls countDownDone
 * unchecked. The static isCountingDown flag is shared by every instance.
 */
using UnityEngine;
using System.Collections;

public class GameClock : MonoBehaviour {

    public delegate void CountDownDone();
    public static bool isCountingDown = false;

    public int totalCountDownTime = 15;

    private int currentCountDownTime;
    private float ctime;

    public UISlider slider;
    public UILabel label;
    public CountDownDone countDownDone;

    void Awake()
    {
        isCountingDown = false;
    }

	// Use this for initialization
	void Start () {
        slider = BGTools.FindChild(this.gameObject, "ProgressBar").GetComponent<UISlider>();
	}

    public void bindDelegate(GameSceneManager gameSceneManager)
    {
        countDownDone = new CountDownDone(gameSceneManager.clockCountDown);
    }

    public void startInfo(int totalTime, int currentTime)
    {
        // Both values lose two seconds. For totalTime 15 and currentTime 10, the label shows 8 and
        // the slider shows 8/13. A currentTime of 2 or less gives 0, and the delegate then fires
        // at once.
        totalCountDownTime = totalTime - 2;
        currentCountDownTime = Mathf.Max(0, currentTime - 2);

        label.text = "" + currentCountDownTime;

        startCountDown();
    }

    public void startCountDown(int currentTime)
    {
        this.currentCountDownTime = currentTime;
        startCountDown();
    }

    public void startCountDown()
    {
        isCountingDown = true;
        ctime = Time.realtimeSinceStartup + currentCountDownTime;
        // The coroutine is started by name so that StopCoroutine by name in stopCountDown can end
        // it.
        StartCoroutine("DoCountdown");
    }

    public void stopCountDown()
    {
        isCountingDown = false;
        ctime = 0;
        StopCoroutine("DoCountdown");
    }

    public void reset()
    {
        stopCountDown();
        slider.sliderValue = 1;
        currentCountDownTime = totalCountDownTime;
    }

    IEnumerator DoCountdown()
    {
        while (currentCountDownTime > 0)
        {
            // The count is recomputed from the fixed end time instead of being decremented, so
            // slow frames cannot make it drift.
            currentCountDownTime = Mathf.RoundToInt(ctime - Time.realtimeSinceStartup);
            slider.sliderValue = (float)currentCountDownTime / (float)totalCountDownTime;

            label.text = "" + currentCountDownTime;

            if (currentCountDownTime == 0)
                break;

            yield return null;
        }
        countDownDone();
    }
}
