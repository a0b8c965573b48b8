// Stand-in for Mono.Android (not served here): what the head's MainActivity, toast and the Resource designer
// files call. The display is a phone's (1080 x 2340 pixels at density 2.75); a toast shows on the console screen.
using System;
using ConsoleScreen;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Density { get; set; } = 2.75f;
    }
}

namespace Android.Content
{
    public class Context
    {
        public Res.Resources Resources { get; } = new Res.Resources();
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Content.Context
    {
        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }
    }

    public static class Application
    {
        public static Content.Context Context { get; set; } = new Content.Context();
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Content.Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Screen.Show("[toast] " + text);
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The Forms activity: LoadApplication hands the app to the console screen.</summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
        }

        protected void LoadApplication(Application application)
        {
            Screen.Reset();
            Application.Current = application;
            application.OnStart();
            Screen.ShowPage();
        }

        /// <summary>What the phone does when it starts the activity.</summary>
        public void Start()
        {
            OnCreate(null);
        }
    }
}
