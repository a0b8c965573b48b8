using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using ConsoleScreen;
using SELDALIA;
using SELDALIA.Droid;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELDALIA.Tests
{
    /// <summary>The portal stand-in on a free loopback port, and the app's UI loop on the console screen.</summary>
    public sealed class Portal : IDisposable
    {
        Process server;
        string state;
        public readonly string Url;

        public Portal()
        {
            // Binding port 0 lets the OS pick a free loopback port; the listener is stopped at
            // once so the server process can bind that same port.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("SELDALIA_DATA", Path.Combine(Path.GetTempPath(), "seldalia-tests-" + Guid.NewGuid().ToString("N")));
            // Requests to any other host, such as the photo hosts, are sent through the portal's
            // address; loopback is exempt so calls to the portal go to it directly.
            Environment.SetEnvironmentVariable("http_proxy", Url);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
            // Output is discarded; the tests read Screen.Shown instead.
            Screen.Out = TextWriter.Null;
            Screen.StartLoop();
        }

        /// <summary>Starts the portal stand-in again on the same address, with the state it kept in its file.</summary>
        public void Restart()
        {
            if (server != null)
            {
                // Kill(true) ends the whole process tree, and waiting for exit frees the port
                // before the new server binds the same Url.
                server.Kill(true);
                server.WaitForExit();
            }
            // From the test output folder (tests/SELDALIA.Tests/bin/Debug/<framework>/), five
            // levels up is the folder that holds stubs.
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
            var start = new ProcessStartInfo("dotnet", $"{root}/stubs/PortalServer/bin/Debug/net10.0/PortalServer.dll --urls {Url}") { RedirectStandardOutput = true, RedirectStandardError = true };
            // Restart keeps the state file, so tokens issued before a restart stay valid; only
            // Start picks a new one.
            start.Environment["PORTAL_STATE"] = state;
            server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { };
            // The output is read and dropped so a full pipe cannot stall the server.
            server.BeginOutputReadLine();
            using (var client = new HttpClient())
            {
                // Up to 100 tries 200 ms apart (about 20 s). Any HTTP answer, even 404, counts as
                // up; a refused connection surfaces as AggregateException from Wait.
                for (var i = 0; i < 100; i++)
                {
                    try
                    {
                        client.GetAsync(Url + "/").Wait();
                        break;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(200);
                    }
                }
            }
        }

        /// <summary>Starts the app as the phone does, with a clean slate of preferences and the default flavor,
        /// against the portal stand-in with a fresh state file.</summary>
        public int Start(Action flavor = null)
        {
            // A fresh state file per test, so tokens and the per-day scan counts never carry over
            // between tests.
            state = Path.Combine(Path.GetTempPath(), "seldalia-tests-state-" + Guid.NewGuid().ToString("N") + ".json");
            Restart();
            Screen.Invoke(() =>
            {
                // App's flags are statics shared by every test, so each is reset here; flavor runs
                // last so it can override them.
                Preferences.Clear();
                App.NewWeb = true;
                App.IsWoWch = App.IsForEn = App.IsLabor = App.IsEvaluationTest = false;
                App.PushFun = "";
                App.AppWebURL = Url;
                App.AppCallURL = Url + "/AppCall";
                flavor?.Invoke();
            });
            // Taken before the app starts, so Expect only matches what this start prints.
            var from = Screen.Shown.Length;
            Screen.Invoke(() => new MainActivity().Start());
            return from;
        }

        public int Login(string account, string password)
        {
            var from = Screen.Shown.Length;
            Screen.Do("type acc " + account);
            Screen.Do("type pwd " + password);
            Screen.Do("tap loginbutton");
            return from;
        }

        /// <summary>Waits for the text on the screen after line `from`; fails the test when it does not come.</summary>
        public static string Expect(string text, int from)
        {
            var line = Screen.WaitFor(text, from);
            Assert.True(line != null, "not shown: " + text + "\n" + string.Join("\n", Screen.Shown.Skip(from).Where(l => !l.StartsWith("  "))));
            return line;
        }

        /// <summary>Waits until the current page shows the text (it is printed again each time).</summary>
        public static void Shows(string text)
        {
            for (var i = 0; i < 50; i++)
            {
                if (Screen.Do("show").Any(l => l.Contains(text)))
                {
                    return;
                }
                Thread.Sleep(200);
            }
            Assert.Fail("the page does not show: " + text + "\n" + string.Join("\n", Screen.Do("show")));
        }

        /// <summary>Holds the code up to the camera once it is open again after line `from`.</summary>
        public static int Scan(string code, int from)
        {
            Expect("[camera]", from);
            var now = Screen.Shown.Length;
            Screen.Do("scan " + code);
            return now;
        }

        /// <summary>The connections to the portal still open on this machine (its TCP tables), once the app's calls are done.</summary>
        public int OpenConnections()
        {
            // /proc/net/tcp gives ports as four uppercase hex digits, e.g. port 5000 is ":1388".
            // Field 2 is the remote address and state 01 is ESTABLISHED. Where neither file exists
            // the count is always 0.
            var port = ":" + new Uri(Url).Port.ToString("X4");
            var open = 0;
            for (var i = 0; i < 20; i++)
            {
                // Lets queued UI work finish before counting.
                Screen.Invoke(() => { });
                open = new[] { "/proc/net/tcp", "/proc/net/tcp6" }.Where(File.Exists).SelectMany(File.ReadLines)
                    .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    .Count(f => f[2].EndsWith(port) && f[3] == "01");
                if (open == 0)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            return open;
        }

        public void Dispose()
        {
            server.Kill(true);
        }
    }

    /// <summary>
    /// One Portal is shared by every test in the "portal" collection. Parallel runs are off for the
    /// assembly because App, Preferences and Screen are shared.
    /// </summary>
    [CollectionDefinition("portal")]
    public class PortalCollection : ICollectionFixture<Portal>
    {
    }
}
