/*
 * Plays a comic-style dialogue from one of the Dialogues_Data sets, localizing its pages and
 * enabling background sprites per its flags. Pages advance after the first-frame delay, on any key
 * press unless locked, or on each page's auto-advance timer. After the last page, Finish marks the
 * dialogue as seen, saves, and loads the level or the map.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Dialogues_Controller : MonoBehaviour
{
	[Header("Comics")]
	[SerializeField] private Text showText = default;
	[SerializeField] private Animator anim = default;
	[SerializeField] private float firstFrameDelay = default;
	[SerializeField] private SpriteRenderer[] background = default;
	[SerializeField] private Dialogues_Data[] data = default;

	[HideInInspector]
	public int page;

	[HideInInspector]
	private bool lockScreen;

	[HideInInspector]
	private int index;

	private void Start()
	{
		// The second data set is used only when ReceiptsCount is exactly 5.
		index = LVL.gate.ReceiptsCount == 5 ? 1 : 0;

		data[index].Prepare();
		anim.runtimeAnimatorController = data[index].controller;

		for (int i = 0; i < background.Length; i++)
		{
			background[i].enabled = data[index].background[i];
		}

		Invoke("NextPage", firstFrameDelay);
		// Page 0 text shows at once; the delayed NextPage shows page 0 again and advances page to
		// 1.
		showText.text = data[index].pages[page].text;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Keypad9))
		{
			SceneManager.LoadScene(Scenes.dialogue);
			return;
		}
		if (Input.GetKeyDown(KeyCode.Keypad0))
		{
			Finish();
			return;
		}

		if (Input.anyKeyDown && !lockScreen)
		{
			NextPage();
		}
	}

	private void NextPage()
	{
		// Cancelling a pending auto-advance keeps a key press and the timer from both stepping a
		// page.
		CancelInvoke("NextPage");

		if (page < data[index].pages.Length)
		{
			// Empty text or animation keeps what the previous page showed.
			if (data[index].pages[page].text.Length > 0)
				showText.text = data[index].pages[page].text;

			if (data[index].pages[page].animation.Length > 0)
				anim.Play(data[index].pages[page].animation);

			if (data[index].pages[page].autoClick > 0)
				Invoke("NextPage", data[index].pages[page].autoClick);

			// Stops any earlier lock timer before this page's lock starts; with lockScreen 2 and
			// autoClick 5, keys are ignored for 2 seconds and the page advances by itself at 5.
			StopAllCoroutines();

			if (data[index].pages[page].lockScreen > 0)
				StartCoroutine(LockScreen(data[index].pages[page].lockScreen));
			
			page++;                                                      
		}
		else
		{
			Finish();
		}
	}

	IEnumerator LockScreen(float timeout)
	{
		lockScreen = true;
		yield return new WaitForSeconds(timeout);
		lockScreen = false;
	}

	public void Finish()
	{
		LVL.gate.Dialogues[index] = true;

		ProfilerSaver.SaveDialogues();
		ProfilerSaver.SaveFile();
		ProfilerLevelProgress.SaveLastScene("Null");

		// The last level of the pack leads to the map, any other to the level scene.
		if (LVL.gate.LevelSelect != LVL.gate.LevelsInPack - 1)
			SceneManager.LoadScene(Scenes.level);
		else
			SceneManager.LoadScene(Scenes.map);
	}

	private void OnApplicationQuit()
	{
		ProfilerSaver.SaveLevels();
		ProfilerSaver.SaveFile();
		ProfilerLevelProgress.SaveLastScene("Dialogue");
		Destroy(this);
	}
}

[System.Serializable]
public class Dialogues_Data
{
	public int pack;

	public RuntimeAnimatorController controller;

	public bool[] background;

	public Dialogues_Pages[] pages;

	public void Prepare()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			if (pages[i].key.Length > 0)
			{
				// Empty keys give empty text, which NextPage treats as keeping the previous text.
				pages[i].text = Localizator.GetRegexText(pages[i].key, "%s", " " + ProfilerData.selectProfile);
			}
			else pages[i].text = string.Empty;
		}
	}
}

[System.Serializable]
public class Dialogues_Pages
{
	public string key;

	public string animation;
	[HideInInspector]
	public string text;


	public float lockScreen = 0;

	/// <summary>
	/// Seconds before a page advances by itself; 0 turns this off.
	/// </summary>
	public float autoClick = 5;
}
