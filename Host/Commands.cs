/*
 * Parses one console line into a command and drives the scene the way Unity's input, UI and app
 * life would. Objects are found through SceneWalk, then fields are set, handlers or methods are
 * called (some through reflection), simulated time is moved through Player, or the screen is
 * printed. Guard wraps each call: a CommandError prints as a short "error:" line, and any other
 * exception prints its type, message and a few trace lines, so the host loop keeps running. The
 * class keeps no state between lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    // Runs one command line: what Unity's input, UI and app life would do.
    public class Commands
    {
        // A command the host cannot run: printed as a short error.
        public class CommandError : Exception
        {
            /// <summary>
            /// Carries only a message, and Guard prints it without a trace, so it is the exception
            /// to throw for input mistakes rather than game failures.
            /// </summary>
            public CommandError(string message) : base(message)
            {
            }
        }

        // Runs an action; a bad command or an exception from the game is printed and the host goes on.
        public void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (CommandError e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            catch (Exception e)
            {
                // Methods called through reflection, as in Tap, wrap the game's exception in
                // TargetInvocationException; unwrapping to the innermost one shows the game's own
                // exception type and message.
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
                // The first lines of the trace, down to where the host called in.
                string[] lines = (e.StackTrace ?? string.Empty).Split('\n');
                // Stops after four lines or at the first frame inside System.Reflection, where
                // Tap's invoke begins, so only the game's own frames show.
                for (int i = 0; i < lines.Length && i < 4 && !lines[i].Contains("System.Reflection."); i++)
                {
                    Console.WriteLine("  " + lines[i].Trim());
                }
            }
        }

        public void Run(string line)
        {
            // Null separators split on any whitespace and drop empty entries, so "tap  A  B" gives
            // three words; Program skips blank lines, so the lines it sends always have a first
            // word.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "tap":
                    // The count includes the command word, so 3 means object and method; the
                    // optional argument is the raw rest of the line, spaces kept, e.g. "tap Shop
                    // Buy red car" passes "red car".
                    Need(words, 3, "tap OBJECT METHOD [ARG]");
                    Tap(words[1], words[2], Rest(line, 3));
                    break;
                case "type":
                    Need(words, 2, "type OBJECT TEXT");
                    InputField field = SceneWalk.FindOne<InputField>(words[1]);
                    field.text = Rest(line, 2);
                    field.onEndEdit.Invoke(field.text); // the edit ends as the line does
                    Console.WriteLine("typed \"" + field.text + "\" into " + SceneWalk.PathOf(field.transform));
                    break;
                case "toggle":
                    Need(words, 2, "toggle OBJECT");
                    Toggle toggle = SceneWalk.FindOne<Toggle>(words[1]);
                    toggle.isOn = !toggle.isOn;
                    Console.WriteLine(SceneWalk.PathOf(toggle.transform) + " is " + (toggle.isOn ? "on" : "off"));
                    break;
                case "pointer":
                    Need(words, 3, "pointer enter|exit|drag OBJECT [DX DY]");
                    Pointer(words);
                    break;
                case "mouse":
                    Need(words, 3, "mouse X Y");
                    // Coordinates go through Parse in the invariant culture, so a dot is the
                    // decimal mark whatever the machine's locale.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Console.WriteLine("mouse at " + Input.mousePosition);
                    break;
                case "popup":
                    Need(words, 2, "popup BUTTON");
                    // The button name is all the text after the command word, so names with spaces
                    // work; a false return from Press becomes a CommandError.
                    if (!MNPopup.Press(Rest(line, 1)))
                    {
                        throw new CommandError("no open popup has a button " + Rest(line, 1));
                    }
                    break;
                case "wait":
                    Need(words, 2, "wait SECONDS");
                    // Time.time is printed after the run with two decimals in the invariant
                    // culture, e.g. 3.5 prints "time 3.50".
                    Player.Run(Number(words[1]));
                    Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    ScreenDump.Print();
                    break;
                case "pause":
                    Player.Pause(true);
                    Console.WriteLine("paused");
                    break;
                case "resume":
                    Player.Pause(false);
                    Console.WriteLine("resumed");
                    break;
                default:
                    // Program handles quit itself and never passes it here; it is listed so the
                    // usage shows every command.
                    throw new CommandError("unknown command " + words[0]
                        + " (tap, type, toggle, pointer, mouse, popup, wait, screen, pause, resume, quit)");
            }
        }

        // A button's OnClick: the public or [Button] method with that many parameters.
        void Tap(string objectName, string methodName, string arg)
        {
            GameObject go;
            List<Component> components = SceneWalk.Find(objectName, out go);
            // One parameter if any text follows the method name, otherwise none, so a method with
            // two or more parameters cannot be tapped.
            int count = arg.Length > 0 ? 1 : 0;
            foreach (Component component in components)
            {
                // Non-public methods are scanned too, but they are accepted only when they carry
                // Odin's ButtonAttribute, looked up with inheritance; public methods pass on name
                // and parameter count alone.
                foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != methodName || parameters.Length != count
                        || !(method.IsPublic || method.IsDefined(typeof(ButtonAttribute), true)))
                    {
                        continue;
                    }

                    // The argument is parsed to the parameter's type, e.g. "3" for an int gives 3
                    // and "easy" matches an enum member ignoring case; a failed parse throws
                    // CommandError before anything is printed or invoked.
                    object[] args = count == 0 ? new object[0] : new object[] { Parse(arg, parameters[0].ParameterType) };
                    Console.WriteLine("tap " + SceneWalk.PathOf(go.transform) + ": " + component.GetType().Name + "." + methodName + "(" + arg + ")");
                    object result = method.Invoke(component, args);
                    if (method.ReturnType != typeof(void))
                    {
                        Console.WriteLine("returned " + result);
                    }
                    // Only the first match runs: components are tried in SceneWalk's order and
                    // methods in reflection order, so among overloads with the same parameter
                    // count the first one found wins.
                    return;
                }
            }
            throw new CommandError("no method " + methodName + " with " + count + " parameter(s) on " + objectName);
        }

        // Sends the pointer event to every component of the object that handles it.
        void Pointer(string[] words)
        {
            string kind = words[1];
            // The kind is checked before the scene search, so a bad kind reports the usage rather
            // than a missing object.
            if (kind != "enter" && kind != "exit" && kind != "drag")
            {
                throw new CommandError("pointer enter|exit|drag OBJECT [DX DY]");
            }

            GameObject go;
            List<Component> components = SceneWalk.Find(words[2], out go);
            PointerEventData data = new PointerEventData();
            // Both DX and DY are needed; with a single number the delta stays at its default of
            // zero.
            if (words.Length >= 5)
            {
                data.delta = new Vector2(Number(words[3]), Number(words[4]));
            }

            int handled = 0;
            foreach (Component component in components)
            {
                // A component that implements several handler interfaces is called only for the
                // one matching the kind; handled counts the components called, and zero is printed
                // rather than treated as an error.
                if (kind == "enter" && component is IPointerEnterHandler)
                {
                    ((IPointerEnterHandler)component).OnPointerEnter(data);
                    handled++;
                }
                else if (kind == "exit" && component is IPointerExitHandler)
                {
                    ((IPointerExitHandler)component).OnPointerExit(data);
                    handled++;
                }
                else if (kind == "drag" && component is IDragHandler)
                {
                    ((IDragHandler)component).OnDrag(data);
                    handled++;
                }
            }
            // For a drag, the object's anchoredPosition is printed to show where the handlers
            // moved it.
            Console.WriteLine("pointer " + kind + " " + SceneWalk.PathOf(go.transform) + ": " + handled + " handler(s)"
                + (kind == "drag" ? ", at " + go.GetComponent<RectTransform>().anchoredPosition : ""));
        }

        static void Need(string[] words, int count, string usage)
        {
            // The count includes the command word: "wait" alone has one word, fewer than 2, so the
            // usage is thrown.
            if (words.Length < count)
            {
                throw new CommandError("usage: " + usage);
            }
        }

        // The text after the first few words of the line.
        static string Rest(string line, int words)
        {
            // Each pass skips leading whitespace and then one word, so Rest("tap  A B  x y", 3)
            // stops after "B" and returns "x y"; a line with fewer words returns an empty string.
            int i = 0;
            for (int w = 0; w < words; w++)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
            }
            return line.Substring(i).Trim();
        }

        static float Number(string text)
        {
            // Goes through Parse, so a bad number becomes a CommandError naming Single.
            return (float)Parse(text, typeof(float));
        }

        static object Parse(string text, Type type)
        {
            try
            {
                if (type.IsEnum)
                {
                    // The third argument makes enum names match ignoring case.
                    return Enum.Parse(type, text, true);
                }
                // Strings pass through unchanged, with no trimming beyond what Rest did; other
                // types are converted with the invariant culture.
                return type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Every conversion failure, including an empty or overflowing value, becomes one
                // message with the text and the type name, e.g. cannot read "x" as Single.
                throw new CommandError("cannot read \"" + text + "\" as " + type.Name);
            }
        }
    }
}
