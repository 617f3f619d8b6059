/*
 * Static helpers for the whole app. Scene checks look for marker objects. Scene switches pick the
 * 960x640 scene on iPhone and the default scene on iPad or PC. The class also reloads user info
 * and holds some shared list-panel fields that any caller may read or overwrite.
 */
using System;
using UnityEngine;

public static class Global
{
    /// <summary>Request tags of the free-chip panels' HTTP calls.</summary>
    public enum HttpRequestId
    {
        PLAY_LOTTERY_ID = 101,
        GET_IMAGE_ID = 102,
        GET_FREECHIP_LIST = 103
    }

    /// <summary>
    /// This class only declares these list fields, so their values depend entirely on the code that
    /// assigns them.
    /// </summary>
    public static GameObject ListPanel;
    public static int list_count;
    public static int list_currentIndex;
    public static int list_offset;
    public static String list_go_name;

    public static bool isBanker()
    {
        // Always reports false, whatever the player state.
        return false;
    }

    public static void reloadUserInfo()
    {
        WebLoginManager.instance.getServerXML();
    }

    public static bool isInGame()
    {
        // Being in a game is judged by whether InstancesInGame.objOnlyInGame is set, not by the
        // loaded scene.
        return InstancesInGame.objOnlyInGame != null;
    }

    public static bool isInHall()
    {
        // GameObject.Find skips inactive objects, so an inactive HallSceneManager reads as not in
        // the hall; the same holds for Login below.
        return GameObject.Find("HallSceneManager") != null;
    }

    public static bool isInLogin()
    {
        return GameObject.Find("Login") != null;
    }

    //--------------------------------------------------------------------------

    public static void goToHall()
    {
        float startTime = Time.realtimeSinceStartup;
        Debug.Log("goToHall");
        // iPhone takes the 960x640 variant, and iPad and PC share the default scene. If no flag is
        // set, no scene loads, yet the finish line is still logged.
        if (Base.IOS_IPHONE)
        {
            Application.LoadLevel("HallScene960x640");
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            Application.LoadLevel("HallScene");
        }
        Debug.Log("goToHallFinish" + (Time.realtimeSinceStartup - startTime));
    }

    public static void goToLoadProgress()
    {
        float startTime = Time.realtimeSinceStartup;
        Debug.Log("goToLoadProgress");
        if (Base.IOS_IPHONE)
        {
            Application.LoadLevel("LoginProgress960x640");
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            Application.LoadLevel("LoginProgress");
        }
        Debug.Log("goToLoadProgressFinish" + (Time.realtimeSinceStartup - startTime));
    }

    public static void goToLogin()
    {
        float startTime = Time.realtimeSinceStartup;
        Debug.Log("goToLogin");
        if (Base.IOS_IPHONE)
        {
            Application.LoadLevel("Login960x640");
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            Application.LoadLevel("Login");
        }
        Debug.Log("goToLoginFinish" + (Time.realtimeSinceStartup - startTime));
    }


    public static void goToGame()
    {
        // Any Mouse Gestures object is destroyed before the game scene is requested.
        if (GameObject.Find("Mouse Gestures") != null)
        {
            UnityEngine.Object.Destroy(GameObject.Find("Mouse Gestures"));
        }
        float startTime = Time.realtimeSinceStartup;
        Debug.Log("goToGame");
        // A blocking HUD text with the localized entering-room string is shown before the level
        // change.
        SVHUDManager.showBlockText(LangPack.getLang("svHUDTextEnteringRoom", ""));
        if (Base.IOS_IPHONE)
        {
            Application.LoadLevel("GameScene960x640");
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            Application.LoadLevel("GameScene");
        }
    }
}
