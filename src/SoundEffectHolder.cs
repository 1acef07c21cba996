using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// The sounds of one item or station, each an AkAmbient set up in the prefab. Any of them may
    /// be left empty; playing or stopping an empty one does nothing.
    /// </summary>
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

        /// <summary>
        /// Plays the sound on this object.
        /// </summary>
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
                sound.Stop(0);
            }
        }

        public void PlayCustomSound(string soundName)
        {
            AkAmbient sound;
            if (customSounds.TryGetValue(soundName, out sound))
            {
                PlaySound(sound);
            }
        }

        /// <summary>
        /// Stops every sound of the holder.
        /// </summary>
        public void StopSounds()
        {
            StopSound(itemPlaced);
            StopSound(itemTaken);
            StopSound(itemBurnedEffect);
            StopSound(itemPreparationEffect);
            StopSound(itemPrepared);
            foreach (AkAmbient sound in customSounds.Values)
            {
                StopSound(sound);
            }
        }
    }
}
