using UnityEngine.SceneManagement;
using UnityEngine;

public class Audio_MainMusick : MonoBehaviour
{
    public static Audio_MainMusick gate;
	public AudioClip[] Clips;
	public AudioSource MainTeme;

	public int clip;
	
	private bool mute;

	private void Awake()
	{
		gate = this;

		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		MainTeme.volume = Options.MusicVolume;

		PlayNextClip();
	}

	private void Update()
	{
		if(MainTeme.volume != Options.MusicVolume && !mute)
		{
			MainTeme.volume = Options.MusicVolume;
		}
	}

	private void PlayNextClip()
	{
		if (clip >= Clips.Length) {
			clip = 0;
		}

		MainTeme.clip = Clips [clip];
		MainTeme.Play ();
		
		Invoke ("PlayNextClip", MainTeme.clip.length);

		clip++;
	}

	/// <summary>
	///Mute Sound Application.isFocused == false
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		MainTeme.volume = focus ? Options.MusicVolume : 0;
		mute = !focus;
	}

	public void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		string level = LVL.gate.CurrentLevel;
		// The Loader scene that holds the music counts too: its own load raises sceneLoaded after
		// Awake and OnEnable, so without it the music would go before it ever played.
		if (level == Scenes.loader || level == Scenes.map || level == Scenes.mainMenu || level == Scenes.trophies)
		{
			return;
		}
		Destroy(gameObject);
	}

	private void OnEnable()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	private void OnDisable()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
}
