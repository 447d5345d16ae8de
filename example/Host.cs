/*
 * Drives the game from text. Start and Run each do their work inside Capture, which points
 * Console.Out at a StringWriter and returns everything written, with an escaping exception turned
 * into one "ERROR:" line. Start resets the engine, the server and the sound counts, builds Assets,
 * registers the scenes, loads Startup and runs StartSeconds of frames. Run parses one command, and
 * the commands that act then run CommandSeconds of frames so the game can react. Commands reach
 * objects through Find, which walks the active objects of the active scene and then of the kept
 * scenes and matches a slash path by its tail; Show prints that same walk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Example.Scenes;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Core;
using EvneTec.Infra.UI.Popup;
using GameSparks;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EvneTec.ForgingFighters.Example
{
    /// <summary>
    /// Runs the game in-process as the console program does: Start loads the startup scene, Run
    /// plays one typed command and returns what was printed meanwhile.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Seconds of frames run after Start and after each command that acts.
        /// </summary>
        public static float StartSeconds = 2f, CommandSeconds = 1f;

        /// <summary>
        /// Set by the quit command and cleared by Start; Finished reads it, so the console loop
        /// stops.
        /// </summary>
        private static bool _quit;
        /// <summary>
        /// For each audio source, how many of its one-shot clips the last show already printed, so
        /// that Sounds lists only newer ones; Start clears it.
        /// </summary>
        private static readonly Dictionary<AudioSource, int> _heard = new Dictionary<AudioSource, int>();

        /// <summary>
        /// True after "quit" or once the game asked to exit.
        /// </summary>
        public static bool Finished
        {
            get { return _quit || Application.QuitRequested; }
        }

        /// <summary>
        /// A fresh engine and server, the scenes registered, the startup scene loaded and run.
        /// </summary>
        public static string Start(bool debugLogin = false, string serverFile = null)
        {
            return Capture(() =>
            {
                // Clearing _quit and _heard means a second Start begins without the previous
                // session's quit flag or sound counts.
                _quit = false;
                _heard.Clear();
                GameSparksServer.Reset();
                EngineHost.Reset();
                Spark.Ready = false;
                if (serverFile != null)
                    GameSparksServer.ResponsesFile = serverFile;
                // Assets must be filled before any scene builder runs, since the builders read its
                // static fields; LoadScene below triggers the first builder.
                Assets.Create();
                // Startup is given the name of the login scene to go on to, so debugLogin only
                // changes which registered login scene follows it.
                SceneManager.Register("Startup", () => StartScenes.Startup(debugLogin ? "DebugLogin" : "Login"));
                SceneManager.Register("Login", StartScenes.Login);
                SceneManager.Register("DebugLogin", StartScenes.DebugLogin);
                SceneManager.Register("FighterCreation", FighterCreationScene.Build);
                SceneManager.Register("Lounge", LoungeScene.Build);
                SceneManager.Register("Battle", BattleScene.Build);
                SceneManager.LoadScene("Startup");
                EngineHost.RunFor(StartSeconds);
            });
        }

        /// <summary>
        /// show | click PATH | type PATH TEXT | tap PATH X Y | wait SECONDS | respond KEY JSON |
        /// push JSON | quit. A PATH is object names joined by "/" (its end part is enough), with
        /// "[n]" picking the n-th of same-named siblings.
        /// </summary>
        public static string Run(string command)
        {
            // Only leading spaces are dropped here; Execute keeps trailing ones in the text of
            // type.
            return Capture(() => Execute(command.TrimStart()));
        }

        private static void Execute(string command)
        {
            // Words split on any run of spaces. raw is everything after the first space of the
            // command, so the text of type keeps its inner and trailing spaces, while rest is
            // trimmed for the other commands.
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string raw = words.Length > 1 ? command.Substring(command.IndexOf(' ') + 1).TrimStart() : "";
            string rest = raw.Trim();
            try
            {
                // An empty command falls to default and prints the help line.
                switch (words.Length > 0 ? words[0] : "")
                {
                    // show, wait, respond, quit and the help line return early without the
                    // CommandSeconds of frames; click, type, tap and push break out to run them.
                    case "show":
                        Console.Write(Show());
                        return;
                    case "click":
                        Click(rest);
                        break;
                    case "type":
                        // The first space in raw splits the path from the text: "type Form/Name
                        // Ann Lee" puts "Ann Lee" into Name under Form. With no space, the whole
                        // rest is the path and the field is emptied.
                        int space = raw.IndexOf(' ');
                        Target<TMP_InputField>(space < 0 ? rest : raw.Substring(0, space), field => field.text = space < 0 ? "" : raw.Substring(space + 1));
                        break;
                    case "tap":
                        // The last two words are X and Y, and the words between the command and
                        // them are the path, rejoined with single spaces: "tap TapArea 120 40"
                        // presses at (120, 40) on TapArea. A word that isn't a number makes
                        // float.Parse throw, which the catch below logs.
                        var point = new PointerEventData { position = new Vector2(Number(words[^2]), Number(words[^1])) };
                        Target<IPointerDownHandler>(string.Join(" ", words, 1, words.Length - 3), handler => handler.OnPointerDown(point));
                        break;
                    case "wait":
                        // Runs frames for the given seconds only; no CommandSeconds follow.
                        EngineHost.RunFor(Number(rest));
                        return;
                    case "respond":
                        // The key is the first word and the JSON is everything after it, inner
                        // spaces included.
                        int json = rest.IndexOf(' ');
                        GameSparksServer.Respond(rest.Substring(0, json), rest.Substring(json + 1));
                        return;
                    case "push":
                        GameSparksServer.Push(rest);
                        break;
                    case "quit":
                        _quit = true;
                        return;
                    default:
                        Console.WriteLine("commands: show, click PATH, type PATH TEXT, tap PATH X Y, wait SECONDS, respond KEY JSON, push JSON, quit");
                        return;
                }
            }
            catch (Exception e)
            {
                // As the engine does with an exception in a handler: logged, and the frames go on.
                Debug.LogException(e);
            }
            // Reached after the acting commands and also after a caught exception, so the game
            // still advances by one command's worth of frames.
            EngineHost.RunFor(CommandSeconds);
        }

        private static string Capture(Action action)
        {
            // The previous writer is kept and restored in finally, so output returns to the real
            // console even when the action throws.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            catch (Exception e)
            {
                // An exception that escapes the action, such as one thrown by the frames run after
                // a command, ends up as this single line in the returned text.
                output.WriteLine("ERROR: " + e.Message);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static float Number(string text)
        {
            // Invariant culture, so "0.5" reads as a half whatever the machine's locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Clicks the button, or flips the toggle, unless it can't be used now.
        /// </summary>
        private static void Click(string path)
        {
            GameObject go = Find(path);
            // Find has already printed why when it returns null, and Blocked prints its own
            // reason.
            if (go == null || Blocked(go))
                return;
            // A button is tried before a toggle when the object has both; a false result from its
            // Click is reported as not interactable.
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            if (button == null && toggle == null)
                Console.WriteLine("'" + path + "' has nothing to click");
            else if (!(button != null ? button.Click() : toggle.Click()))
                Console.WriteLine("'" + path + "' is not interactable");
        }

        /// <summary>
        /// Resolves the path as Click does, then passes the object's T component to the action,
        /// printing a message instead when it has none; type uses it with an input field and tap
        /// with a pointer-down handler.
        /// </summary>
        private static void Target<T>(string path, Action<T> action)
        {
            GameObject go = Find(path);
            if (go == null || Blocked(go))
                return;
            T target = go.GetComponent<T>();
            if (target == null)
                Console.WriteLine("'" + path + "' has no " + typeof(T).Name);
            else
                action(target);
        }

        /// <summary>
        /// While the waiting panel is up only the popups can be used.
        /// </summary>
        private static bool Blocked(GameObject go)
        {
            // With no waiting panel in the scene, nothing is blocked.
            if (Object.FindObjectOfType<WaitingForServerPanel>() == null)
                return false;
            // Walks from the object up through every ancestor; if any of them is the popup layer
            // the object is let through, so a button deep inside a popup still works.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Flipflop.Instance && t == Flipflop.Instance.PopupLayer)
                    return false;
            }
            Console.WriteLine("blocked: waiting for the server");
            return true;
        }

        /// <summary>
        /// The active scene's roots, then the kept ones (where the popups are).
        /// </summary>
        private static IEnumerable<GameObject> Roots()
        {
            // Concat keeps each group in EngineHost's order. Since Find takes the last match, an
            // object in a kept scene wins over one with the same path in the active scene.
            GameObject[] roots = EngineHost.Roots;
            return roots.Where(r => EngineHost.SceneOf(r) == SceneManager.ActiveScene).Concat(roots.Where(r => EngineHost.SceneOf(r) != SceneManager.ActiveScene));
        }

        /// <summary>
        /// Depth-first, parent before children, in child order. An inactive object is left out
        /// together with its whole subtree, since none of its children can be active in the
        /// hierarchy.
        /// </summary>
        private static IEnumerable<Transform> Active(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
                yield break;
            yield return t;
            for (var i = 0; i < t.childCount; i++)
                foreach (Transform child in Active(t.GetChild(i)))
                    yield return child;
        }

        /// <summary>
        /// The last active object (newest popups come last) whose path ends with the given one.
        /// </summary>
        private static GameObject Find(string path)
        {
            // Slashes at either end are ignored, so "/Popup/OK/" is the same as "Popup/OK".
            string[] parts = path.Trim('/').Split('/');
            // Taking the last match in walk order prefers kept scenes and, within one tree, later
            // siblings and descendants over their ancestors.
            Transform found = Roots().SelectMany(r => Active(r.transform)).LastOrDefault(t => Matches(t, parts));
            if (found == null)
                Console.WriteLine("no active object '" + path + "'");
            return found?.gameObject;
        }

        private static bool Matches(Transform t, string[] parts)
        {
            // Compares the parts from the last one upward against the object and its ancestors.
            // Running out of ancestors fails, but extra ancestors above the first part don't
            // matter: "Panel/OK" matches an OK whose parent is Panel at any depth.
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || parts[i] != Name(t))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The object's name, with "[n]" when active siblings share it.
        /// </summary>
        private static string Name(Transform t)
        {
            Transform parent = t.parent;
            // A root has no parent to number against, so roots keep their plain name even when
            // several share it.
            if (parent == null)
                return t.name;
            // index is the object's position among active siblings of the same name, and count is
            // how many of those there are; inactive ones are skipped. With three active "Slot"
            // children the middle one is "Slot[1]". Once a name repeats, the plain name no longer
            // matches in Find, so the suffix must be given.
            int index = 0, count = 0;
            for (var i = 0; i < parent.childCount; i++)
            {
                Transform sibling = parent.GetChild(i);
                if (sibling.name != t.name || !sibling.gameObject.activeInHierarchy)
                    continue;
                if (sibling == t)
                    index = count;
                count++;
            }
            return count > 1 ? t.name + "[" + index + "]" : t.name;
        }

        /// <summary>
        /// The screen: every active object, indented under its parent, with what it shows.
        /// </summary>
        private static string Show()
        {
            var text = new StringBuilder();
            string kept = null;
            foreach (GameObject root in Roots())
            {
                string scene = EngineHost.SceneOf(root);
                // The first root prints "[scene NAME]" when it is in the active scene. The first
                // root from any other scene prints that scene's name in brackets, once; later kept
                // scenes get no header of their own.
                if (scene != SceneManager.ActiveScene && kept == null)
                    text.AppendLine("[" + (kept = scene) + "]");
                else if (text.Length == 0)
                    text.AppendLine("[scene " + scene + "]");
                foreach (Transform t in Active(root.transform))
                {
                    // Labels are folded into their button's or toggle's line by Describe, so they
                    // get no line of their own.
                    if (IsLabel(t))
                        continue;
                    int depth = 0;
                    for (Transform p = t.parent; p != null; p = p.parent)
                        depth++;
                    // Two spaces per level plus two: a root is indented by 2, its children by 4.
                    text.Append(' ', 2 * depth + 2).Append(Name(t)).AppendLine(Describe(t.gameObject));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// A button's or toggle's label, shown on its line.
        /// </summary>
        private static bool IsLabel(Transform t)
        {
            // Only a TMP text named exactly "Label" directly under a Button or Toggle counts; any
            // other text keeps its own line.
            return t.name == "Label" && t.parent != null && t.GetComponent<TMP_Text>() != null
                && (t.parent.GetComponent<Button>() != null || t.parent.GetComponent<Toggle>() != null);
        }

        private static string Describe(GameObject go)
        {
            var text = new StringBuilder();
            var content = go.GetComponent<TMP_Text>();
            // Newlines are written as \n so that every object stays on one output line.
            if (content != null)
                text.Append(" \"").Append(content.text.Replace("\n", "\\n")).Append('"');
            var input = go.GetComponent<TMP_InputField>();
            if (input != null)
                text.Append(" [input \"").Append(input.text).Append("\"]");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
                text.Append(toggle.isOn ? " [x]" : " [ ]");
            var button = go.GetComponent<Button>();
            if (button != null)
                text.Append(" [button").Append(button.IsInteractable() ? "" : ", disabled").Append(']');
            // Looks up the direct child named Label and shows it only when it passes IsLabel and
            // is active, standing in for the line Show left out.
            Transform label = go.transform.Find("Label");
            if (label != null && IsLabel(label) && label.gameObject.activeInHierarchy)
                text.Append(" \"").Append(label.GetComponent<TMP_Text>().text).Append('"');
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null)
                text.Append(" <").Append(image.sprite.name.Length > 0 ? image.sprite.name : "photo").Append('>');
            // Fill is shown only below full, with two decimals, for example " fill 0.35".
            if (image != null && image.fillAmount < 1f)
                text.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            // Any color other than white prints its red, green and blue in hex; alpha is not
            // shown.
            if (image != null && !image.color.Equals(Color.white))
                text.Append(" color ").Append(Hex(image.color.r, image.color.g, image.color.b));
            if (go.GetComponent<Popup>() != null)
                text.Append(" (popup)");
            var animator = go.GetComponent<Animator>();
            if (animator != null && animator.CurrentState != null)
                text.Append(" (animation ").Append(animator.CurrentState).Append(string.Concat(animator.Parameters.Select(p => ", " + p.Key + " " + p.Value))).Append(')');
            var game = go.GetComponent<Game>();
            if (game != null)
                text.Append(" (mixers: music ").Append(Volume(game.LocalOptions.Music)).Append(", sounds ").Append(Volume(game.LocalOptions.SoundEffects)).Append(')');
            var flipflop = go.GetComponent<Flipflop>();
            // The Flipflop object reports its music and ambiance sources; any other object reports
            // its own AudioSource, if it has one, as a voice.
            if (flipflop != null)
                text.Append(Sounds("music", flipflop.MusicSource)).Append(Sounds("ambiance", flipflop.SoundEffectsSource));
            else
                text.Append(Sounds("voice", go.GetComponent<AudioSource>()));
            var skeleton = go.GetComponent<SkeletonAnimation>();
            if (skeleton != null && skeleton.skeleton != null)
                text.Append(Character(skeleton));
            return text.ToString();
        }

        /// <summary>
        /// The current animation (and the next queued), the skin's tint and every slot's sprite.
        /// </summary>
        private static string Character(SkeletonAnimation animation)
        {
            // Track 0 only; a missing state or an empty track prints "none".
            TrackEntry entry = animation.state?.GetCurrent(0);
            var text = new StringBuilder(" (animation ").Append(entry == null ? "none" : entry.Animation.Name + (entry.Next != null ? ", then " + entry.Next.Animation.Name : ""));
            // A skin with no name, or no skin at all, leaves the quotes empty, since appending a
            // null string adds nothing.
            text.Append(") ").Append(animation.skeleton.Data.Name).Append(" skin \"").Append(animation.skeleton.Skin?.Name).Append("\":");
            string tint = null;
            foreach (Slot slot in animation.skeleton.Slots)
            {
                // Only slots holding a region attachment are listed, in slot order; empty slots
                // and other attachment kinds are skipped.
                if (!(slot.Attachment is RegionAttachment region))
                    continue;
                // A region named skin_color supplies the tint instead of a sprite name, and when
                // several slots hold one, the last one wins. Other sprites print their name after
                // the first slash, so "male/head_skin" shows as "head_skin".
                if (region.Name == "skin_color")
                    tint = Hex(region.R, region.G, region.B);
                else
                    text.Append(' ').Append(region.Sprite?.name.Substring(region.Sprite.name.IndexOf('/') + 1));
            }
            return text.Append(tint == null ? "" : " tint " + tint).ToString();
        }

        /// <summary>
        /// The looping track, and the one-shot clips played since the last show.
        /// </summary>
        private static string Sounds(string kind, AudioSource audio)
        {
            if (audio == null)
                return "";
            // heard is 0 for a source not seen before. The new count is saved before the text is
            // built, but the skip below uses the old value.
            _heard.TryGetValue(audio, out int heard);
            _heard[audio] = audio.OneShots.Count;
            string track = audio.isPlaying ? " (" + kind + " " + audio.clip.name + ")" : "";
            // With 5 one-shots and 3 heard before, the two newest are listed; with none new, only
            // the playing track, if any, is shown.
            IEnumerable<string> shots = audio.OneShots.Skip(heard).Select(clip => clip == null ? "none" : clip.name);
            return track + (audio.OneShots.Count > heard ? " (played " + string.Join(", ", shots) + ")" : "");
        }

        private static string Volume(UnityEngine.Audio.AudioMixer mixer)
        {
            // Reads the mixer's MasterVolume parameter and shows "normal" when GetFloat finds no
            // value.
            return mixer.GetFloat(LocalOptions.MasterVolume, out float volume) ? volume + " dB" : "normal";
        }

        private static string Hex(float r, float g, float b)
        {
            // Each channel from 0..1 is scaled to 0..255, rounded and written as two hex digits:
            // (0.2, 0.8, 0.2) gives 51, 204, 51, so "#33CC33".
            return "#" + string.Concat(new[] { r, g, b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
        }
    }
}
