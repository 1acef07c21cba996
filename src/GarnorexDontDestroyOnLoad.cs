/*
 * Keeps one persistent utility object. At runtime load, a prefab from Resources is instantiated if
 * none exists. Its Awake claims the singleton, survives scene loads, and sets 60 fps and no screen
 * sleep, while duplicates destroy themselves.
 */
using UnityEngine;

public class GarnorexDontDestroyOnLoad : MonoBehaviour {
    public static GarnorexDontDestroyOnLoad Instance = null;

    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeLoad () {
        if (Instance == null) {
            GarnorexDontDestroyOnLoad instance = Resources.Load<GarnorexDontDestroyOnLoad> ("Prefabs/Utils/GarnorexDontDestroyOnLoad");
            Instantiate (instance);
        }
    }

    void Awake () {
        if (Instance) {
            Destroy (gameObject);
        } else {
            Instance = this;
            DontDestroyOnLoad (gameObject);
            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}
