/*
 * Binds the options panel's sliders and toggles to the static Options values and shows or hides
 * the main-menu sub-panels. EnableOptions(true) copies the current Options and screen state into
 * the controls and then shows the panel. EnableOptions(false) calls ProfilerSaver.SaveOptions and
 * SaveFile before hiding it. The slider and toggle callbacks write straight back to Options. The
 * sound slider only raises a flag, so Update plays one slider sound when the mouse button is
 * released rather than on every value change.
 */
using UnityEngine.UI;
using UnityEngine;

public class GUI_Option : MonoBehaviour
{

    [SerializeField]
    GameObject optionsGameObject;
    [SerializeField]
    GameObject menuGameObject;
    [SerializeField]
    GameObject helpGameObject;
    [SerializeField]
    GameObject creditsGameObject;
    [SerializeField]
    Slider MusicVolume;
    [SerializeField]
    Slider SoundVolume;
    [SerializeField]
    Toggle SysCursor;
    [SerializeField]
    Toggle FullScreen;
    [SerializeField]
    GameObject FullScrennImage;
    /// <summary>
    /// Set by SoundSliderValueChange and cleared by Update after the sound plays, so a whole drag
    /// of the sound slider yields one sound per mouse release.
    /// </summary>
    bool playSound;



    public void EnableOptions(bool value)
    {
        if (value == true)
        {
            MusicVolume.value = Options.MusicVolume;
            SoundVolume.value = Options.SoundVolume;
            // The fullscreen toggle is filled from the real Screen.fullScreen, not from
            // Options.FullScreen, so it shows the mode actually in use.
            FullScreen.isOn = Screen.fullScreen;
            SysCursor.isOn = Options.GameCursor;
            optionsGameObject.SetActive(true);
        }
        else
        {
            ProfilerSaver.SaveOptions();
            ProfilerSaver.SaveFile();
            optionsGameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Follows Screen.fullScreen every frame, whatever changed it.
        FullScrennImage.SetActive(Screen.fullScreen);

        if (Input.GetMouseButtonUp(0) && playSound)
        {
            AudioManager.gate.PlaySound(AudioKeys.slider);
            playSound= false;
        }
    }
    void FixedUpdate()
    {
        // Resyncs the toggle with the real screen mode at every fixed step, so it cannot stay out
        // of step after a mode change.
        FullScreen.isOn = Screen.fullScreen;
    }

    public void MusicSliderValueChange(float volume)
    {
        Options.MusicVolume= volume;
    }
    public void SoundSliderValueChange(float volume)
    {
        Options.SoundVolume=volume;
        playSound = true;
    }

    public void SetFullScreen(bool value)
    {
        Options.FullScreen=value;
        Options.SetFullScreen();
        // The click plays only while the options panel is active, so a toggle change made while it
        // is hidden, such as EnableOptions filling the toggle before activation, stays silent if
        // this is the toggle's callback.
        if (optionsGameObject.activeInHierarchy)
        AudioManager.gate.PlaySound(AudioKeys.click);
    }
    public void SetCursor(bool mode)
    {
        Options.GameCursor= mode;
        Options.LoadCursor();
        if (optionsGameObject.activeInHierarchy)
        AudioManager.gate.PlaySound(AudioKeys.click);
    }

    #region Main Menu
    public void EnableMenu(bool value)
    {
        menuGameObject.SetActive(value); 
    }
    public void EnableHelp(bool value)
    {
        helpGameObject.SetActive(value);
    }
    public void EnableCredits(bool value)
    {
        creditsGameObject.SetActive(value);
    }
    /// <summary>
    /// Hides only the help and credits panels; the options and menu objects keep their current
    /// state.
    /// </summary>
    public void CloseAll()
    {
        helpGameObject.SetActive(false);
        creditsGameObject.SetActive(false);
    }
    #endregion
}
