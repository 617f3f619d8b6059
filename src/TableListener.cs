/*
 * Reports a released press on this object as an OnTableClick message to it and its parent objects.
 */
using UnityEngine;

public class TableListener : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            SendMessageUpwards("OnTableClick");
        }
    }
}
