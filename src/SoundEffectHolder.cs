/*
 * Keeps an object's Wwise AkAmbient events: five fixed ones plus a by-name table of custom ones,
 * each played on this GameObject through HandleEvent. Every play and stop call goes through
 * PlaySound or StopSound, which skip null entries, so Inspector fields left unassigned make no
 * sound and raise no error.
 */
using UnityEngine;

namespace Garnorex.KebabWorld
{
    public class SoundEffectHolder : MonoBehaviour
    {
        public AkAmbient itemPlaced;
        public AkAmbient itemTaken;
        public AkAmbient itemBurnedEffect;
        public AkAmbient itemPreparationEffect;
        public AkAmbient itemPrepared;

        /// <summary>
        /// Further sounds by name, e.g. "cut" and "turn" of the doner machine.
        /// </summary>
        public SerializableDictionary<string, AkAmbient> customSounds = new SerializableDictionary<string, AkAmbient>();

        public void PlaySound(AkAmbient sound)
        {
            if (sound != null)
            {
                sound.HandleEvent(gameObject);
            }
        }

        public void StopSound(AkAmbient sound)
        {
            if (sound != null)
            {
                // Zero is the transition time, so the event stops without a fade.
                sound.Stop(0);
            }
        }

        public void PlayCustomSound(string soundName)
        {
            AkAmbient sound;
            // An unknown name plays nothing.
            if (customSounds.TryGetValue(soundName, out sound))
            {
                PlaySound(sound);
            }
        }

        public void StopSounds()
        {
            StopSound(itemPlaced);
            StopSound(itemTaken);
            StopSound(itemBurnedEffect);
            StopSound(itemPreparationEffect);
            StopSound(itemPrepared);
            // The custom table is stopped too, so StopSounds silences every event this holder
            // knows.
            foreach (AkAmbient sound in customSounds.Values)
            {
                StopSound(sound);
            }
        }
    }
}
