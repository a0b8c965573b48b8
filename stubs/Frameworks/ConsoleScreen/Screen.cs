// The console screen: stand-in for the phone's renderer and its UI thread. One loop runs posted work and the
// user's commands in turn; after each command it prints the visible part of the current page, and it prints
// alerts, toasts, sounds, what the launcher opens and the camera as they happen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ConsoleScreen
{
    public static class Screen
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly List<string> shown = new List<string>();
        static readonly Queue<string> heldCodes = new Queue<string>();
        static Thread uiThread;
        static TaskCompletionSource<bool> alert;
        static string alertAccept;
        static TaskCompletionSource<string> camera;
        static bool quit;

        public static TextWriter Out { get; set; } = Console.Out;

        public const string Help = "commands: show | type NAME TEXT | tap NAME (or #N, the Nth unnamed button or image) | pick NAME INDEX | toggle NAME | item LIST INDEX | js TEXT | nav NAME URL | scan TEXT | quit | help";

        /// <summary>Everything the screen has shown, in order.</summary>
        public static string[] Shown
        {
            get
            {
                lock (shown)
                {
                    return shown.ToArray();
                }
            }
        }

        public static void Show(string line)
        {
            lock (shown)
            {
                shown.Add(line);
                Out.WriteLine(line);
            }
        }

        public static void Post(Action action)
        {
            queue.Add(action);
        }

        /// <summary>Runs the UI loop on this thread until quit.</summary>
        public static void RunLoop()
        {
            uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            while (!quit)
            {
                var action = queue.Take();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Show("[error] " + ex.GetBaseException().Message);
                }
            }
        }

        /// <summary>Starts the UI loop on a thread of its own (the head runs it on the main thread).</summary>
        public static void StartLoop()
        {
            if (uiThread == null)
            {
                var started = new ManualResetEventSlim();
                new Thread(() => { Post(started.Set); RunLoop(); }) { IsBackground = true }.Start();
                started.Wait();
            }
        }

        /// <summary>Runs work on the UI loop and waits for it.</summary>
        public static void Invoke(Action action)
        {
            if (Thread.CurrentThread == uiThread)
            {
                action();
                return;
            }
            var done = new TaskCompletionSource<bool>();
            Post(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Reads the user's commands from the input until it ends or quit; each waits for the screen to settle.</summary>
        public static void ReadCommands(TextReader input)
        {
            string line;
            Show(Help);
            while (!quit && (line = input.ReadLine()) != null)
            {
                Do(line);
                Settle();
                if (line.StartsWith("scan ") && line.Trim().Length > 4)
                {
                    // a scanning page opens the camera again after a pause: typed-ahead codes wait for it
                    for (var waited = 0; camera == null && waited < 6000; waited += 100)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
            Settle(6000);
            Post(() => quit = true);
        }

        /// <summary>Waits until the loop has had nothing to do for a moment.</summary>
        public static void Settle(int quietMilliseconds = 400)
        {
            var quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow - quietSince < TimeSpan.FromMilliseconds(quietMilliseconds) && !quit)
            {
                Thread.Sleep(50);
                if (queue.Count > 0)
                {
                    quietSince = DateTime.UtcNow;
                }
            }
        }

        /// <summary>Carries out one command on the UI loop and returns what the screen showed meanwhile.</summary>
        public static string[] Do(string command)
        {
            var before = Shown.Length;
            Show("> " + command);
            try
            {
                Invoke(() => Execute(command.Trim()));
            }
            catch (Exception ex)
            {
                Show("[error] " + ex.GetBaseException().Message);
            }
            return Shown.Skip(before).ToArray();
        }

        /// <summary>Waits until the screen shows a line containing the text; returns that line or null.</summary>
        public static string WaitFor(string text, int fromLine = 0, int timeoutSeconds = 10)
        {
            var until = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (DateTime.UtcNow < until)
            {
                var found = Shown.Skip(fromLine).FirstOrDefault(l => l.Contains(text));
                if (found != null)
                {
                    return found;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        static void Execute(string command)
        {
            if (alert != null)
            {
                var answer = alert;
                alert = null;
                answer.SetResult(command == "1" || command == alertAccept);
                return;
            }
            var words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0] : "";
            var name = words.Length > 1 ? words[1] : "";
            var rest = words.Length > 2 ? words[2] : "";
            var page = Application.Current?.MainPage;
            switch (verb)
            {
                case "":
                case "show":
                    break;
                case "help":
                    Show(Help);
                    return;
                case "quit":
                    quit = true;
                    return;
                case "scan":
                    var code = command.Length > 4 ? command.Substring(5) : "";
                    if (camera == null)
                    {
                        heldCodes.Enqueue(code);
                        Show("[camera] not open yet: the code is held up to it");
                        return;
                    }
                    var reading = camera;
                    camera = null;
                    reading.SetResult(code == "" ? null : code);
                    return;
                case "js":
                    var bridge = Find<WebView>(page, null).FirstOrDefault(w => w.GetType().GetMethod("InvokeAction") != null);
                    if (bridge == null)
                    {
                        Show("no page in a web view calls the app here");
                        return;
                    }
                    bridge.GetType().GetMethod("InvokeAction").Invoke(bridge, new object[] { command.Substring(3) });
                    return;
                default:
                    var target = (name.StartsWith("#") ? Unnamed(page).ElementAtOrDefault(int.Parse(name.Substring(1))) : page?.FindByName(name)) as VisualElement;
                    if (target == null || !target.IsShown())
                    {
                        Show(name + " is not on the screen");
                        return;
                    }
                    if (!Act(verb, target, rest))
                    {
                        Show("unknown command: " + command + "\n" + Help);
                        return;
                    }
                    break;
            }
            ShowPage();
        }

        static bool Act(string verb, VisualElement target, string rest)
        {
            switch (verb)
            {
                case "type" when target is Entry entry:
                    entry.Text = rest;
                    entry.Unfocus();
                    return true;
                case "tap":
                    Tap(target);
                    return true;
                case "pick" when target is Picker picker:
                    picker.SelectedIndex = int.Parse(rest);
                    picker.Unfocus();
                    return true;
                case "toggle" when target is Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return true;
                case "nav" when target is WebView web:
                    web.Source = rest;
                    return true;
                case "item" when target is Sharpnado.Presentation.Forms.RenderedViews.HorizontalListView list:
                    var view = list.ItemViews.ElementAtOrDefault(int.Parse(rest));
                    var button = view?.Descendants().OfType<VisualElement>().FirstOrDefault(v => v is ImageButton || v is Button || v is View g && g.GestureRecognizers.Count > 0);
                    if (button != null)
                    {
                        Tap(button);
                    }
                    return true;
                default:
                    return false;
            }
        }

        static void Tap(VisualElement target)
        {
            switch (target)
            {
                case Button button:
                    button.SendClicked();
                    break;
                case ImageButton imageButton:
                    imageButton.SendClicked();
                    break;
                case View view:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        tap.SendTapped(view);
                    }
                    break;
            }
        }

        /// <summary>A new application: the dialogs and the camera of the one before are gone.</summary>
        public static void Reset()
        {
            alert = null;
            camera = null;
            heldCodes.Clear();
        }

        public static void PageChanged(Page page)
        {
            Show("[page] " + (page == null ? "" : page.GetType().Name));
        }

        public static Task<bool> Alert(string title, string message, string accept, string cancel)
        {
            Show($"[alert] {title}: {message} [{(accept == null ? cancel : "1 " + accept + " / 2 " + cancel)}]");
            if (accept == null)
            {
                return Task.FromResult(false);
            }
            alertAccept = accept;
            alert = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            return alert.Task;
        }

        /// <summary>The camera: the next `scan TEXT` is the code it reads (null when cancelled).</summary>
        public static Task<string> Camera(string topText, bool frontCamera)
        {
            Show($"[camera] {(frontCamera ? "front" : "back")} camera open: {topText} (scan TEXT, or scan alone to cancel)");
            if (heldCodes.Count > 0)
            {
                var code = heldCodes.Dequeue();
                return Task.FromResult(code == "" ? null : code);
            }
            camera = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            return camera.Task;
        }

        /// <summary>Prints the visible part of the current page.</summary>
        public static void ShowPage()
        {
            var page = Application.Current?.MainPage;
            if (page == null)
            {
                return;
            }
            Show("=== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " " + page.Title));
            foreach (var line in Lines(page))
            {
                Show("  " + line);
            }
        }

        static IEnumerable<string> Lines(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            var name = string.IsNullOrEmpty(element.StyleId) ? "" : " " + element.StyleId;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    yield return "[label" + name + "] " + label.Text;
                    break;
                case Entry entry:
                    yield return "[entry" + name + "] " + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text);
                    break;
                case Button button:
                    yield return "[button" + (name == "" ? " #" + Unnamed(Application.Current.MainPage).IndexOf(button) : name) + "] " + button.Text;
                    break;
                case Image image when name == "" && image.GestureRecognizers.Count > 0:
                    yield return "[image #" + Unnamed(Application.Current.MainPage).IndexOf(image) + "] " + image.Source;
                    break;
                case ImageButton imageButton when name != "":
                    yield return "[imagebutton" + name + "] " + imageButton.Source;
                    break;
                case Picker picker:
                    yield return "[picker" + name + "] " + (picker.SelectedItem ?? "(" + picker.Title + ")") + "  items: " + string.Join(" | ", picker.Items);
                    break;
                case Switch toggle:
                    yield return "[switch" + name + "] " + (toggle.IsToggled ? "on" : "off");
                    break;
                case ActivityIndicator indicator when indicator.IsRunning:
                    yield return "[loading]";
                    break;
                case WebView web:
                    var source = web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource ? "(loading page)" : "";
                    yield return "[web" + name + "] " + source;
                    break;
                case Sharpnado.Presentation.Forms.RenderedViews.HorizontalListView list:
                    yield return "[list" + name + "] " + string.Join("  ", list.ItemViews.Select((v, i) => i + ":" + string.Join("/", v.Descendants().OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)))));
                    yield break;
            }
            foreach (var child in element.LogicalChildren())
            {
                foreach (var line in Lines(child))
                {
                    yield return line;
                }
            }
        }

        /// <summary>The shown buttons and tappable images without a name, in page order: `tap #N` taps the Nth.</summary>
        static List<View> Unnamed(Element page)
        {
            return Find<View>(page, null).Where(v => string.IsNullOrEmpty(v.StyleId) && (v is Button || v is Image && v.GestureRecognizers.Count > 0)).ToList();
        }

        static IEnumerable<T> Find<T>(Element element, Element parent) where T : VisualElement
        {
            return element == null ? Enumerable.Empty<T>() : element.Descendants().OfType<T>().Where(v => v.IsShown());
        }

        class UiContext : SynchronizationContext
        {
            /// <summary>
            /// Unlike the base SynchronizationContext, whose Post queues work to the thread pool,
            /// this one runs each continuation in turn on the screen loop.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Screen.Post(() => d(state));
            }

            /// <summary>
            /// The base Send runs the callback on the calling thread. This one runs it on the loop
            /// and waits, or runs it inline when already on the loop.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                Invoke(() => d(state));
            }
        }
    }
}
