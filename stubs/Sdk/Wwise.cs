// Stand-in for the Wwise sound engine's Unity integration (AkSoundEngine, AkAmbient,
// AkCurveInterpolation, AkActionOnEventType): a plain audio device with no sound. Each call prints a
// line such as "[audio] post ui_button_pressed on Customer_1" to stdout, and the events still playing
// are kept in a static list.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AkCurveInterpolation
{
    AkCurveInterpolation_Linear
}

public enum AkActionOnEventType
{
    AkActionOnEventType_Stop,
    AkActionOnEventType_Pause,
    AkActionOnEventType_Resume
}

/// <summary>
/// One posted event: the playing id PostEvent returned, the event name and the object it plays on
/// (null for none).
/// </summary>
public class AkPlayingEvent
{
    public uint PlayingId;
    public string EventName;
    public GameObject GameObject;
}

public static class AkSoundEngine
{
    /// <summary>The posted events not stopped yet. Nothing ends by itself, since there is no sound.</summary>
    public static readonly List<AkPlayingEvent> Playing = new List<AkPlayingEvent>();

    private static uint lastPlayingId;

    public static uint PostEvent(string eventName, GameObject gameObject)
    {
        AkPlayingEvent playing = new AkPlayingEvent { PlayingId = ++lastPlayingId, EventName = eventName, GameObject = gameObject };
        Playing.Add(playing);
        Print("post " + eventName + " on " + NameOf(gameObject));
        return playing.PlayingId;
    }

    public static void StopPlayingID(uint playingId)
    {
        StopPlayingID(playingId, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
    }

    public static void StopPlayingID(uint playingId, int transitionDuration, AkCurveInterpolation curve)
    {
        AkPlayingEvent playing = Playing.Find(p => p.PlayingId == playingId);
        if (playing != null)
        {
            Playing.Remove(playing);
            Print("stop " + playing.EventName + " on " + NameOf(playing.GameObject) + " fade " + transitionDuration + " ms");
        }
    }

    /// <summary>
    /// Stops, pauses or resumes every playing instance of the event on the object (on every
    /// object when it is null).
    /// </summary>
    public static void ExecuteActionOnEvent(string eventName, AkActionOnEventType action, GameObject gameObject, int transitionDuration, AkCurveInterpolation curve)
    {
        List<AkPlayingEvent> matches = Playing.FindAll(p => p.EventName == eventName && (gameObject == null || ReferenceEquals(p.GameObject, gameObject)));
        if (action == AkActionOnEventType.AkActionOnEventType_Stop)
        {
            matches.ForEach(p => Playing.Remove(p));
        }
        string verb = action == AkActionOnEventType.AkActionOnEventType_Stop ? "stop" : action == AkActionOnEventType.AkActionOnEventType_Pause ? "pause" : "resume";
        Print(verb + " " + eventName + " on " + NameOf(gameObject) + " fade " + transitionDuration + " ms (" + matches.Count + " playing)");
    }

    public static void SetSwitch(string switchGroup, string switchState, GameObject gameObject)
    {
        Print("switch " + switchGroup + " = " + switchState + " on " + NameOf(gameObject));
    }

    public static void SetRTPCValue(string rtpcName, float value)
    {
        SetRTPCValue(rtpcName, value, null);
    }

    public static void SetRTPCValue(string rtpcName, float value, GameObject gameObject)
    {
        Print("rtpc " + rtpcName + " = " + value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " on " + NameOf(gameObject));
    }

    private static string NameOf(GameObject gameObject)
    {
        return gameObject != null ? gameObject.name : "global";
    }

    private static void Print(string line)
    {
        Console.WriteLine("[audio] " + line);
    }
}

/// <summary>
/// A sound set up on an object in the editor: HandleEvent posts its event on the given object, and
/// Stop stops what it posted.
/// </summary>
public class AkAmbient : MonoBehaviour
{
    public string eventName;

    // Made on first use, so copies of a prefab do not share the prefab's list.
    [NonSerialized]
    private List<uint> playingIds;

    public void HandleEvent(GameObject in_gameObject)
    {
        if (playingIds == null)
        {
            playingIds = new List<uint>();
        }
        playingIds.Add(AkSoundEngine.PostEvent(eventName, in_gameObject));
    }

    public void Stop(int transitionDuration)
    {
        Stop(transitionDuration, AkCurveInterpolation.AkCurveInterpolation_Linear);
    }

    public void Stop(int transitionDuration, AkCurveInterpolation curveInterpolation)
    {
        if (playingIds == null)
        {
            return;
        }
        foreach (uint playingId in playingIds)
        {
            AkSoundEngine.StopPlayingID(playingId, transitionDuration, curveInterpolation);
        }
        playingIds.Clear();
    }
}
