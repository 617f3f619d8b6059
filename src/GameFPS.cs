using UnityEngine;

public class GameFPS : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
    {
        // This requests 60 FPS. The platform may still cap the actual rate, for example through
        // vsync.
        Application.targetFrameRate = 60;
	}
}
