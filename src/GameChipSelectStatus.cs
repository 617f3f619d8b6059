/*
 * Shows or hides this object together with an optional glow object, and spins it about its z axis
 * while it is shown. Start applies the inspector value of isShow, and setShow applies later
 * changes using the same steps.
 */
using UnityEngine;

public class GameChipSelectStatus : MonoBehaviour
{
    /// <summary>
    /// Rotation speed in degrees per second; at 5 a full turn takes 72 seconds.
    /// </summary>
    public float step = 5.0f;
    public bool isShow = false;
    public GameObject lightEffect;

    // Use this for initialization
    void Start()
    {
        if (isShow)
        {
            gameObject.SetActive(true);
            if (lightEffect != null)
            {
                lightEffect.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (lightEffect != null)
            {
                lightEffect.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isShow)
        {
            // Scaling by deltaTime keeps the spin speed the same at any frame rate.
            transform.Rotate(0, 0, step * Time.deltaTime);
        }
    }

    public void setShow(bool inIsShow)
    {
        isShow = inIsShow;
        if (isShow)
        {
            gameObject.SetActive(true);
            if (lightEffect != null)
            {
                lightEffect.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (lightEffect != null)
            {
                lightEffect.SetActive(false);
            }
        }
    }
}
