/*
 * Sets a fixed 1280x720 windowed resolution once, after the first scene has loaded.
 */
using UnityEngine;

public class Init : MonoBehaviour
{
    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeMethodLoad()
    {
        Debug.Log("After Scene is loaded and game is running");
        Screen.SetResolution(1280, 720, false);
    }

}
