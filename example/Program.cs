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

        /// <summary>Presses the button on screen wired to TARGET.METHOD [ARG], one in an open window before one behind it, then the one wired to that call alone if there is one: all of its calls run, as a press does.</summary>
        static void Click(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            string who = target.Substring(0, dot), method = target.Substring(dot + 1);
            var buttons = Engine.Live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
                .Where(b => b != null && Kit.Calls(b).Any(c => Wired(c, who, method, arg))).ToList();
            if (buttons.Count == 0) throw new HostError("click " + target + ": no button on screen is wired to it");
            var inWindow = buttons.Where(InWindow).ToList(); // an open window covers the buttons behind it
            if (inWindow.Count > 0) buttons = inWindow;
            var alone = buttons.Where(b => Kit.Calls(b).Count == 1).ToList(); // the buttons that make that call alone
            if (alone.Count > 0) buttons = alone;
            Press(buttons.FirstOrDefault(b => b.enabled && b.interactable)
                ?? throw new HostError("click " + target + ": " + buttons[0].name + " is not interactable"), null);
        }

        /// <summary>Whether a button lies inside a window: an object holding the game's Window component, the button's or one above it.</summary>
        static bool InWindow(Button b)
        {
            for (var t = b.transform; t != null; t = t.parent)
                if (t.GetComponent<Window>() != null) return true;
            return false;
        }

        /// <summary>Whether a wired call is TARGET.METHOD [ARG]; TARGET is the target's type, OBJECT/Type, or OBJECT/GameObject.</summary>
        static bool Wired(Call c, string who, string method, string arg)
        {
            int s = who.LastIndexOf('/');
            var go = c.target as GameObject ?? ((Component)c.target).gameObject;
            return c.method == method && c.target.GetType().Name == who.Substring(s + 1)
                && (s < 0 || go.name.Replace(" ", "") == who.Substring(0, s))
                && string.Equals(c.arg == null ? null : Convert.ToString(c.arg, System.Globalization.CultureInfo.InvariantCulture), arg, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Runs a selectable's wired calls; a call without a constant argument gets the new value when its method takes one.</summary>
        static void Press(Selectable s, object value)
        {
            foreach (var c in Kit.Calls(s))
            {
                object a = c.arg ?? value;
                MethodInfo m = c.target.GetType().GetMethods().Where(x => x.Name == c.method)
                    .OrderBy(x => x.GetParameters().Length == (a == null ? 0 : 1) ? 0 : 1).First();
                try
                {
                    m.Invoke(c.target, m.GetParameters().Length == 0 ? new object[0] : new[] { a });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
            Engine.Frame();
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

        /// <summary>Changes an input field's text, a slider's value or a toggle's state on screen, and runs its wired calls.</summary>
        static void Type(string target, string text)
        {
            int dot = target.LastIndexOf('.');
            Component c = Find(target.Substring(0, dot));
            var f = c.GetType().GetField(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new HostError("no field " + target);
            var s = (Selectable)f.GetValue(c);
            if (!s.gameObject.activeInHierarchy || !s.enabled || !s.interactable) throw new HostError("type " + target + ": " + s.name + " is not on screen or not interactable");
            object value = text;
            if (s is InputField i) i.text = text;
            if (s is Slider l) value = l.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            if (s is Toggle t) value = t.isOn = bool.Parse(text);
            Press(s, value);
            while (s is InputField e && e.text != (string)value) Press(s, value = e.text); // setting the text sends On Value Changed again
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
