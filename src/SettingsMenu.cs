/*
 * Runs the settings popup's account flow: it shows Facebook sign-in or sign-out controls and the
 * support panel from the remote cloud-save flag and whether Firebase already has a user. Sign-in
 * is a chain of callbacks: Facebook login, then Firebase sign-in with the Facebook access token,
 * then a device-ID check on the storage service that either keeps local data or opens a RemoteDiff
 * screen to pick local or remote. Both choices end by marking sync done, uploading, starting the
 * remote time checker, setting signed-in and reloading MainMenu. Sign-out runs only after its
 * confirm button is pressed.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Auth;
using UnityEngine.SceneManagement;

public class SettingsMenu : PopUpMenu
{

	[Header("Facebook Buttons")]
	public Button FacebookSignInButton;
	public Button FacebookSignOutButton;

	/// <summary>
	/// Shown when SignIn starts and hidden on each failure path or just before the diff menu opens;
	/// on paths that reload MainMenu it stays up until the scene changes.
	/// </summary>
	[Header("Loading")]
	public GameObject LoadingScreen;

	[Header("Signout")]
	public GameObject SignoutConfirmScreen;
	public Button SignoutConfirmButton;

	private SettingsController settingsController;
	private GarnorexFacebook facebook;
	private GarnorexFirebaseAuthentication firebaseAuthentication;

	[Header("Support Manager")]
	public SupportManager supportManager;
	public GameObject rightPanel;
	public SendEmail sendMail;


	protected override void Awake()
	{
		base.Awake();

		// Starts the search at the parent, not at this object. OnDisable reads this reference.
		settingsController = transform.parent.GetComponentInParent<SettingsController>();
		facebook = FindObjectOfType<GarnorexFacebook>();
		firebaseAuthentication = GarnorexFirebaseAuthentication.GetInstance();
	}

	public override void OnShow()
	{
		InitFacebookButton();

		// Hides a confirm prompt left open from an earlier showing.
		SignoutConfirmScreen.SetActive(false);
	}

	public void SignIn()
	{
		LoadingScreen.SetActive(true);

		// Each step runs only from the previous step's success callback, so a Facebook or Firebase
		// failure stops the chain there.
		LoginWithFacebook(facebookResult => {
			SignInWithFirebase(facebookResult.AccessToken.TokenString, () => {
				if (SaveManager.HasStorageService()) {
					var remoteStorage = SaveManager.GetStorageService();

					remoteStorage.RetrieveDeviceID(deviceID => {
						// With no device ID there is no remote save to compare, so local data is
						// kept and uploaded.
						if (deviceID == null) {
							Debug.Log("SettingsMenu - Skipping Remote Diff Selection (No device ID found)");
							OnLocalDataSelected();
							return;
						}

						remoteStorage.RetrieveSummary(summaryData => {
							RemoteDiffMenu diffMenu = (RemoteDiffMenu)FindObjectOfType<MenuSystem>().GetScreen("RemoteDiff");
							// FindObjectOfType returns the same diff menu on every sign-in, and
							// Reset runs before the new listeners are added.
							diffMenu.Reset();
							diffMenu.OnLocalSelected.AddListener(() => {
								OnLocalDataSelected();
							});
							diffMenu.OnRemoteSelected.AddListener(() => {
								OnRemoteDataSelected();
							});
							diffMenu.SetSummary(summaryData);
							LoadingScreen.SetActive(false);
							FindObjectOfType<MenuSystem>().ShowScreen(diffMenu);
						});
					});
				} else {
					LoadingScreen.SetActive(false);
					Debug.LogError("SettingsMenu - Does not have storage service yet!");
				}
			});
		});
	}



	/// <summary>
	/// Success is judged by facebook.HasLoggedIn(), not by the result object; on failure the
	/// loading screen is hidden and onSuccess is not called.
	/// </summary>
	void LoginWithFacebook(Action<ILoginResult> onSuccess = null)
	{
		facebook.Login(result => {
			Debug.Log(string.Format("SettingsMenu -  Facebook login (logged in: {0}), Result: {1}", facebook.HasLoggedIn(), result.RawResult));

			if (facebook.HasLoggedIn())
			{
				if (onSuccess != null)
				{
					onSuccess(result);
				}
			}
			else
			{
				LoadingScreen.SetActive(false);
				Debug.LogWarning("SettingsMenu -  Failed facebook login.");
			}
		});
	}

	private void SignInWithFirebase(string tokenString, Action onSuccess = null)
	{
		firebaseAuthentication.SigninWithFacebook(tokenString, firebaseResult => {
			// A null result is how the auth wrapper reports failure.
			if (firebaseResult == null) {
				LoadingScreen.SetActive(false);
				Debug.LogError("SettingsMenu -  Failed to sign in with Firebase");
				return;
			}

			Debug.Log("SettingsMenu -  Firebase sign in success");
			Debug.Log("SettingsMenu -  Firebase User ID: " + firebaseResult.User.UserId);
			if (onSuccess != null)
			{
				onSuccess();
			}
		});
	}

	/// <summary>
	/// Keeps the device's data and uploads it over the remote copy.
	/// </summary>
	private void OnLocalDataSelected()
	{
		RemoteDiffResolver.userDataSynchroned = true;
		SaveManager.UploadUserData();
		SaveManager.StartRemoteTimeChecker();

		SaveManager.SetSignedIn(true);
		SceneManager.LoadScene("MainMenu");
	}

	private void OnRemoteDataSelected()
	{
		if (SaveManager.HasStorageService()) {
			var storage = SaveManager.GetStorageService();
			storage.RetrieveUserData(userData => {
				// When nothing comes back, the local data is uploaded instead. After an override
				// the overridden data is uploaded as well.
				if (userData == null) {
					Debug.Log("SettingsMenu - User data is missing or failed!");
					SaveManager.UploadUserData();
				} else {
					SaveManager.OverrideUserData(userData);
					Debug.Log("SettingsMenu - Retrieve from remote has succeeded.");
				}
				RemoteDiffResolver.userDataSynchroned = true;
				SaveManager.UploadUserData();
				SaveManager.StartRemoteTimeChecker();
				SaveManager.SetSignedIn(true);
				SceneManager.LoadScene("MainMenu");
			});
		} else {
			// Without storage, MainMenu loads but the player is not marked signed in.
			Debug.LogError("SettingsMenu - Does not have storage service yet!");
			SceneManager.LoadScene("MainMenu");
		}
	}

	private void InitFacebookButton()
	{
		var generalConfig = RemoteConfigContainer.GetConfig<GeneralConfig>("general");
		bool cloudSaveEnablec = generalConfig.CloudSaveEnabled;
		Debug.Log(cloudSaveEnablec);

		bool hasLoggedIn = firebaseAuthentication.HasUserInfo();

		// With cloud save off, the panel and both buttons are hidden; with it on, exactly one of
		// the two buttons shows.
		rightPanel.SetActive(cloudSaveEnablec);

		FacebookSignInButton.gameObject.SetActive(cloudSaveEnablec && !hasLoggedIn);
		FacebookSignOutButton.gameObject.SetActive(cloudSaveEnablec && hasLoggedIn);

		//SupportManagers
		ShowAndHideSupport(hasLoggedIn);
	}

	public void SignOut() {
		SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_button_pressed);

		// Nothing is signed out until the confirm button runs this callback.
		ShowSignoutConfirm(() => {
			GarnorexFacebook facebook = FindObjectOfType<GarnorexFacebook>();
			GarnorexFirebaseAuthentication firebaseAuthentication = GarnorexFirebaseAuthentication.GetInstance();

			firebaseAuthentication.SignOut();
			facebook.SignOut();

			SaveManager.SetSignedIn(false);

			// Clears local progress, so the next MainMenu load starts without the signed-out
			// account's data.
			SaveManager.RemoveUserProgress();

			SceneManager.LoadScene("MainMenu");
		});
	}

	public void ShowSignoutConfirm(Action onConfirm)
	{
		SignoutConfirmScreen.SetActive(true);

		// Clearing first means repeated SignOut presses leave one callback, so a single confirm
		// signs out once.
		SignoutConfirmButton.onClick.RemoveAllListeners();
		SignoutConfirmButton.onClick.AddListener(() => {
			onConfirm();
		});
	}

	void OnDisable()
	{
		// Slider settings are saved only when the controller reports Instantiated.
		if (settingsController.Instantiated)
		{
			settingsController.SaveSliderSettings();
		}
	}



	/// <summary>
	/// Support is shown only for a signed-in user, whose Firebase user ID goes into both the mail
	/// sender and the shown text.
	/// </summary>
	void ShowAndHideSupport(bool condition)
	{
		supportManager.gameObject.SetActive(condition);
		if (condition)
		{
			GarnorexFirebaseAuthentication authentication = GarnorexFirebaseAuthentication.GetInstance();
			sendMail.FirebaseID = authentication.GetUserInfo().UserId;
			supportManager.UserIDText.text = authentication.GetUserInfo().UserId;
			Debug.Log("ENTERED " + authentication.GetUserInfo().UserId);
		}
	}

}
