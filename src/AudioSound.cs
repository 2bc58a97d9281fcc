using UnityEngine;

/*
 * A sound of AudioManager: its key and its clip.
 */
[System.Serializable]
public class AudioSound
{
    public AudioKey key;
    public AudioClip clip;
}
