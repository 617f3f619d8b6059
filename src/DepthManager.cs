/*
 * Keeps a stack of floating panels with staggered z depths, shows only the topmost one and places
 * one shared dimming mask just behind it. SET_FLOAT pushes a panel with its noMask flag and
 * creates the mask from the "Black" resource when needed. DEL_FLOAT removes a panel, and both
 * calls end in RefreshLayers. RefreshLayers repositions every panel, drops destroyed ones and
 * destroys the mask once the stack is empty. HideAll hides the mask and the top panel without
 * removing anything, and ShowAll brings them back.
 */
using UnityEngine;

public static class DepthManager
{
    public const int LOADING = -200;
    
    public const int FLOAT_PANEL_START = -220;

    private static GameObject maskLayer;

    private static BetterList<GameObject> floatPanels = new BetterList<GameObject>();
    /// <summary>
    /// This list runs parallel to floatPanels and stores each panel's noMask flag, so true means
    /// that panel is shown without the mask.
    /// </summary>
    private static BetterList<bool> maskLayers = new BetterList<bool>();

    public static void SET_FLOAT(GameObject obj, bool noMask = false)
    {
        floatPanels.Add(obj);
        maskLayers.Add(noMask);

        if (!noMask && maskLayer == null)
        {
            GameObject newobj = Object.Instantiate(Resources.Load("Black")) as GameObject;
            newobj.transform.parent = obj.transform.parent;
            newobj.transform.localScale = Vector3.one;
            newobj.GetComponentInChildren<UISprite>().alpha = 0.8f;
            maskLayer = newobj;
        }

        RefreshLayers();
    }

    public static void HideAll()
    {
        if (maskLayer != null)
        {
            maskLayer.SetActive(false);
        }

        if (floatPanels.size > 0 && floatPanels[floatPanels.size - 1] != null)
        {
            floatPanels[floatPanels.size - 1].SetActive(false);
        }
    }

    public static void ShowAll()
    {
        RefreshLayers();
    }

    private static void RefreshLayers()
    {
        for (int i = 0, l = floatPanels.size; i < l; i++)
        {
            if (floatPanels[i] != null)
            {
                Vector3 p = floatPanels[i].transform.localPosition;
                // Panel i sits at -220 minus 10 times i, for example -220 for the first and -230
                // for the second, and the mask sits one unit above that z.
                p.z = FLOAT_PANEL_START - i * 10;
                floatPanels[i].transform.localPosition = p;

                p.x = 0; p.y = 0;
                p.z++;
                if (maskLayer != null)
                {
                    maskLayer.transform.localPosition = p;
                }

                if (i != l - 1)
                {
                    floatPanels[i].SetActive(false);
                }
                else
                {
                    floatPanels[i].SetActive(true);
                }

                if (maskLayer != null)
                {
                    // The loop runs to the last entry, so the mask ends up at the top panel's
                    // depth and is shown or hidden according to the top panel's flag.
                    maskLayer.SetActive(!maskLayers[i]);
                }
            }
            else
            {
                // A destroyed panel compares equal to null, so DEL_FLOAT finds and removes its
                // entry, which triggers a nested refresh. Stepping i back and rereading the size
                // keeps the loop on the entry that moved into this index.
                DEL_FLOAT(floatPanels[i]);
                --i;
                l = floatPanels.size;
            }
        }

        if (floatPanels.size == 0)
        {
            Object.Destroy(maskLayer);
            maskLayer = null;
        }
    }



    public static void DEL_FLOAT(GameObject obj)
    {
        for (int i = 0; i < floatPanels.size; i++)
        {
            if (obj == floatPanels[i])
            {
                floatPanels.RemoveAt(i);
                maskLayers.RemoveAt(i);
                break;
            }
        }

        RefreshLayers();
    }
}
