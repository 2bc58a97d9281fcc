/*
 * Scene references for the tutorial overlay (arrows, hand and mouse pointers, text, hiders,
 * panels), plus per-slide settings and the static state the grid reads while a tutorial runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Data : MonoBehaviour {

	public Transform[] arrows;
	public RectTransform[] arrowsUI;
	public Text text;
	public GameObject[] hiders = new GameObject[4];
	public GameObject tutorialUI;
	public GameObject tutorialSprites;
	public GameObject tutorialSpritesUI;
	public GameObject tutorialSkiper;
	public GameObject ok;
	public Transform hand;
	public Transform mouse;
	public Transform mouse2;
	public SpriteRenderer mouseRender;
	public Sprite[] mouseSprites;
	public GameObject shop;
}

[System.Serializable]
public class Tutorial_Settings {
	public string textKey;
	public bool okButton;
	public Arrow[] A;
	public int sqrt = 10;
	public bool[,] okAvaliable;
	public bool[] OkAvaliable = new bool[100];
	public bool[,] crossAvaliable;
	public bool[] CrossAvaliable = new bool[100];
	public bool[,] avaliable;
	public bool[] Avaliable = new bool[100];
	public bool[] offHider = new bool[4];

	/// <summary>
	/// Unpacks the flat inspector arrays into sqrt × sqrt grids in row-major order: cell [i,j]
	/// comes from index j + i·sqrt, so [2,3] comes from 23. Each flat array needs at least sqrt²
	/// entries.
	/// </summary>
	public void fToArray () {
		okAvaliable = new bool[sqrt, sqrt];
		crossAvaliable = new bool[sqrt, sqrt];
		avaliable = new bool[sqrt, sqrt];
		for (int i = 0; i < sqrt; i++) {
			for (int j = 0; j < sqrt; j++) {
				okAvaliable[i,j] = OkAvaliable[j+i*sqrt];
				crossAvaliable[i,j] = CrossAvaliable[j+i*sqrt];
				avaliable[i,j] = Avaliable[j+i*sqrt];
			}
		}
	}
}

[System.Serializable]
public class Arrow {
	public Vector3[] arrowPoints;
	public Vector2[] arrowUIPoints;
}

/// <summary>
/// Static, so it outlives scenes: slide scripts replace its grids with the current slide's, and
/// fTutorialEnd sets every ok and cross entry back to true.
/// </summary>
public static class Tutorial_Static {
	public static bool enable;
	public static bool[,] okAvaliable  = new bool[10,10];
	public static bool[,] crossAvaliable = new bool[10,10];
	public static bool[,] avaliable = new bool[10,10];
	public static int paintedPoints = 0;
	public static int selectedCell = 0;
	public static bool enableZoom = true;
}
