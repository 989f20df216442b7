// One run of the game: plays Unity's part (loads the loader scene, steps frames on the simulated clock) and turns
// the player's typed actions into taps and clicks. The saves (PlayerPrefs and the PlayFab stand-in's accounts) live
// in a folder, so the next run resumes. Tests drive the game through the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Facebook.Unity;
using MIVEFEN.Localization;
using PlayFab;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public class GameHost
    {
        public const string Help = "commands: tap [n] | click <name>[#k] | set <name> <value> | wait <seconds> | screen | back | pause | resume | quit";

        readonly string serverFile, facebookFile;

        public GameHost(string saveDir)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(saveDir);
            serverFile = System.IO.Path.Combine(saveDir, "server.json");
            EngineHost.Reset();
            PlayFabServerStandIn.Reset();
            PlayFabServerStandIn.Load(serverFile);
            EngineHost.PrefsPath = System.IO.Path.Combine(saveDir, "prefs.json");
            EngineHost.LoadPrefs();
            facebookFile = System.IO.Path.Combine(saveDir, "facebook.txt");
            StandInFacebook.Load(facebookFile);
            Scenes.Register();
        }

        // Unity starts the first scene of the build: the loader, which loads GameScene and logs in (the game's first
        // try comes before the PlayFab plug-in has started, so its own retry logs in 5 s later).
        public void Start(float seconds = 6f)
        {
            SceneManager.LoadScene(Scenes.Loader);
            EngineHost.RunSeconds(seconds);
        }

        public string Do(string line)
        {
            int urls = EngineHost.OpenedURLs.Count, requests = StandInFacebook.Requests.Count;
            try
            {
                return Handed(Run(line), urls, requests);
            }
            catch (Exception e)
            {
                // As Unity's event system does, an exception in a handler is logged and the game goes on.
                Console.Error.WriteLine(e);
                EngineHost.Errors.Add(e.ToString());
                return "error: " + e.Message;
            }
        }

        // What the line handed to the phone, after its answer: a line per URL opened and per Facebook request.
        static string Handed(string output, int urls, int requests)
        {
            List<string> handed = EngineHost.OpenedURLs.Skip(urls).Select(url => "opens " + url).ToList();
            handed.AddRange(StandInFacebook.Requests.Skip(requests).Select(r => "Facebook request: " + r.title + ": " + r.message));
            if (handed.Count == 0) return output;
            return output + (output.Length == 0 || output.EndsWith("\n") ? "" : "\n") + string.Join("\n", handed) + "\n";
        }

        string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            switch (words[0])
            {
                case "tap":
                    // n presses in one frame: a finger that bounces gives presses within milliseconds.
                    int presses = words.Length > 1 ? int.Parse(words[1]) : 1;
                    EventTrigger trigger = EngineHost.SceneObjects.Select(go => go.GetComponent<EventTrigger>()).First(t => t != null && t.gameObject.activeInHierarchy);
                    for (int i = 0; i < presses; i++) trigger.OnPointerDown(new PointerEventData(EventSystem.current));
                    EngineHost.Step();
                    return "";
                case "click":
                    return Click(rest);
                case "set":
                    return Set(words.Length > 1 ? words[1] : "", words.Length > 2 ? rest.Substring(words[1].Length).Trim() : "");
                case "wait":
                    EngineHost.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "screen":
                    return Screen();
                case "back":
                    EngineHost.PressKey(KeyCode.Escape);
                    EngineHost.Step();
                    return "";
                case "pause":
                case "resume":
                    EngineHost.Pause(words[0] == "pause");
                    EngineHost.Step();
                    return "";
                case "quit":
                    Quit();
                    return "";
                default:
                    return Help;
            }
        }

        // The player quits (or the game did: Application.Quit); the server keeps its accounts and the phone its Facebook
        // login for the next start.
        public void Quit()
        {
            if (!EngineHost.HasQuit) EngineHost.Quit();
            PlayFabServerStandIn.Save(serverFile);
            StandInFacebook.Save(facebookFile);
        }

        public bool HasQuit { get { return EngineHost.HasQuit; } }

        // The active object with that name (or path end "a/b"); "#k" picks the k-th of several.
        public static GameObject Find(string name, Func<GameObject, bool> having = null)
        {
            int k = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            else k = 1;
            return Ordered().Where(go => Visible(go) && PathEndsWith(go, name) && (having == null || having(go))).Skip(k - 1).FirstOrDefault();
        }

        string Click(string name)
        {
            GameObject go = Find(name, g => g.GetComponent<Button>() != null);
            if (go != null)
            {
                Button button = go.GetComponent<Button>();
                if (!Pressable(button)) return name + " can't be pressed now";
                button.onClick.Invoke();
            }
            else if (EngineHost.GUITexts.Contains(name)) EngineHost.ClickGUI(name);
            else return "no button " + name + " on screen";
            EngineHost.Step();
            return "";
        }

        string Set(string name, string value)
        {
            GameObject go = Find(name, g => g.GetComponent<Slider>() != null || g.GetComponent<InputField>() != null || g.GetComponent<OnScreenKeyboardField>() != null);
            if (go == null) return "no field " + name + " on screen";
            Slider slider = go.GetComponent<Slider>();
            InputField field = go.GetComponent<InputField>();
            OnScreenKeyboardField keyboard = go.GetComponent<OnScreenKeyboardField>();
            if (slider != null) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (field != null) field.text = value;
            else
            {
                keyboard.text = value;
                keyboard.Done();
            }
            EngineHost.Step();
            return "";
        }

        // Every label on screen, "path: text", then the buttons that can be pressed.
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            List<string> buttons = new List<string>();
            foreach (GameObject go in Ordered())
            {
                if (!Visible(go)) continue;
                string text = LabelText(go);
                if (!string.IsNullOrEmpty(text)) sb.Append(PathOf(go)).Append(": ").AppendLine(text.Replace("\n", " / "));
                if (go.GetComponent<Button>() != null) buttons.Add(go.name);
            }
            foreach (string text in EngineHost.GUITexts) sb.Append("[gui] ").AppendLine(text.Replace("\n", " / "));
            if (buttons.Count > 0) sb.Append("buttons: ").AppendLine(string.Join(", ", buttons.Distinct()));
            return sb.ToString();
        }

        public static string LabelText(GameObject go)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) return text.text;
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null) return mesh.text;
            TMP_Text tmp = go.GetComponent<TMP_Text>();
            if (tmp != null && tmp.enabled) return tmp.text;
            return null;
        }

        // As Unity's event system decides: the button is interactable, its image takes raycasts, no canvas group
        // above it blocks them or turns interaction off, and the raycaster of its canvas is on.
        static bool Pressable(Button button)
        {
            if (!button.interactable) return false;
            Image image = button.GetComponent<Image>();
            if (image != null && !image.raycastTarget) return false;
            bool raycaster = false;
            for (Transform t = button.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
                GraphicRaycaster caster = t.GetComponent<GraphicRaycaster>();
                if (!raycaster && caster != null)
                {
                    if (!caster.enabled) return false;
                    raycaster = true;
                }
            }
            return true;
        }

        // Active, and not inside a canvas group faded out to nothing.
        static bool Visible(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0f) return false;
            }
            return true;
        }

        static IEnumerable<GameObject> Ordered()
        {
            foreach (GameObject root in EngineHost.SceneObjects.Where(go => go.transform.parent == null).ToList())
                foreach (GameObject go in Walk(root.transform)) yield return go;
        }

        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
                foreach (GameObject go in Walk(t.GetChild(i))) yield return go;
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null && t.parent != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        static bool PathEndsWith(GameObject go, string name)
        {
            string path = PathOf(go);
            return go.name == name || path == name || path.EndsWith("/" + name, StringComparison.Ordinal);
        }
    }
}
