/*
 * Runs the client headless from a console. A background thread queues lines from standard input,
 * and the main thread loads the authorization scene through start. It then takes at most one
 * queued line per pass, echoes it after "> " and runs it through command, then calls wait(0).
 * Commands reach scene objects through find, which walks a slash-separated path of names, and show
 * prints the visible tree of the active scene. The loop ends only when the Application.quitting
 * handler sets quit.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host {
    public static class Program {
        public static void Main() {
            bool quit = false;
            Application.quitting += () => quit = true;
            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            // Console.ReadLine blocks, so reading runs on a background thread, and the
            // ConcurrentQueue hands lines to the main thread without a lock.
            new Thread(() => {
                for (string line; (line = Console.ReadLine()) != null;)
                    lines.Enqueue(line);
                // When input ends, a final "quit" is queued, so closing standard input goes down
                // the same path as typing quit.
                lines.Enqueue("quit");
            }) { IsBackground = true }.Start();

            start();
            while (!quit) {
                if (lines.TryDequeue(out string line)) {
                    Console.WriteLine("> " + line);
                    command(line);
                }
                // Even with nothing queued, each pass runs one frame and sleeps 16 ms, so scenes
                // keep updating between commands.
                wait(0);
            }
        }

        public static void start() {
            Scenes.register();
            SceneManager.LoadScene(ClientMetadata.sceneName_Authorization);
            Application.frame();
        }

        /// <summary>
        /// The do-while runs at least one frame even for zero or negative seconds, so "wait 0"
        /// always advances the scene once.
        /// </summary>
        public static void wait(float seconds) {
            float end = Time.time + seconds;
            do {
                Application.frame();
                Thread.Sleep(16);
            } while (Time.time < end);
        }

        public static void command(string line) {
            // The split gives at most three parts, so the last one keeps its spaces: "type login
            // Ann Lee" gives "type", "login" and "Ann Lee". The second word is looked up as a path
            // for every verb, even when it is a key name or a number.
            string[] words = line.Split(' ', 3);
            GameObject target = words.Length > 1 ? find(words[1]) : null;
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            switch (words[0]) {
                case "show":
                    Console.Write(show());
                    return;
                case "key":
                    // Key names match case-insensitively, so "key tab" presses KeyCode.Tab. A
                    // missing or unknown name only prints "bad argument".
                    if (words.Length > 1 && Enum.TryParse(words[1], true, out KeyCode key))
                        Input.pressKey(key);
                    else
                        Console.WriteLine("bad argument: " + line);
                    return;
                case "wait":
                    // The invariant culture makes "0.1" a tenth of a second whatever the machine's
                    // locale.
                    if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        wait(seconds);
                    else
                        Console.WriteLine("bad argument: " + line);
                    return;
                case "quit":
                    Application.Quit();
                    return;
            }
            if (target == null) {
                Console.WriteLine("no such object: " + line);
                return;
            }
            switch (words[0]) {
                case "type":
                    InputField field = target.GetComponent<InputField>();
                    if (field == null) {
                        Console.WriteLine("no input field: " + line);
                        break;
                    }
                    // The text is set and onEndEdit is fired by hand, so listeners added in Scenes
                    // run as they would after a real edit. Without a third word, the field is
                    // cleared.
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "click":
                    // Both the UI handler interface and the OnMouseDown message are tried, so one
                    // verb reaches UI handlers and mouse-callback scripts alike.
                    target.GetComponent<IPointerClickHandler>()?.OnPointerClick(pointer);
                    target.SendMessage("OnMouseDown");
                    break;
                case "enter":
                    target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(pointer);
                    target.SendMessage("OnMouseEnter");
                    break;
                case "exit":
                    target.GetComponent<IPointerExitHandler>()?.OnPointerExit(pointer);
                    target.SendMessage("OnMouseExit");
                    break;
            }
        }

        /// <summary>
        /// For example, "form/login" finds "form" with GameObject.Find and then its child "login".
        /// A missing step ends with null, and so does a found object that is not active in the
        /// hierarchy.
        /// </summary>
        public static GameObject find(string path) {
            string[] names = path.Split('/');
            GameObject found = GameObject.Find(names[0]);
            for (int index = 1; index < names.Length && found != null; index++)
                found = found.transform.Find(names[index])?.gameObject;
            return found != null && found.activeInHierarchy ? found : null;
        }

        public static string show() {
            StringBuilder text = new StringBuilder();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                show(root, "", text);
            return text.ToString();
        }

        static void show(GameObject obj, string indent, StringBuilder text) {
            if (!obj.activeSelf)
                return;

            text.Append(indent + obj.name);
            // The first of Text, InputField and TextMesh whose text is not null wins, so an empty
            // Text hides an InputField's text on the same object.
            string seen = obj.GetComponent<Text>()?.text ?? obj.GetComponent<InputField>()?.text ?? obj.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(seen))
                text.Append(": \"" + seen + "\"");
            Sprite sprite = obj.GetComponent<Image>()?.sprite;
            if (sprite != null)
                text.Append(" [" + sprite.name + "]");
            if (EventSystem.current?.currentSelectedGameObject == obj)
                text.Append(" <selected>");
            text.AppendLine();
            foreach (Transform child in obj.transform)
                show(child.gameObject, indent + "  ", text);
        }
    }
}
