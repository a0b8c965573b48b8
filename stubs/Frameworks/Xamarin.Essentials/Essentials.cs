// Stand-in for Xamarin.Essentials (not served here): preferences kept in a file (a phone keeps them between
// starts), connectivity from this machine's network interfaces, the launcher shown on the console screen,
// the cache folder and the files handed to the launcher.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;
using ConsoleScreen;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();

        /// <summary>The file the preferences live in (SELDALIA_PREFERENCES, else in the app's data folder).</summary>
        public static string FilePath => Environment.GetEnvironmentVariable("SELDALIA_PREFERENCES") ?? Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        /// <summary>
        /// Only string values are stored, whereas the library also has typed Get and Set overloads
        /// for bool, int, double and other types.
        /// </summary>
        public static string Get(string key, string defaultValue)
        {
            lock (gate)
            {
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string key, string value)
        {
            lock (gate)
            {
                var all = Load();
                all[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
            }
        }

        public static void Remove(string key)
        {
            lock (gate)
            {
                var all = Load();
                if (all.Remove(key))
                {
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
                }
            }
        }

        public static void Clear()
        {
            lock (gate)
            {
                File.Delete(FilePath);
            }
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    /// <summary>
    /// NetworkAccess here only ever gives Internet or None, whereas the library can also report
    /// Local, ConstrainedInternet or Unknown.
    /// </summary>
    public static class Connectivity
    {
        /// <summary>Internet while this machine has a network interface up besides loopback.</summary>
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class FileSystem
    {
        static string Folder(string name)
        {
            var path = Path.Combine(Environment.GetEnvironmentVariable("SELDALIA_DATA") ?? Path.Combine(Path.GetTempPath(), "seldalia"), name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string CacheDirectory => Folder("cache");
        public static string AppDataDirectory => Folder("data");
    }

    public abstract class FileBase
    {
        protected FileBase(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class OpenFileRequest
    {
        public OpenFileRequest(string title, ReadOnlyFile file)
        {
            Title = title;
            File = file;
        }

        public string Title { get; set; }
        public ReadOnlyFile File { get; set; }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            return OpenAsync(new Uri(uri));
        }

        public static Task OpenAsync(Uri uri)
        {
            Screen.Show("[open] " + uri.OriginalString);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(OpenFileRequest request)
        {
            var file = request.File;
            Screen.Show($"[open] {request.Title}: {file.FullPath} ({file.ContentType}, {(File.Exists(file.FullPath) ? new FileInfo(file.FullPath).Length + " bytes" : "missing")})");
            return Task.CompletedTask;
        }
    }

    public static class Platform
    {
        /// <summary>
        /// Does nothing here, whereas the library's Init records the current activity that its
        /// Android features need.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
        }
    }
}
