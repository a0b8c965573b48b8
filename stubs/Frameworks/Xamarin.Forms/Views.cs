// Stand-in for Xamarin.Forms (not served here): visual elements, controls and layouts, as plain storage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement));

        public bool IsVisible { get => Get(true); set => Set(value); }
        public bool IsEnabled { get => Get(true); set => Set(value); }
        public double X { get => Get(0d); set => Set(value); }
        public double Y { get => Get(0d); set => Set(value); }
        public double Width { get => Get(-1d); set => Set(value); }
        public double Height { get => Get(-1d); set => Set(value); }
        public double WidthRequest { get => Get(-1d); set => Set(value); }
        public double HeightRequest { get => Get(-1d); set => Set(value); }
        public double MinimumHeightRequest { get => Get(-1d); set => Set(value); }
        public double Opacity { get => Get(1d); set => Set(value); }
        public double Rotation { get => Get(0d); set => Set(value); }
        public double TranslationX { get => Get(0d); set => Set(value); }
        public double TranslationY { get => Get(0d); set => Set(value); }
        public Color BackgroundColor { get => Get(Color.Default); set => Set(value); }
        public bool InputTransparent { get => Get(false); set => Set(value); }

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// This stub raises Focused at once and always returns true, whereas Xamarin.Forms hands
        /// the request to the platform view, returns false when none handles it, and raises Focused
        /// only when focus really moves.
        /// </summary>
        public bool Focus()
        {
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        /// <summary>
        /// This stub raises Unfocused on every call, even when the element never had focus, whereas
        /// Xamarin.Forms does nothing unless the element is focused and leaves the event to the
        /// platform.
        /// </summary>
        public void Unfocus()
        {
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>True when this element and every parent up to the page are visible.</summary>
        public bool IsShown()
        {
            // IsShown exists only in this stub; Xamarin.Forms has no such method on VisualElement.
            for (Element e = this; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }

        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }
    }

    public class View : VisualElement
    {
        public Thickness Margin { get => Get(default(Thickness)); set => Set(value); }
        public LayoutOptions HorizontalOptions { get => Get(LayoutOptions.Fill); set => Set(value); }
        public LayoutOptions VerticalOptions { get => Get(LayoutOptions.Fill); set => Set(value); }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }
        public int NumberOfTapsRequired { get => Get(1); set => Set(value); }
        public event EventHandler Tapped;

        /// <summary>
        /// This stub executes Command without asking CanExecute and passes plain EventArgs to
        /// Tapped, whereas Xamarin.Forms runs the command only when CanExecute(CommandParameter) is
        /// true and passes TappedEventArgs that carry the parameter.
        /// </summary>
        public void SendTapped(View sender)
        {
            Command?.Execute(CommandParameter);
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Label));
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Label));
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(Label));
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(Label));

        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get(FontAttributes.None); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get(TextAlignment.Start); set => Set(value); }
        public TextAlignment VerticalTextAlignment { get => Get(TextAlignment.Start); set => Set(value); }
        public Thickness Padding { get => Get(default(Thickness)); set => Set(value); }
        public LineBreakMode LineBreakMode { get => Get(LineBreakMode.WordWrap); set => Set(value); }
        public int MaxLines { get => Get(-1); set => Set(value); }
    }

    public class Entry : View
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public string Placeholder { get => Get<string>(); set => Set(value); }
        public bool IsPassword { get => Get(false); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public Color PlaceholderColor { get => Get(Color.Default); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get(FontAttributes.None); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get(TextAlignment.Start); set => Set(value); }
        /// <summary>
        /// Nothing in this stub raises Completed, whereas in Xamarin.Forms the platform raises it
        /// when the user finishes input, for example by pressing return.
        /// </summary>
        public event EventHandler Completed;
    }

    public class Button : View
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get(FontAttributes.None); set => Set(value); }
        public double BorderWidth { get => Get(0d); set => Set(value); }
        public Color BorderColor { get => Get(Color.Default); set => Set(value); }
        public int CornerRadius { get => Get(0); set => Set(value); }
        public Thickness Padding { get => Get(default(Thickness)); set => Set(value); }
        public ImageSource ImageSource { get => Get<ImageSource>(); set => Set(value); }
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
        public event EventHandler Clicked;

        /// <summary>
        /// This stub acts even when IsEnabled is false and executes Command with null, whereas
        /// Xamarin.Forms ignores a click on a disabled button and passes CommandParameter, a
        /// property this stub lacks.
        /// </summary>
        public void SendClicked()
        {
            Command?.Execute(null);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(ImageButton));
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(ImageButton));

        public ImageSource Source { get => Get<ImageSource>(); set => Set(value); }
        public Aspect Aspect { get => Get(Aspect.AspectFit); set => Set(value); }
        public Thickness Padding { get => Get(default(Thickness)); set => Set(value); }
        public int CornerRadius { get => Get(0); set => Set(value); }
        public double BorderWidth { get => Get(0d); set => Set(value); }
        public Color BorderColor { get => Get(Color.Default); set => Set(value); }
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
        public event EventHandler Clicked;

        /// <summary>
        /// As with Button, this stub does not check IsEnabled and gives Command null rather than
        /// CommandParameter, unlike Xamarin.Forms.
        /// </summary>
        public void SendClicked()
        {
            Command?.Execute(null);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public ImageSource Source { get => Get<ImageSource>(); set => Set(value); }
        public Aspect Aspect { get => Get(Aspect.AspectFit); set => Set(value); }
    }

    public class BoxView : View
    {
        public Color Color { get => Get(Color.Default); set => Set(value); }
        public double CornerRadius { get => Get(0d); set => Set(value); }
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get => Get(false); set => Set(value); }
        public Color Color { get => Get(Color.Default); set => Set(value); }
    }

    public class Switch : View
    {
        public Color ThumbColor { get => Get(Color.Default); set => Set(value); }
        public Color OnColor { get => Get(Color.Default); set => Set(value); }
        public event EventHandler<ToggledEventArgs> Toggled;

        public bool IsToggled
        {
            get => Get(false);
            set
            {
                var changed = value != IsToggled;
                Set(value);
                if (changed)
                {
                    Toggled?.Invoke(this, new ToggledEventArgs(value));
                }
            }
        }
    }

    public class ToggledEventArgs : EventArgs
    {
        public bool Value { get; }

        public ToggledEventArgs(bool value)
        {
            Value = value;
        }
    }

    public class Picker : View
    {
        readonly PickerItems items;

        public Picker()
        {
            items = new PickerItems(this);
        }

        public IList<string> Items => items;
        public string Title { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public Color TitleColor { get => Get(Color.Default); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get(FontAttributes.None); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get(TextAlignment.Start); set => Set(value); }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => Get(-1);
            set
            {
                var index = Math.Max(-1, Math.Min(value, items.Count - 1));
                if (index == SelectedIndex)
                {
                    return;
                }
                Set(index);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get => SelectedIndex >= 0 && SelectedIndex < items.Count ? items[SelectedIndex] : null;
            set => SelectedIndex = items.IndexOf(value as string);
        }

        /// <summary>Keeps SelectedIndex in range when items come and go; SelectedItem follows the index.</summary>
        class PickerItems : System.Collections.ObjectModel.Collection<string>
        {
            readonly Picker picker;

            public PickerItems(Picker picker)
            {
                this.picker = picker;
            }

            protected override void InsertItem(int index, string item)
            {
                base.InsertItem(index, item);
                picker.SelectedIndex = picker.SelectedIndex;
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                picker.SelectedIndex = picker.SelectedIndex;
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                picker.SelectedIndex = -1;
            }
        }
    }

    public class DatePicker : View
    {
        public string Format { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value); }
        public event EventHandler<DateChangedEventArgs> DateSelected;

        public DateTime Date
        {
            get => Get(DateTime.Today);
            set
            {
                var old = Date;
                Set(value);
                if (old != value)
                {
                    DateSelected?.Invoke(this, new DateChangedEventArgs(old, value));
                }
            }
        }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateTime OldDate { get; }
        public DateTime NewDate { get; }

        public DateChangedEventArgs(DateTime oldDate, DateTime newDate)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }
    }

    public class WebView : View
    {
        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatedEventArgs> Navigated;

        /// <summary>The scripts the page was asked to evaluate, newest last.</summary>
        public List<string> EvaluatedScripts { get; } = new List<string>();

        /// <summary>Setting an address navigates: Navigating (which may cancel), then Navigated; setting the
        /// source it already has is no change, as for any bindable property.</summary>
        public WebViewSource Source
        {
            get => Get<WebViewSource>();
            set
            {
                // Xamarin.Forms always stores the new source and lets the platform view raise
                // Navigating and Navigated while it loads, whereas this stub raises them itself,
                // synchronously, and keeps the old source when a handler cancels.
                if (value == Source || value is UrlWebViewSource url && !SendNavigating(url.Url))
                {
                    return;
                }
                Set(value);
                if (value is UrlWebViewSource loaded)
                {
                    Navigated?.Invoke(this, new WebNavigatedEventArgs(WebNavigationEvent.NewPage, value, loaded.Url, WebNavigationResult.Success));
                }
            }
        }

        /// <summary>A link followed in the page: true when the web view went there.</summary>
        public bool SendNavigating(string url)
        {
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, Get<WebViewSource>(), url);
            Navigating?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>Loads the page again: Navigating, then Navigated as a refresh.</summary>
        public void Reload()
        {
            // This stub raises the events itself and does nothing for a source that is not a URL,
            // whereas Xamarin.Forms only asks the platform view to reload.
            if (Source is UrlWebViewSource url && SendNavigating(url.Url))
            {
                Navigated?.Invoke(this, new WebNavigatedEventArgs(WebNavigationEvent.Refresh, url, url.Url, WebNavigationResult.Success));
            }
        }

        public void Eval(string script)
        {
            // This stub only records the script, whereas Xamarin.Forms passes it to the platform
            // view to run in the page.
            EvaluatedScripts.Add(script);
        }

        public Task<string> EvaluateJavaScriptAsync(string script)
        {
            // This stub completes at once with null whatever the script, whereas in Xamarin.Forms
            // the task gives the result of running the script in the page.
            Eval(script);
            return Task.FromResult<string>(null);
        }
    }

    public enum WebNavigationEvent { Back = 1, Forward, NewPage, Refresh }
    public enum WebNavigationResult { Success = 1, Cancel, Timeout, Failure }

    public class WebNavigationEventArgs : EventArgs
    {
        public WebNavigationEvent NavigationEvent { get; }
        public WebViewSource Source { get; }
        public string Url { get; }

        protected WebNavigationEventArgs(WebNavigationEvent navigationEvent, WebViewSource source, string url)
        {
            NavigationEvent = navigationEvent;
            Source = source;
            Url = url;
        }
    }

    public class WebNavigatingEventArgs : WebNavigationEventArgs
    {
        public bool Cancel { get; set; }

        public WebNavigatingEventArgs(WebNavigationEvent navigationEvent, WebViewSource source, string url) : base(navigationEvent, source, url)
        {
        }
    }

    public class WebNavigatedEventArgs : WebNavigationEventArgs
    {
        public WebNavigationResult Result { get; }

        public WebNavigatedEventArgs(WebNavigationEvent navigationEvent, WebViewSource source, string url, WebNavigationResult result) : base(navigationEvent, source, url)
        {
            Result = result;
        }
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get => Get(default(Thickness)); set => Set(value); }
        public bool IsClippedToBounds { get => Get(false); set => Set(value); }
    }

    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            Children = new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }

        public override IEnumerable<Element> LogicalChildren()
        {
            return Children;
        }
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get => Get(StackOrientation.Vertical); set => Set(value); }
        public double Spacing { get => Get(6d); set => Set(value); }
    }

    public class AbsoluteLayout : Layout<View>
    {
    }

    public class RelativeLayout : Layout<View>
    {
    }

    public class FlexLayout : Layout<View>
    {
    }

    public class RowDefinition : BindableObject
    {
        public GridLength Height { get => Get(GridLength.Star); set => Set(value); }
    }

    public class ColumnDefinition : BindableObject
    {
        public GridLength Width { get => Get(GridLength.Star); set => Set(value); }
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid));
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid));

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public double RowSpacing { get => Get(6d); set => Set(value); }
        public double ColumnSpacing { get => Get(6d); set => Set(value); }

        public static int GetRow(BindableObject view)
        {
            return (int)view.GetValue(RowProperty);
        }

        public static void SetRow(BindableObject view, int value)
        {
            view.SetValue(RowProperty, value);
        }

        public static int GetColumn(BindableObject view)
        {
            return (int)view.GetValue(ColumnProperty);
        }

        public static void SetColumn(BindableObject view, int value)
        {
            view.SetValue(ColumnProperty, value);
        }
    }

    public class ContentView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView));

        public View Content { get => Get<View>(); set => SetChild(value); }

        public override IEnumerable<Element> LogicalChildren()
        {
            return Only(Content);
        }
    }

    public class Frame : ContentView
    {
        public Color BorderColor { get => Get(Color.Default); set => Set(value); }
        public float CornerRadius { get => Get(-1f); set => Set(value); }
        public bool HasShadow { get => Get(true); set => Set(value); }
    }

    public class RefreshView : ContentView
    {
        public bool IsRefreshing { get => Get(false); set => Set(value); }
        public Color RefreshColor { get => Get(Color.Default); set => Set(value); }
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
    }

    public class ScrollView : Layout
    {
        public ScrollOrientation Orientation { get => Get(ScrollOrientation.Vertical); set => Set(value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => Get(ScrollBarVisibility.Default); set => Set(value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => Get(ScrollBarVisibility.Default); set => Set(value); }
        public double ScrollX { get => Get(0d); private set => Set(value); }
        public double ScrollY { get => Get(0d); private set => Set(value); }

        public View Content { get => Get<View>(); set => SetChild(value); }

        public override IEnumerable<Element> LogicalChildren()
        {
            return Only(Content);
        }

        public Task ScrollToAsync(double x, double y, bool animated)
        {
            // This stub stores the position at once, ignores animated, does not clamp to the
            // content size and raises no Scrolled event, whereas in Xamarin.Forms the platform
            // scrolls and the task completes when it has.
            ScrollX = x;
            ScrollY = y;
            return Task.CompletedTask;
        }
    }

    public class DataTemplate
    {
        readonly Func<object> loadTemplate;

        public DataTemplate()
        {
        }

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        /// <summary>Set by the XAML loader for a template written in XAML.</summary>
        internal Func<object> Loader { get; set; }

        public object CreateContent()
        {
            // With neither a loader nor XAML content this stub gives null, whereas Xamarin.Forms
            // throws InvalidOperationException when a template has nothing to load.
            return (loadTemplate ?? Loader)?.Invoke();
        }
    }

    public class Cell : Element
    {
    }

    public class ViewCell : Cell
    {
        public View View { get => Get<View>(); set => SetChild(value); }

        public override IEnumerable<Element> LogicalChildren()
        {
            return Only(View);
        }
    }
}
