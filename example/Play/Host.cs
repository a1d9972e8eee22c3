using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Act;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// Does the Unity player's part: loads scenes through the scene table and runs the typed commands
    /// (tap, wait, type, touch, pause, resume, export, look). Each call returns what was printed.
    /// </summary>
    public class Host
    {
        /// <summary>Game time run after each tap or touch.</summary>
        public const float STEP = 0.1f;

        readonly TextWriter echo;

        /// <summary>Every scene the engine asked the builder for, in order (unknown ones too).</summary>
        public readonly List<string> Loads = new List<string>();

        /// <summary>A fresh app: empty engine and stand-ins' state; echo (if any) gets all output.</summary>
        public Host(TextWriter echo = null)
        {
            this.echo = echo;
            // Destroy first: the OnDestroy of objects left by an earlier Host runs before the
            // static state below is reset, so nothing it writes survives.
            Engine.Reset();
            // AdManager, AdInterstitial, AudioController, ActTransmission and ActData keep their
            // state in statics, which outlive a Host.
            AdManager.Banners.Clear();
            AdManager.Rectangles.Clear();
            AdInterstitial.IsExclusion = false;
            AdInterstitial.IsMovie = true;
            AdInterstitial.InterstitialsShown = 0;
            AudioController.CurrentMusic = string.Empty;
            AudioController.CategoryVolumes.Clear();
            AudioController.IsPaused = false;
            ActTransmission.DataTransmission.Sent.Clear();
            ActData.Values.Clear();
            ActData.Set("reviewurl", "http://localhost/review");
            // The server's base ends in "secretbase/", which the promoted-app URL cuts out.
            if (Environment.GetEnvironmentVariable("ESCAPE_SERVER_URL") == null) ServerExamination.BaseURL = "http://localhost/secretbase/";
            // The name is recorded before the builder runs, so a scene that Scenes.Build rejects
            // is listed too.
            Engine.SceneBuilder = name => { Loads.Add(name); return Scenes.Build(name); };
        }

        /// <summary>The scene's GameManager, if it has one.</summary>
        public GameManager Game { get { return UnityEngine.Object.FindObjectOfType<GameManager>(); } }

        /// <summary>Loads the scene and runs a few frames, so Awake and Start run.</summary>
        public string Load(string scene)
        {
            // STEP is six frames at the fixed 60 per second. Awake runs inside LoadScene and Start
            // in the first frame.
            return Capture(() =>
            {
                Engine.LoadScene(scene);
                Engine.Run(STEP);
            });
        }

        /// <summary>Runs one command line.</summary>
        public string Run(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with # print nothing, not even the echoed command.
            if (line.Length == 0 || line.StartsWith("#")) return string.Empty;
            return Capture(() =>
            {
                Console.WriteLine("> " + line);
                Do(line);
            });
        }

        /// <summary>
        /// Captures everything written to Console during the action. An exception ends only that
        /// action and becomes an Error line. Console.Out is restored either way.
        /// </summary>
        string Capture(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try { action(); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
            finally { Console.SetOut(old); }
            string s = sw.ToString();
            if (echo != null) { echo.Write(s); echo.Flush(); }
            return s;
        }

        void Do(string line)
        {
            // At most three parts, so the text after type NAME keeps its inner spaces. w[0] always
            // exists because Run never passes an empty line.
            string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = w.Length > 1 ? w[1] : string.Empty;
            switch (w[0])
            {
                case "tap":
                    Tap(arg);
                    break;
                case "wait":
                    // A number that does not parse throws, and Capture reports it as an Error
                    // line. wait 0.25 runs 15 frames.
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "type":
                    // Text goes only into a shown field. A shown object without UIInput just says
                    // so.
                    GameObject field = Shown(arg);
                    UIInput input = field == null ? null : field.GetComponent<UIInput>();
                    if (field != null && input == null) Console.WriteLine(arg + " takes no text");
                    if (input == null) break;
                    // type NAME with no text clears the field.
                    input.value = w.Length > 2 ? w[2] : string.Empty;
                    Console.WriteLine(arg + " = \"" + input.value + "\"");
                    Engine.Run(STEP);
                    break;
                case "touch":
                    // Unlike tap, touch also takes objects that are inactive or off screen.
                    GameObject a = Find(arg), b = Find(w.Length > 2 ? w[2] : string.Empty);
                    if (a == null || b == null) break;
                    Engine.Touch(a, b);
                    Engine.Run(STEP);
                    break;
                case "pause":
                case "resume":
                    // The message goes out first, then one frame runs, so a pending scene load or
                    // a coroutine can react to it.
                    Engine.Pause(w[0] == "pause");
                    Engine.Frame();
                    break;
                case "export":
                    GameManager gm = Game;
                    TextEvent ev = gm == null ? null : gm.stage_text.FirstOrDefault(e => e != null && e.event_name == arg);
                    if (ev == null) { Console.WriteLine("no text event " + arg); break; }
                    Directory.CreateDirectory(Application.dataPath);   // Unity's always exists
                    ev.TextExport();
                    Console.WriteLine("export: " + Application.dataPath + "/" + arg + ".txt");
                    break;
                case "look":
                    Console.Write(Look());
                    break;
                default:
                    Console.WriteLine("commands: tap NAME, wait SECONDS, type NAME TEXT, touch A B, pause, resume, export EVENT, look");
                    break;
            }
        }

        #region [Objects]
        /// <summary>
        /// Positions are read as screen pixels, and the edges count as on screen.
        /// </summary>
        static bool OnScreen(Vector3 p) { return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; }

        static bool IsShown(GameObject g) { return g.activeInHierarchy && OnScreen(g.transform.position); }

        /// <summary>Any live object of that name (says so when there is none).</summary>
        static GameObject Find(string name)
        {
            // An active object of that name wins. Otherwise an inactive one is returned.
            GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? Engine.Objects.FirstOrDefault(o => o.name == name);
            if (g == null) Console.WriteLine("no " + name);
            return g;
        }

        /// <summary>The shown object of that name (says so when it is missing or not shown).</summary>
        static GameObject Shown(string name)
        {
            GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name && IsShown(o));
            // Tells a name that does not exist apart from one that is inactive or off screen.
            if (g == null) Console.WriteLine(Engine.Objects.Any(o => o.name == name) ? name + " is not shown" : "no " + name);
            return g;
        }

        void Tap(string name)
        {
            GameObject g = Shown(name);
            if (g == null) return;
            Vector3 p = g.transform.position;
            // Reports what is topmost at the point, which can be another object covering the named
            // one. The tap still lands there, with z set to 0.
            GameObject hit = Engine.Hit(p);
            Console.WriteLine("hit " + (hit == null ? "nothing" : hit.name));
            Engine.Tap(new Vector3(p.x, p.y, 0));
            Engine.Run(STEP);
        }
        #endregion

        #region [Look]
        static string SpriteName(UI2DSprite s) { return s != null && s.sprite2D != null ? s.sprite2D.name : string.Empty; }

        /// <summary>What the player sees: room, close-up, dialogue, items, panels, buttons, ads, music.</summary>
        public string Look()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("scene " + SceneManager.GetActiveScene().name);
            GameManager gm = Game;
            if (gm != null && gm.ui != null) LookGame(gm, sb);

            List<string> buttons = new List<string>(), things = new List<string>();
            foreach (GameObject g in Engine.Objects)
            {
                // An object is listed only if a tap at its own position would reach it, so covered
                // objects and entries of Rig.covers are left out.
                if (!IsShown(g) || Rig.covers.Contains(g) || Engine.Hit(g.transform.position) != g) continue;
                // A button needs both UnityEventTrigger and Collider2D. Other shown objects are
                // listed only with a 3D Collider.
                if (g.GetComponent<UnityEventTrigger>() != null && g.GetComponent<Collider2D>() != null) buttons.Add(g.name);
                else if (g.GetComponent<Collider>() != null) things.Add(g.name);
            }
            sb.AppendLine("buttons: " + (buttons.Count > 0 ? string.Join(" ", buttons) : "-"));
            if (things.Count > 0) sb.AppendLine("objects: " + string.Join(" ", things));

            if (AdManager.Banners.Count + AdManager.Rectangles.Count > 0)
                sb.AppendLine("ads: " + string.Join(" ", AdManager.Banners.Concat(AdManager.Rectangles)));
            foreach (WebViewObject web in Engine.Objects.Select(o => o.GetComponent<WebViewObject>()).Where(o => o != null))
                sb.AppendLine("web view " + (web.Visible ? "shown " : "hidden ") + web.Url);
            string music = AudioController.CurrentMusic == string.Empty ? "-" : AudioController.CurrentMusic;
            // Volume is shown only when the BGM category was set to something other than 1, e.g.
            // "music x at 0.5".
            if (AudioController.CategoryVolumes.TryGetValue("BGM", out float volume) && volume != 1f) music += " at " + volume.ToString(CultureInfo.InvariantCulture);
            sb.AppendLine("music " + music + (AudioController.IsPaused ? " (paused)" : string.Empty));
            return sb.ToString();
        }

        static void LookGame(GameManager gm, StringBuilder sb)
        {
            UIManager ui = gm.ui;
            string location = SpriteName(ui.tool.top.location_text.GetComponent<UI2DSprite>());
            if (location != string.Empty)
                sb.AppendLine("room " + gm.screen.now_screen + " " + gm.screen.GetLocationName() + ", location " + location);
            if (!string.IsNullOrEmpty(gm.up_screen.now_up)) sb.AppendLine("close-up " + gm.up_screen.now_up);
            if (ui.tool.bottom.text_frame.activeInHierarchy)
            {
                // The speaker comes from the name sprite with its tool_text_name_ prefix removed.
                // It is empty when the name frame is hidden.
                string speaker = ui.chara.name_frame.activeInHierarchy ? SpriteName(ui.chara.name_text.GetComponent<UI2DSprite>()).Replace("tool_text_name_", "") + ": " : string.Empty;
                // Newlines are escaped to keep the text on one line. A trailing ... means
                // text_completed is false.
                sb.AppendLine("text " + speaker + "\"" + ui.text.text_labels.text.Replace("\n", "\\n") + "\"" + (ui.text.text_completed ? string.Empty : " ..."));
            }
            List<string> portraits = new List<string>();
            foreach (UI2DSprite s in new[] { ui.chara.chara_left, ui.chara.chara_center, ui.chara.chara_right })
                if (s.gameObject.activeInHierarchy && s.enabled) portraits.Add(s.name.Replace("Chara", "").ToLower() + " " + SpriteName(s));
            if (portraits.Count > 0) sb.AppendLine("portraits: " + string.Join(", ", portraits));
            if (gm.item.box_state != null && ui.tool.bottom.obj.activeInHierarchy)
            {
                // An empty box, stored as none, shows as -.
                sb.AppendLine("items: " + string.Join(" | ", gm.item.box_state.Select(s => s == "none" ? "-" : s))
                    + (string.IsNullOrEmpty(gm.item.item_state) ? string.Empty : ", selected " + gm.item.item_state));
            }
            if (ui.menu.obj.activeInHierarchy) sb.AppendLine("menu open");
            if (ui.hint.obj.activeInHierarchy)
            {
                // tab is the first active tab, or -1 when none is. hint_view and hint_label are
                // read only for tab 0 and up.
                int tab = Array.FindIndex(ui.hint.hint_tab, t => t.activeSelf);
                string shown = ui.hint.movie_window.activeInHierarchy ? "movie window"
                    : tab >= 0 && ui.hint.hint_view[tab].activeInHierarchy ? "\"" + ui.hint.hint_label[tab].text + "\"" : "-";
                sb.AppendLine("hint open, tab " + tab + ": " + shown);
            }
            if (ui.clear.obj.activeInHierarchy) sb.AppendLine("clear screen");
            if (ui.joint.obj.activeInHierarchy) sb.AppendLine("joint screen");
        }
        #endregion
    }
}
