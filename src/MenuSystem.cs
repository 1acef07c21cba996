/*
 * Drives every menu screen under this object as a navigation stack. The top of the history stack
 * is the current screen. Showing a screen pushes it and swaps it in with a hide-then-show fade,
 * and going back pops it. One lock is taken when a transition starts and released by
 * ShowMenuCallBack once the incoming screen finishes showing; calls that arrive mid-transition
 * return without effect. Pop-ups are pushed without hiding a normal screen beneath them, so going
 * back from one only hides it. Every frame, Escape is mapped to a back action chosen by the
 * current game state.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleTween;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSystem : MonoBehaviour
{
    #region - Events -
    /// <summary>
    /// Signature of listeners that are told which screen is current once a transition finishes.
    /// </summary>
    public delegate void MenuShowComplete(MenuScreen screen);
    #endregion
    #region - Public Vars -
    /// <summary>
    /// Raised from ShowMenuCallBack with CurrentScreen after each completed show or back step; it
    /// is static, so subscribers hear every MenuSystem instance.
    /// </summary>
    public static event MenuShowComplete OnMenuChange;
    #endregion
    #region - Private/Protected Vars -
    /// <summary>
    /// True from the start of a show or back transition until ShowMenuCallBack runs; while it is
    /// set, ShowScreen, ShowPopUp and GoBack drop their requests instead of queuing them.
    /// </summary>
    private bool menuChangeLock = false;

    /// <summary>
    /// Screens keyed by GameObject name, filled once in Start; GetScreen and every name-based call
    /// depend on these names.
    /// </summary>
    protected Dictionary<string, MenuScreen> screens = new Dictionary<string, MenuScreen>();
    /// <summary>
    /// Navigation history; the top entry is CurrentScreen and the entry below it is what
    /// GetPreviousScreen reports.
    /// </summary>
    private Stack<MenuScreen> screenHistory = new Stack<MenuScreen>();
    /// <summary>
    /// Set while an Escape press is being handled, so one press triggers one back action.
    /// </summary>
    private bool escapeLock = false;
    #endregion

    #region - Unity Messages -

    protected virtual void Start()
    {
        // Without includeInactive, only screens active at this point are found, so a screen must
        // start active to be registered; each one is then switched off until shown.
        MenuScreen[] child = transform.GetComponentsInChildren<MenuScreen>();
        foreach (MenuScreen c in child)
        {
            // Two children with the same name collide here, and the later one found replaces the
            // earlier.
            screens[c.name] = c;
            c.gameObject.SetActive(false);
        }
        // Fade 0 makes the first screen appear at once; the scene named MainMenu opens the maps
        // list, and any other scene opens the level menu.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            ShowScreen(GetScreen("MapsMenu"), 0f);
        }
        else
        {
            ShowScreen(GetScreen("MainMenu(LevelMenu)"), 0f);
        }
        
    }

    private void Update()
    {
        
        // Polled every frame, with the key check inside HandleBackButton, so a screen with
        // BackButtonEnabled off ignores Escape entirely.
        if (CurrentScreen && CurrentScreen.BackButtonEnabled)
        {
            HandleBackButton();
        }
    }
    #endregion

    #region - Public Methods -

    /// <summary>
    /// Maps one Escape press to a back action based on GameStateManager's state; nothing happens
    /// while a tutorial runs or while a menu transition holds the lock.
    /// </summary>
    public void HandleBackButton()
    {
        if (GamePlayController.Instance != null && GamePlayController.Instance.TutorialManager.IsTutorialActive)//Disable To Press 
            return;

        if (Input.GetKeyDown(KeyCode.Escape) && escapeLock != true && menuChangeLock != true)
        {
            escapeLock = true;

            if (GameStateManager.Instance.CurrentGameState == GameState.InMainMenu)
            {
                // While a FocusMaskManager exists in the scene, Escape is ignored in the main
                // menu.
                if (FindObjectOfType<FocusMaskManager>() != null) // warns used with FM, don't press back
                {
                    escapeLock = false; ;
                    return;
                }
                // With two or more screens in history, Escape steps back; on the root screen it
                // opens the quit prompt instead.
                if ((GetScreenCount() >= 2))
                {
                    GoBack(0.5f);
                    escapeLock = false;
                }
                else
                {
                    ShowPopUp("QuitPopupMenu");
                    escapeLock = false;
                }
                    
            }

            else if (GameStateManager.Instance.CurrentGameState == GameState.InGameMenu)
            {
                // In the in-game menu, the root screen leads back to the main menu scene rather
                // than to a quit prompt.
                if ((GetScreenCount() >= 2))
                {
                    GoBack(0.5f);
                    escapeLock = false;
                }
                    
                else
                {
                    BackToMainMenu();
                    escapeLock = false;
                }
            }
            else if (GameStateManager.Instance.CurrentGameState == GameState.InGame)
            {
                // Opens the pause screen and pauses gameplay together.
                if (!GamePlayController.Instance.TutorialManager.IsTutorialActive)
                {
                    ShowScreen("PauseMenu");
                    GamePlayController.Instance.PauseTheGame();
                    escapeLock = false;
                }
            }
            else if (GameStateManager.Instance.CurrentGameState == GameState.Paused)
            {
                // When GameMenu lies directly under the top screen, stepping back returns to
                // gameplay, so the game is resumed first; from deeper screens only the history is
                // unwound.
                if (GetPreviousScreen().transform.name == "GameMenu")
                {
                    GamePlayController.Instance.ResumeTheGame();
                    GoBack(0.5f);
                    escapeLock = false;
                }
                else
                {
                    GoBack(0.5f);
                    escapeLock = false;
                }
                
            }
            else if (GameStateManager.Instance.CurrentGameState == GameState.LevelPopUpMenu)
            {
                // From the level-up pop-up, Escape ends the game with the level-up flag cleared.
                GamePlayController.Instance.LevelUpInGame = false;
                GamePlayController.Instance.EndOfTheGame();
                escapeLock = false;
            }
            else if (GameStateManager.Instance.CurrentGameState == GameState.GameIsFinished)
            {
                // After the game ends, the screen under the top decides the action. Under
                // PauseMenu or RestartMenu, the main menu scene is reloaded. Under GameMenu or
                // LevelUpPopupMenu, the level menu is shown and the game quit. Otherwise the menu
                // steps back once with the default fade.
                if (GetPreviousScreen().transform.name == "PauseMenu")
                {
                    BackToMainMenu();
                    escapeLock = false;
                }

                else if (GetPreviousScreen().transform.name == "RestartMenu")
                {
                    BackToMainMenu();
                    escapeLock = false;
                }

                else if (GetPreviousScreen().transform.name == "GameMenu" || GetPreviousScreen().transform.name == "LevelUpPopupMenu")
                {
                    ShowScreen("MainMenu(LevelMenu)");
                    GamePlayController.Instance.QuitTheGame();
                    escapeLock = false;
                }
                else
                {
                    GoBack();
                    escapeLock = false;
                }
                    
            }

            else if (GetScreenCount() >= 2)
            {
                GoBack(0.5f);
                escapeLock = false;
            }
            else
            {
                Debug.Log("Something Wrong With GoBack Button");
            }
            
            
        }
    }

    /// <summary>
    /// Counts entries in the history stack, not registered screens.
    /// </summary>
    public int GetScreenCount()
    {
        return screenHistory.Count;
    }

    public MenuScreen CurrentScreen
    {
        get
        {
            // Null when history is empty, for example before Start has shown the first screen.
            return screenHistory.Count == 0 ? null : screenHistory.Peek();
        }
    }

    public MenuScreen GetScreen(string name)
    {
        // Unknown names log an error and yield null, which the Show methods then reject with a
        // warning.
        if (screens.ContainsKey(name))
            return screens[name];

        Debug.LogError("MenuSystem - Menu name is not found! (" + name + ")");
        return null;
    }

    public MenuScreen GetPreviousScreen()
    {
        MenuScreen returnedScreen = null;

        // Pops, peeks and pushes back, so the stack ends unchanged; with fewer than two entries
        // the result is null. For example, history [Maps, Shop(top)] returns Maps.
        if (screenHistory.Count >= 2)
        {
            MenuScreen lastScreen = screenHistory.Pop();

            returnedScreen = screenHistory.Peek();
            screenHistory.Push(lastScreen);
        }

        return returnedScreen;
    }

    public void ShowScreen(string screenName)
    {
        ShowScreen(GetScreen(screenName));
    }

    public void ShowScreen(MenuScreen screen)
    {
        ShowScreen(screen, .5f);
    }

    /// <summary>
    /// Pushes before animating, so CurrentScreen already reports the new screen during the fade. If
    /// a different screen is on top, it is hidden first and the new one is shown from the hide
    /// callback. With empty history, or when the screen is already on top, it is just shown, though
    /// it is still pushed again. ShowMenuCallBack at the end releases the lock.
    /// </summary>
    public void ShowScreen(MenuScreen screen, float fade = 0.5f )
    {
        if (menuChangeLock)
            return;

        Callback callback = ShowMenuCallBack;

        menuChangeLock = true;

        // The lock is released here because no transition will run to release it.
        if (screen == null)
        {
            Debug.LogWarning("Attempting to show null Menu Screen");
            menuChangeLock = false;
            return;
        }

        MenuScreen topScreen = CurrentScreen;

        screenHistory.Push(screen);

        if (topScreen != null && topScreen != screen)
        {
            topScreen.Hide(fade, MenuScreen.TransitionDirection.Forward, delegate { screen.Show(fade, MenuScreen.TransitionDirection.Forward, callback); });
        }
        else
            screen.Show(fade, MenuScreen.TransitionDirection.Forward, callback);
    }

    /// <summary>
    /// Works like the two-argument form, but callback2 is chained after ShowMenuCallBack, so it
    /// runs once the lock is already released; a null callback2 leaves the chain unchanged.
    /// </summary>
    public void ShowScreen(MenuScreen screen, float fade= 0.5f, Callback callback2 = null)
    {
        if (menuChangeLock)
            return;

        Callback callback = ShowMenuCallBack;
        callback += callback2;

        menuChangeLock = true;

        if (screen == null)
        {
            Debug.LogWarning("Attempting to show null Menu Screen");
            menuChangeLock = false;
            return;
        }

        MenuScreen topScreen = CurrentScreen;

        screenHistory.Push(screen);

        if (topScreen != null && topScreen != screen)
            topScreen.Hide(fade, MenuScreen.TransitionDirection.Forward, delegate () { screen.Show(fade, MenuScreen.TransitionDirection.Forward, callback);  });
        else
            screen.Show(fade, MenuScreen.TransitionDirection.Forward, callback);
    }

    /// <summary>
    /// Only screens carrying a PopUpMenu component can be shown this way; asking for the pop-up
    /// already on top does nothing.
    /// </summary>
    public void ShowPopUp(string screenName)
    {
        MenuScreen screen = GetScreen(screenName);

        if (screen == CurrentScreen)
            return;

        if (screen != null && screen.GetComponent<PopUpMenu>() != null)
        {

            ShowPopUp(screen.GetComponent<PopUpMenu>());

        }
        else
        {
            Debug.Log("There is no PopUp named: " + screenName);
        }


    }

    /// <summary>
    /// Waits 1.5 seconds, then loads the scene in Single mode, replacing the current one, and
    /// yields each frame until loading completes.
    /// </summary>
    IEnumerator LoadNewScene(string newScene)
    {
        yield return new WaitForSeconds(1.5f);

        AsyncOperation async = SceneManager.LoadSceneAsync(newScene, LoadSceneMode.Single);
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the loading pop-up first so it covers the delay and the load; the load coroutine
    /// starts even if the pop-up request was dropped because of the lock.
    /// </summary>
    public void BackToMainMenu()
    {
        ShowPopUp("LoadingScreenPopup");
        StartCoroutine(LoadNewScene("MainMenu"));
    }

    /// <summary>
    /// Unlike ShowScreen, a normal screen on top stays visible under the pop-up. Only a pop-up on
    /// top is hidden, in the Back direction and with an empty callback, and it stays in history.
    /// </summary>
    public void ShowPopUp(PopUpMenu screen)
    {
        if (menuChangeLock)
            return;

        if (screen == CurrentScreen)
            return;

        Callback callback = ShowMenuCallBack;

        menuChangeLock = true;

        if (screen == null)
        {
            Debug.LogWarning("Attempting to show null Menu Screen");
            menuChangeLock = false;
            return;
        }

        MenuScreen currentScreen = CurrentScreen;

        if (currentScreen.GetComponent<PopUpMenu>() != null)
        {
            currentScreen.Hide(0.5f, MenuScreen.TransitionDirection.Back, delegate () { return; });
        }


        screenHistory.Push(screen);

        screen.Show(0.5f, MenuScreen.TransitionDirection.Forward, callback);
    }
    
    /// <summary>
    /// Completion step of every transition: it releases the lock, then notifies listeners of the
    /// screen now on top.
    /// </summary>
    private void ShowMenuCallBack()
    {
        menuChangeLock = false;

        if (OnMenuChange != null)
            OnMenuChange(CurrentScreen);
    }

    /// <summary>
    /// Pops the top screen and hides it. If the entry beneath is a pop-up, that is popped too,
    /// since it was hidden when covered. After the hide, the screen below is shown only when the
    /// closed screen is not a pop-up. With one entry nothing is popped and the lock is just cycled.
    /// Example: [Main, Shop, QuitPopup(top)] pops QuitPopup and Shop stays on top, still visible.
    /// </summary>
    public void GoBack(float fade = 0.5f)
    {
        if (screenHistory.Count == 0 || menuChangeLock)
        { return; }

        Callback callback = ShowMenuCallBack;

        menuChangeLock = true;

        if (screenHistory.Count > 1)
        {
            MenuScreen currentScreen = screenHistory.Pop();
            MenuScreen prevScreen = screenHistory.Count == 0 ? null : screenHistory.Peek();

            if (prevScreen.GetComponent<PopUpMenu>() != null)
            {
                screenHistory.Pop();
                prevScreen = screenHistory.Count == 0 ? null : screenHistory.Peek();

            }


            currentScreen.Hide(fade, MenuScreen.TransitionDirection.Back, delegate ()
            {
                if (prevScreen != null && currentScreen.GetComponent<PopUpMenu>() == null )
                    prevScreen.Show(fade, MenuScreen.TransitionDirection.Back, callback);
                else
                    ShowMenuCallBack();
            });

        }
        else
            ShowMenuCallBack();
    }

    /// <summary>
    /// Hides only the top screen, with the given callback, and empties history; it neither takes
    /// nor releases the transition lock, and deeper screens are only dropped from history.
    /// </summary>
    public void ExitAll(float fade = 0.5f, Callback callback = null)
    {
        if (screenHistory.Count == 0)
            return;

        MenuScreen topMostScreen = screenHistory.Pop();

        topMostScreen.Hide(fade, MenuScreen.TransitionDirection.Back, callback);

        screenHistory.Clear();
    }
    #endregion
}
