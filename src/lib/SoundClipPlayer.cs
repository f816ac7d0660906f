using UnityEngine;

namespace lib
{
    /// <summary>
    /// Plays the clip of every SoundClipEvent on this object's AudioSource.
    /// </summary>
    public class SoundClipPlayer : MonoBehaviour
    {
        void OnEnable()
        {
            EventManager.Instance.AddListener<SoundClipEvent>(PlayClip);
        }

        void OnDisable()
        {
            EventManager.Instance.RemoveListener<SoundClipEvent>(PlayClip);
        }

        void PlayClip(SoundClipEvent soundClipEvent)
        {
            GetComponent<AudioSource>().clip = soundClipEvent.audioClip;
            GetComponent<AudioSource>().Play();
        }
    }
}
