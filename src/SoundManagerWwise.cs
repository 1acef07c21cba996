using UnityEngine;

/// <summary>
/// Plays sound through Wwise. Music and effect volumes are the saved settings (0-100), given to
/// Wwise as RTPC values.
/// </summary>
public class SoundManagerWwise : MonoBehaviour
{
    public static SoundManagerWwise Instance;

    #region EventNames

    public const string coin_calculation = "coin_calculation";
    public const string diamond_earn = "diamond_earn";
    public const string diamond_spent = "diamond_spent";
    public const string end_coin_calculation = "end_coin_calculation";
    public const string food_ready = "food_ready";
    public const string garbage_can_close = "garbage_can_close";
    public const string garbage_can_open = "garbage_can_open";
    public const string ingredient_put = "ingredient_put";
    public const string ingredient_taken = "ingredient_taken";
    public const string level_up = "level_up";
    public const string order_food = "order_food";
    public const string play_human_reaction = "play_human_reaction";
    public const string roll = "roll";
    public const string shovel_in = "shovel_in";
    public const string shovel_out = "shovel_out";
    public const string tap_cut = "tap_cut";
    public const string ui_applause = "ui_applause";
    public const string ui_button_pressed = "ui_button_pressed";
    public const string ui_coin_collected = "ui_coin_collected";
    public const string ui_coin_spent = "ui_coin_spent";

    private const string play_ambience = "play_ambience";
    private const string play_music = "play_music";

    #endregion

    #region WwiseParameters

    private const string music_volume = "music_volume";
    private const string effect_volume = "effect_volume";
    private const string time_passed = "time_passed";
    private const string gender_switch = "gender";
    private const string status_switch = "status";
    private static readonly string[] statusStates = { "happy", "impatient", "angry" };

    #endregion

    private int ambienceMapID;
    private uint ambiencePlayingID;
    private uint musicPlayingID;

    private void Awake()
    {
        // A later copy leaves Instance as it is; on the persistent prefab, GarnorexDontDestroyOnLoad
        // destroys that copy.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        // In Start, after the start-up has written the first-run volumes.
        ApplyVolumes();
    }

    public void ApplyVolumes()
    {
        AkSoundEngine.SetRTPCValue(music_volume, SaveManager.GetMusicVolume());
        AkSoundEngine.SetRTPCValue(effect_volume, SaveManager.GetAudioEffectVolume());
    }

    #region Events

    public void PlayEvent(string eventName)
    {
        PlayEvent(eventName, gameObject);
    }

    public void PlayEvent(string eventName, GameObject emitter)
    {
        AkSoundEngine.PostEvent(eventName, emitter);
    }

    public void StopEvent(string eventName, int fadeMs, GameObject emitter)
    {
        AkSoundEngine.ExecuteActionOnEvent(eventName, AkActionOnEventType.AkActionOnEventType_Stop, emitter, fadeMs, AkCurveInterpolation.AkCurveInterpolation_Linear);
    }

    #endregion

    #region Music

    /// <summary>
    /// Starts the map's ambience, or resumes it when it was paused.
    /// </summary>
    public void PlayAmbienceMusic(int mapID)
    {
        if (ambienceMapID == mapID)
        {
            AkSoundEngine.ExecuteActionOnEvent(play_ambience, AkActionOnEventType.AkActionOnEventType_Resume, gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
        }
        else
        {
            if (ambienceMapID != 0)
            {
                AkSoundEngine.StopPlayingID(ambiencePlayingID);
            }
            ambienceMapID = mapID;
            AkSoundEngine.SetSwitch("map", string.Format("Map{0:D2}", mapID), gameObject);
            ambiencePlayingID = AkSoundEngine.PostEvent(play_ambience, gameObject);
        }
    }

    /// <summary>
    /// Pauses the map's ambience; it is posted paused when it has not played yet.
    /// </summary>
    public void PauseAmbienceMusic(int mapID)
    {
        if (ambienceMapID != mapID)
        {
            PlayAmbienceMusic(mapID);
        }
        AkSoundEngine.ExecuteActionOnEvent(play_ambience, AkActionOnEventType.AkActionOnEventType_Pause, gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
    }

    /// <summary>
    /// Changes the music: 0 is the menu music, other values a map's music. The map ambience stops.
    /// </summary>
    public void PlayLevelMusic(int index)
    {
        if (ambienceMapID != 0)
        {
            AkSoundEngine.StopPlayingID(ambiencePlayingID);
            ambienceMapID = 0;
        }
        if (musicPlayingID != 0)
        {
            AkSoundEngine.StopPlayingID(musicPlayingID);
        }
        AkSoundEngine.SetSwitch("music", index == 0 ? "menu" : string.Format("Map{0:D2}", index), gameObject);
        musicPlayingID = AkSoundEngine.PostEvent(play_music, gameObject);
    }

    #endregion

    #region Parameters

    public void ChangeTimePassedValue(float seconds)
    {
        AkSoundEngine.SetRTPCValue(time_passed, seconds, gameObject);
    }

    /// <summary>
    /// Voice of the next human reaction (a Customer.CustomerType name).
    /// </summary>
    public void SwitchTheGender(string gender)
    {
        AkSoundEngine.SetSwitch(gender_switch, gender, gameObject);
    }

    public void SwitchTheStatus(int status)
    {
        AkSoundEngine.SetSwitch(status_switch, statusStates[status], gameObject);
    }

    #endregion
}
