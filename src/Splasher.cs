/*
 * Shows splash images one at a time, fading each in, holding it about HIDE_TIME seconds and fading
 * it out, and then loads the loader scene. If a logo folder exists beside the game data, the
 * splash1 to splash3 png or jpg files in it replace the first images in turn and count is how many
 * were found. Otherwise, or when none is found, count is defaultSplashes and the serialized images
 * are used. Hide and Show schedule each other through Invoke, and any key press skips ahead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splasher : MonoBehaviour {

    [SerializeField] private Image[] splash = new Image[3];
    [SerializeField] private RectTransform[] splashRect = new RectTransform[3];
    [SerializeField] private int defaultSplashes;

    private int show = 0;
    private float[] splashTarget;

    private const float SHOW_TIME = 1;
    private const float HIDE_TIME = 3;

    private bool isStarted;
    private int count;

    IEnumerator Start() 
    {
        if (Directory.Exists(Application.dataPath + "/../logo"))
        {
            for (int i = 0; i < splash.Length; i++)
            {
                string way = Application.dataPath + "/../logo/splash" + (i + 1) + ".png";
                string way2 = Application.dataPath + "/../logo/splash" + (i + 1) + ".jpg";
                // png is preferred over jpg; an empty path means neither file exists, and the slot
                // is skipped.
                string curWay = File.Exists(way) ? way : File.Exists(way2) ? way2 : string.Empty;

                if (curWay == string.Empty)
                {
                    continue;
                }

                WWW www = new WWW("file:///" + curWay);
                // Waits for the file read to finish before the texture is used.
                yield return www;
                // The sprite covers the whole texture with a bottom-left pivot, and its rect is
                // resized to the texture's pixel size.
                splash[count].sprite = Sprite.Create(www.texture, 
                    new Rect(0.0f, 0.0f, www.texture.width, www.texture.height), 
                    new Vector2(0.0f, 0.0f), 10.0f);
                splashRect[count].sizeDelta = new Vector2(www.texture.width, www.texture.height);

                count++;
            }

            if (count == 0) count = defaultSplashes;
            splashTarget = new float[count];
            splashTarget[0] = 1;

            Invoke("Hide", HIDE_TIME);

            isStarted = true;
        }
        else
        {
            count = defaultSplashes;

            splashTarget = new float[count];
            splashTarget[0] = 1;

            Invoke("Hide", HIDE_TIME);

            isStarted = true;
        }
    }

    void Update()
    {
        if (!isStarted)
        {
            return;
        }

        // Alpha moves toward its target by at most one per second, so a full fade takes one
        // second, the same as the SHOW_TIME gap before the next splash.
        for (int i = 0; i < count; i++)
        {
            splash[i].color = new Color(1, 1, 1, Mathf.MoveTowards(splash[i].color.a, splashTarget[i], Time.deltaTime));
        }

        // A key press fades every splash out and moves to the next one at once, in place of the
        // scheduled Hide or Show; pressing during the last splash loads the loader scene.
        if (Input.anyKeyDown)
        {
            for (int i = 0; i < count; i++)
            {
                splashTarget[i] = 0;
            }

            CancelInvoke();
            Show();
        }
    }

    private void Hide()
    {
        for (int i = 0; i < count; i++)
        {
            splashTarget[i] = 0;
        }

        Invoke("Show", SHOW_TIME);
    }

    private void Show()
    {
        show++;

        // show counts the splashes shown so far. With count 2, the first call shows splash 1 and
        // the second call, at show 2, loads the loader scene.
        if (show >= count)
        {
            SceneManager.LoadScene(Scenes.loader);
        }
        else
        {
            splashTarget[show] = 1;

            Invoke("Hide", HIDE_TIME);
        }
    }
}
