/*
 * The start: does the engine's host part. It registers the scenes' builders, loads the first scene,
 * and turns each command line (from a script file or standard input) into the player's input and
 * frames of the engine's loop. See README.md for the commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null, board = "griddle", script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--board") board = args[++i];
                else script = args[i];
            }
            Boot(data, board);
            using (TextReader input = script == null ? Console.In : File.OpenText(script))
            {
                string line;
                while (!Engine.HasQuit && (line = input.ReadLine()) != null)
                    Command(line);
            }
            return 0;
        }

        /// <summary>Sets the data folder (default: the checkout's src/), registers the scenes and loads the first.</summary>
        public static void Boot(string data, string board)
        {
            Application.dataPath = Path.GetFullPath(data ?? DefaultData());
            MenuScenes.Register();
            LevelScenes.Register(board);
            Engine.Start(MenuScenes.First);
        }

        static string DefaultData()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj")))
                    return Path.Combine(d.FullName, "src");
            return Path.Combine(Directory.GetCurrentDirectory(), "src");
        }

        /// <summary>Runs one command line.</summary>
        public static void Command(string line)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            try
            {
                switch (w[0])
                {
                    case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "click": Click(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
                    case "pointer": Pointer(w[1], w[2]); break;
                    case "mouse": Mouse(int.Parse(w[2]), w[1] == "down", Obj(w[3])); break;
                    case "drag": Drag(int.Parse(w[1]), w.Skip(2).Select(Obj).ToArray()); break;
                    case "wheel": Wheel(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "pinch": Pinch(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                    case "type": Type(w[1], string.Join(" ", w.Skip(2))); break;
                    case "show": Console.Write(w.Length > 1 ? ShowOne(Obj(w[1].Split('/')[0])) : Show()); break;
                    case "board": Console.Write(LevelScenes.Board()); break;
                    case "focus": Engine.Focus(w[1] == "on"); Engine.Frame(); break;
                    case "quit": Application.Quit(); Engine.Frame(); break;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (HostError e)
            {
                Console.WriteLine(e.Message);
            }
        }

        class HostError : Exception
        {
            public HostError(string message) : base(message) { }
        }

        /// <summary>A live GameObject by name, an active one first.</summary>
        public static GameObject Obj(string name)
        {
            // A name with spaces is written without them (the Griddle cell "X=3; Y=4" is X=3;Y=4);
            // NAME@N is the N-th live object of that name (two mini-game cards share a name).
            int nth = 0, at = name.LastIndexOf('@');
            if (at > 0 && int.TryParse(name.Substring(at + 1), out nth)) name = name.Substring(0, at);
            var all = Engine.Live.Where(g => g.name == name || g.name.Replace(" ", "") == name).ToList();
            if (nth > 0) return all.Skip(nth - 1).FirstOrDefault() ?? throw new HostError("no object " + name + "@" + nth);
            return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault() ?? throw new HostError("no object " + name);
        }

        /// <summary>TARGET: a component type (its live instance) or OBJECT/Type.</summary>
        public static Component Find(string target)
        {
            int s = target.LastIndexOf('/');
            string obj = s < 0 ? null : target.Substring(0, s), type = target.Substring(s + 1);
            var all = Engine.Live.Where(g => obj == null || g.name == obj)
                .SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == type).ToList();
            return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault() ?? throw new HostError("no " + target);
        }

        static void Click(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            // OBJECT/GameObject.SetActive False: a button wired to the object itself (a window's close button).
            object c = target.Substring(0, dot).EndsWith("/GameObject") ? Obj(target.Substring(0, target.LastIndexOf('/', dot))) : Find(target.Substring(0, dot));
            if (c is Component comp && !comp.gameObject.activeInHierarchy) throw new HostError(target + " is not on screen");
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == target.Substring(dot + 1) && x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? throw new HostError("no method " + target);
            object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            Engine.Frame();
        }

        static object Convert(string s, System.Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, s);
            return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static void Pointer(string what, string target)
        {
            GameObject go = target.Contains('/') ? Find(target).gameObject : Obj(target);
            var e = new PointerEventData { position = Input.mousePosition, pointerEnter = go, pointerPress = go };
            foreach (var c in go.GetComponents<Component>())
            {
                try
                {
                    if (what == "down" && c is IPointerDownHandler d) d.OnPointerDown(e);
                    if (what == "up" && c is IPointerUpHandler u) u.OnPointerUp(e);
                    if (what == "enter" && c is IPointerEnterHandler n) n.OnPointerEnter(e);
                    if (what == "exit" && c is IPointerExitHandler x) x.OnPointerExit(e);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            Engine.Frame();
        }

        /// <summary>The pointer over an object; over a ScreenPoint it also moves to that point of the screen.</summary>
        static void Over(GameObject go)
        {
            Engine.Hover = go;
            var point = go.GetComponent<ScreenPoint>();
            if (point != null) Input.mousePosition = new Vector3(point.at.x, point.at.y, 0);
        }

        /// <summary>The mouse wheel turned for one frame (Input.GetAxis("Mouse ScrollWheel")).</summary>
        static void Wheel(float delta)
        {
            Input.SetAxis("Mouse ScrollWheel", delta);
            Engine.Frame();
            Input.SetAxis("Mouse ScrollWheel", 0);
            Engine.Frame();
        }

        /// <summary>Two fingers on the screen's middle row moving DELTA pixels further apart (negative: closer) over ten frames, then lifted.</summary>
        static void Pinch(float delta)
        {
            const int frames = 10;
            float from = Math.Max(100, 100 - delta), step = delta / frames / 2;
            for (int i = 1; i <= frames; i++)
            {
                float half = (from + delta * i / frames) / 2;
                Input.SetTouches(new[]
                {
                    new Touch { position = new Vector2(683 - half, 384), deltaPosition = new Vector2(-step, 0) },
                    new Touch { position = new Vector2(683 + half, 384), deltaPosition = new Vector2(step, 0) },
                });
                Engine.Frame();
            }
            Input.SetTouches(null);
            Engine.Frame();
        }

        static void Mouse(int button, bool down, GameObject over)
        {
            Over(over);
            Engine.Frame();
            Input.SetMouseButton(button, down);
            Engine.Frame();
        }

        static void Drag(int button, GameObject[] path)
        {
            Mouse(button, true, path[0]);
            foreach (var go in path.Skip(1))
            {
                Over(go);
                Engine.Frame();
            }
            Input.SetMouseButton(button, false);
            Engine.Frame();
        }

        static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            Engine.Frame();
            Input.SetKey(key, false);
            Engine.Frame();
        }

        static void Type(string target, string text)
        {
            int dot = target.LastIndexOf('.');
            Component c = Find(target.Substring(0, dot));
            var f = c.GetType().GetField(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new HostError("no field " + target);
            ((InputField)f.GetValue(c)).text = text;
            Engine.Frame();
        }

        static string Show()
        {
            var sb = new StringBuilder("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n");
            foreach (var go in Engine.Live.Where(g => g.activeInHierarchy))
            {
                if (go.GetComponent<Window>() != null) sb.Append("window: " + go.name + "\n");
                string s = Describe(go);
                if (s.Length > 0) sb.Append("  " + go.name + s + "\n");
            }
            foreach (var label in GUI.labels) sb.Append("gui: " + label + "\n");
            return sb.ToString();
        }

        static string ShowOne(GameObject go)
        {
            var sb = new StringBuilder(go.name + (go.activeInHierarchy ? "" : " (hidden)") + ": "
                + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)) + Describe(go)
                + " at (" + go.transform.localPosition.x.ToString("0") + ", " + go.transform.localPosition.y.ToString("0") + ")\n");
            for (int i = 0; i < go.transform.childCount; i++)
            {
                var child = go.transform.GetChild(i).gameObject;
                sb.Append("  " + child.name + (child.activeSelf ? "" : " (hidden)") + Describe(child) + "\n");
            }
            return sb.ToString();
        }

        /// <summary>What an object shows: texts, sprites, toggles, sliders and the sound it plays.</summary>
        static string Describe(GameObject go)
        {
            var sb = new StringBuilder();
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Text t && t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text)) sb.Append(" \"" + t.text + "\"");
                if (c is TMPro.TMP_Text tm && tm.enabled && !string.IsNullOrEmpty(tm.text)) sb.Append(" \"" + tm.text + "\"");
                if (c is TextMesh m && !string.IsNullOrEmpty(m.text)) sb.Append(" \"" + m.text + "\"");
                if (c is Image i && i.enabled && i.sprite != null && i.color.a > 0)
                    sb.Append(" [" + i.sprite.name + (i.fillAmount < 1 ? " " + i.fillAmount.ToString("0.00") : "") + (i.color.a < 1 ? " alpha " + i.color.a.ToString("0.00") : "") + "]");
                if (c is SpriteRenderer r && r.enabled && r.sprite != null) sb.Append(" [" + r.sprite.name + "]");
                if (c is Toggle g) sb.Append(g.isOn ? " (on)" : " (off)");
                if (c is InputField f) sb.Append(" [input \"" + f.text + "\"]");
                if (c is Slider s) sb.Append(" = " + s.value.ToString("0.00"));
                if (c is AudioSource a && a.isPlaying && a.clip != null) sb.Append(" playing " + a.clip.name + " at " + a.volume.ToString("0.00"));
            }
            return sb.ToString();
        }
    }
}
