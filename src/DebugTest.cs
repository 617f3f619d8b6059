/*
 * Empty Unity component that declares only a parameterless constructor.
 */
using UnityEngine;

public class DebugTest : MonoBehaviour {

    public DebugTest() {
    }
}
