/*
 * Runs the profile selection screen. At Start it loads existing profiles; when there are none it
 * opens the name editor on desktop or creates a default-named profile on mobile. Profiles appear
 * as buttons whose label is the profile name, and the selected profile is found by matching that
 * label and tinted with selectColor. Creating, selecting and deleting go through ProfilerSystems,
 * ProfilerCreator and ProfilerLoader, after which SetProfileButtons refreshes the buttons. The
 * name editor's OK button is recomputed from the input text, which is also stripped of banned
 * characters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GUI_Profiler : MonoBehaviour
{

    [SerializeField]
    GameObject EditProfileWindow;
    [SerializeField]
    Text WellcomeText, ClickMeText, SureDeleteText;
    /// <summary>
    /// Parallel arrays: ProfileName[i] is a button and ProfileNameText[i] its label;
    /// SetProfileButtons indexes the labels using the buttons' length, so ProfileNameText must be
    /// at least as long.
    /// </summary>
    [SerializeField]
    Button[] ProfileName = new Button[6];
    [SerializeField]
    Text[] ProfileNameText = new Text[6];
    [SerializeField]
    GameObject EditName, NameExsist, NameNull;
    [SerializeField]
    InputField EditNameField;
    [SerializeField]
    GameObject SureDelete;
    [SerializeField]
    Color selectColor, normalColor;
    [SerializeField]
    Text btn_OkText;
    [SerializeField]
    GUI_ButtonState buttonOk, buttonAdd,buttonCreateNameCancel;
    /// <summary>
    /// Characters removed from the name field; SetEditNameOkButtonState removes only the first
    /// match on each call.
    /// </summary>
    [SerializeField]
    char[] banedSymbols;


    void Start()
    {
        if (ProfilerSystems.HasProfiles())
        {
            // If loading the existing data throws, a new header and a default-named profile are
            // created and loading is retried; an exception from the retry is not caught here.
            try
            {
                ProfilerLoader.LoadAllData();
            }
            catch
            {
                ProfilerPreload.CreateHeaderFile();
                ProfilerCreator.CreateProfile(Localizator.GetText("title_txt_hello_default_name"));
                ProfilerLoader.LoadAllData();
            }
            SetProfileButtons();
        }
        else
        {
            if (!Status.isMobile)
                StartCoroutine(ShowEditName());
            else
            {
                ProfilerCreator.CreateProfile(Localizator.GetText("title_txt_hello_default_name"));
                ProfilerLoader.LoadAllData();
            }
        }
        LVL.gate.SetLevelWay(LVL.gate.LevelSelect);
        SetWellcomeText();
    }

    void SetProfileButtons()
    {
        // Sized to the button count so SetProfileNames fills one slot per button; a null slot
        // hides its button.
        string[] profileList = new string[ProfileName.Length];
        ProfilerSystems.SetProfileNames(ref profileList);

        for (int i = 0; i < profileList.Length; i++)
        {
            if (profileList[i] != null)
            {
                ProfileName[i].gameObject.SetActive(true);
                ProfileNameText[i].text = profileList[i];

            }
            else
            {
                ProfileName[i].gameObject.SetActive(false);

            }
        }
        SetWellcomeText();
        MarkSelectProfile();
    }
    void SetWellcomeText()
    {
        WellcomeText.text = Localizator.GetRegexText("title_txt_hello_profile", "%s", "" + ProfilerData.selectProfile);
        ClickMeText.text = Localizator.GetText("title_txt_profile_change");
    }
    void MarkSelectProfile()
    {
        for (int i = 0; i < ProfileNameText.Length; i++)
        {
            // Selection is matched by name text, which works because Create refuses a name that
            // already exists.
            ProfileNameText[i].color = ProfileNameText[i].text == ProfilerData.selectProfile ? selectColor : normalColor;
        }
    }
    public void EditProfile(bool value)
    {
        EditProfileWindow.SetActive(value);
        // Opening refreshes the add button; closing reloads through ProfilerLoader, saves the file
        // and rebuilds the greeting for the now selected profile.
        if(value)
        {
            SetProfileAddButtonState();
            AudioManager.gate.PlaySound(AudioKeys.click);            
        }
        if (value == false)
        {
            ProfilerLoader.LoadAllData();
            ProfilerSaver.SaveFile();
            SetWellcomeText();
        }
    }
    public void SelectProfile(int i)
    {
        ProfilerSystems.SetSelectProfile(ProfileNameText[i].text);
        MarkSelectProfile();
    }
    public void CreateShow(bool b)
    {
        // Does nothing while selectProfile is empty, so without a selected profile the editor
        // cannot be opened or cancelled through here; ShowEditName disables the cancel button in
        // that case as well.
        if (ProfilerData.selectProfile != string.Empty)
            if (b)
            {
                StartCoroutine(ShowEditName());
            }
            else
            {
                ProfilerLoader.LoadAllData();
                SetProfileAddButtonState();
                EditName.SetActive(false);
            }
    }
    void Update()
    {
        // The Submit input acts as OK while the name editor is shown; Create itself still rejects
        // empty or duplicate names.
        if (EditName.activeInHierarchy && Input.GetButtonDown("Submit"))
        {
            Create();
        }
        btn_OkText.color = new Color(255, 255, 255, 255);
        // Re-tinted every frame, so the highlight follows any change of selection.
        MarkSelectProfile();
    }
    public void Create()
    {
        // An empty or already existing name is ignored silently, and the editor stays open.
        if (ProfilerSystems.IsExsistProfile(EditNameField.text) || EditNameField.text.Length < 1) return;
        ProfilerCreator.CreateProfile(EditNameField.text);
        SetProfileButtons();
        CreateShow(false);
    }
    void SetProfileAddButtonState()
    {
        // Add is enabled only while there are fewer profiles than buttons; e.g. 5 profiles and 6
        // buttons enable it, and 6 profiles disable it.
        if (ProfilerSystems.GetProfileCount() < ProfileName.Length)
        {
            buttonAdd.OnEnable();
        }
        else buttonAdd.OnDisable();
    }
    public void SetEditNameOkButtonState()
    {
        // Only the first banned character goes per call; e.g. with '#' banned, "a#b#" becomes
        // "ab#", and a further call removes the next one.
        int index = EditNameField.text.IndexOfAny(banedSymbols);
        if(index >=0 ) EditNameField.text = EditNameField.text.Remove(index, 1);
        if (ProfilerSystems.IsExsistProfile(EditNameField.text) || EditNameField.text.Length < 1)
        {
            buttonOk.OnDisable();
        }
        else buttonOk.OnEnable();
    }
    /// <summary>
    /// The field is cleared and activated, and one frame later the default name is filled and the
    /// caret is put at its end. The cancel button is usable only when a profile is already
    /// selected.
    /// </summary>
    IEnumerator ShowEditName()
    {
        EditName.SetActive(true);
        EditNameField.text = string.Empty;
        EditNameField.ActivateInputField();
        yield return null;
        EditNameField.text = Localizator.GetText("title_txt_hello_default_name");
        SetEditNameOkButtonState();
        EditNameField.caretPosition = EditNameField.text.Length;
        if (ProfilerData.selectProfile != string.Empty)
        {
            buttonCreateNameCancel.OnEnable();
        }
        else buttonCreateNameCancel.OnDisable();
    }
    public void ResetLVL()
    {
        LVL.gate.WordFirstEnter = true;
    }
    public void DeleteShow(bool b)
    {
        if (b == false)
        {
            SetProfileAddButtonState();
        }
        SureDelete.SetActive(b);
        // The prompt is rebuilt from the currently selected profile name even when the dialog is
        // being hidden.
        SureDeleteText.text = Localizator.GetText("profiles_dlg_delete") + "\n" + ProfilerData.selectProfile + "?";
    }
    public void Delete()
    {
        // The current profile is removed before a new selection is set. With no profiles left the
        // name editor opens; otherwise the data is reloaded before the buttons refresh and
        // everything is saved.
        ProfilerSystems.DeleteCurrentProfile();
        ProfilerSystems.SetSelectProfile();
        if (!ProfilerSystems.HasProfiles())
        {
            StartCoroutine(ShowEditName());
        }
        else ProfilerLoader.LoadAllData();
        SetProfileButtons();
        DeleteShow(false);
        ProfilerSaver.SaveAll();
    }
}
