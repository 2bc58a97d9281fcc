/*
 * Plays short sound effects by key from a pool of audio sources, reachable through the static gate
 * and kept across scene loads. At start it tries to replace each bundled clip with a same-named
 * .ogg file from a Sounds folder beside the data path. PlaySound looks the key up in soundsUse and
 * hands the clip to the first suitable source. AudioKeys gives short aliases for AudioKey values.
 */
using TMPro;
using UnityEngine;
using System.IO;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioSound[] soundsUse = default;
    [SerializeField] private AudioSource[] sourcesUse = default;

    public static AudioManager gate;

    private void Awake()
    {
        // Each Awake overwrites gate, so the most recently awakened instance is the one callers
        // reach.
        gate = this;
        DontDestroyOnLoad(gameObject);
    }

    private System.Collections.IEnumerator Start()
    {
        if (Directory.Exists(Application.dataPath + "/../Resources/Sounds"))
        {
            for (int i = 0; i < soundsUse.Length; i++)
            {
                // The file name comes from the bundled clip's name; each load is awaited before
                // the next one starts.
                string way = Application.dataPath + "/../Resources/Sounds/" + soundsUse[i].clip.name + ".ogg";
                WWW www = new WWW("file:///" + way);
                yield return www;
                try
                {
                    // On a load error or an exception the bundled clip is kept.
                    if (string.IsNullOrEmpty(www.error))
                        soundsUse[i].clip = www.GetAudioClip();
                }
                catch
                { }
            }
        }
    }

    public void PlaySound(AudioKey key)
    {
        PlaySound(GetClip(key));
    }

    /// <summary>
    /// Returns the first entry whose key matches; an unknown key is logged and yields null, which
    /// PlaySound then ignores.
    /// </summary>
    AudioClip GetClip(AudioKey key)
    {
        foreach (var item in soundsUse)
        {
            if (item.key == key)
            {
                return item.clip;
            }
        }
        Debug.Log("Sound '" + key + "' Not Found");
        return null;
    }

    private void PlaySound(AudioClip clip)
    {
        if (clip == null)
            return;

        for (int i = 0; i < sourcesUse.Length; i++)
        {

            // A source is reused if it already holds this clip, restarting it even mid-play, or if
            // it is idle; with [A playing click, B idle], click restarts on A. If every source
            // plays another clip, the sound is dropped.
            if (sourcesUse[i].clip == clip || sourcesUse[i].isPlaying == false)
            {
                sourcesUse[i].clip = clip;
                sourcesUse[i].volume = Options.SoundVolume;
                sourcesUse[i].Play();
                break;
            }
        }
    }
}

public struct AudioKeys
{
    public static AudioKey click => AudioKey.sound_click_btn;
    public static AudioKey slider => AudioKey.options_sounds_slider;
    public static AudioKey items => AudioKey.sound_select_items;
    public static AudioKey fullbonus => AudioKey.game_sound_fullbonus;
    public static AudioKey filled => AudioKey.game_sound_filled_click;
    public static AudioKey hint => AudioKey.game_sound_hint;
    public static AudioKey crossedOut => AudioKey.game_sound_crossed_out;
    public static AudioKey errors => AudioKey.gui_sound_errors;
    public static AudioKey hintFly => AudioKey.gui_sound_hint_fly;
    public static AudioKey coinFly => AudioKey.game_sound_coins_fly;
    public static AudioKey livesNo => AudioKey.game_freemium_sound_lives_no;
    public static AudioKey levelWin => AudioKey.game_sound_level_win;
    public static AudioKey levelTransform => AudioKey.game_sound_level_transform;
    public static AudioKey trophies => AudioKey.achievements_sound_trophies;
    public static AudioKey star => AudioKey.achievements_sound_trophies_star;
    public static AudioKey card => AudioKey.minigame_sound_click_card;
    public static AudioKey dialogClick => AudioKey.dialog_subject_click;
    public static AudioKey dialogKey => AudioKey.dialog_key_click;
}
