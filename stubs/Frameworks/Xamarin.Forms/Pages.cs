// Stand-in for Xamarin.Forms (not served here): application, pages, Device, platform configuration and the
// XAML attributes. The console screen (ConsoleScreen.Screen) plays the renderer's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ConsoleScreen;

namespace Xamarin.Forms
{
    public class ResourceDictionary : Dictionary<string, object>
    {
    }

    public class Application : Element
    {
        public static Application Current { get; set; }

        public Application()
        {
            Current = this;
        }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Page MainPage
        {
            get => Get<Page>();
            set
            {
                SetChild(value);
                Screen.PageChanged(value);
            }
        }

        /// <summary>
        /// Nothing is written, so Properties are gone at the next start, whereas the library saves
        /// them to storage.
        /// </summary>
        public Task SavePropertiesAsync()
        {
            return Task.CompletedTask;
        }

        protected internal virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }
    }

    public class Page : VisualElement
    {
        public string Title { get => Get<string>(); set => Set(value); }
        public Thickness Padding { get => Get(default(Thickness)); set => Set(value); }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return Screen.Alert(title, message, null, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return Screen.Alert(title, message, accept, cancel);
        }

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform
        {
            return new PlatformElementConfiguration<T, Page>(this);
        }
    }

    public class ContentPage : Page
    {
        public View Content { get => Get<View>(); set => SetChild(value); }

        public override IEnumerable<Element> LogicalChildren()
        {
            return Only(Content);
        }
    }

    /// <summary>
    /// Has no navigation stack or PushAsync, unlike the library; only the attached HasNavigationBar
    /// value is kept.
    /// </summary>
    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);

        public static void SetHasNavigationBar(BindableObject page, bool value)
        {
            page.SetValue(HasNavigationBarProperty, value);
        }
    }

    public interface IConfigPlatform
    {
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> where TPlatform : IConfigPlatform
    {
        TElement Element { get; }
    }

    class PlatformElementConfiguration<TPlatform, TElement> : IPlatformElementConfiguration<TPlatform, TElement> where TPlatform : IConfigPlatform
    {
        public PlatformElementConfiguration(TElement element)
        {
            Element = element;
        }

        public TElement Element { get; }
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";

        /// <summary>The Android head is the one this program runs as.</summary>
        public static string RuntimePlatform => Android;

        public static void BeginInvokeOnMainThread(Action action)
        {
            Screen.Post(action);
        }

        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Screen.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        /// <summary>
        /// Fixed sizes that ignore targetElementType, whereas the library asks the platform, so its
        /// sizes differ by device.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Only sets the flag, whereas the library's Init also registers the platform renderers and
        /// device services.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class iOS : IConfigPlatform
    {
    }

    public sealed class Android : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        public static IPlatformElementConfiguration<iOS, Xamarin.Forms.Page> SetUseSafeArea(this IPlatformElementConfiguration<iOS, Xamarin.Forms.Page> config, bool value)
        {
            config.Element.SetValue(UseSafeAreaProperty, value);
            return config;
        }

        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Page), false);
    }
}

namespace Xamarin.Forms.Xaml
{
    [Flags]
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }
}
