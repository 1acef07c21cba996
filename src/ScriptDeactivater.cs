/*
 * Disables every MonoBehaviour on this object and its children in Awake: in the main menu when
 * forGameLevels is false, in any other scene when it is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptDeactivater : MonoBehaviour
{
    public bool forGameLevels;

    void Awake()
    {
        if (!forGameLevels)
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                DeactivateAllScriptsOfTheMenu();
            }
        }

        if (forGameLevels)
        {
            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                DeactivateAllScriptsOfTheMenu();
            }
        }
    }

    void DeactivateAllScriptsOfTheMenu()
    {
        // Includes this component itself; inactive children are skipped by default.
        MonoBehaviour[] allScripts = gameObject.GetComponentsInChildren<MonoBehaviour>();

        foreach (MonoBehaviour script in allScripts)
        {
            script.enabled = false;
        }
    }
}
