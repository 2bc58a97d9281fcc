/*
 * Plays background music as a single instance in the level, dialogue and mini-game scenes,
 * chaining random clips back to back. The object survives scene loads only while the current level
 * is one of those three and destroys itself on any other sceneLoaded. Volume follows
 * Options.MusicVolume except while the window has lost focus.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Audio_GriddleMusick : MonoBehaviour
{
	public static Audio_GriddleMusick gate;
	public AudioClip[] Clips;
	public AudioSource MainTeme;
	
	private bool mute;

	private void Awake()
	{
		// A live instance already exists, so this copy removes itself and the music carries on
		// uninterrupted.
		if (gate != null && gate.gameObject != null)
		{
			Destroy(gameObject);
			return;
		}
		gate = this;

		if (LevelValid())
		{
			DontDestroyOnLoad(transform.gameObject);
		}
	}

	private void Start()
	{
		MainTeme.volume = Options.MusicVolume;

		PlayRandomClip();
	}

	private void Update()
	{
		if(MainTeme.volume != Options.MusicVolume && !mute)
		{
			MainTeme.volume = Options.MusicVolume;
		}
	}

	private bool LevelValid()
	{
		string scene = LVL.gate.CurrentLevel;
		return scene == Scenes.level || scene == Scenes.dialogue || scene == Scenes.miniGame;
	}

	/// <summary>
	/// Проигрывание случайного трека(без повторений)
	/// </summary>
	private void PlayRandomClip()
	{
		int value = Random.Range(0, Clips.Length);
		// A roll equal to the current clip is retried, so with clips [A, B, C] and B playing, a
		// roll of B picks again; with one clip it simply repeats.
		if (MainTeme.clip != Clips[value] || Clips.Length == 1)
		{
			MainTeme.clip = Clips[value];
			Invoke("PlayRandomClip", MainTeme.clip.length);
			MainTeme.Play();
		}
		else PlayRandomClip();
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
		if (LevelValid())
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
