// Stand-in for Xamarin.Forms (not served here): value types, enums, image and web view sources, and the
// conversions that XAML and SetValue apply.
using System;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms
{
    public struct Color
    {
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public Color(double r, double g, double b, double a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// Three-digit codes are doubled and eight-digit codes give alpha first; a four-digit code
        /// is read as plain RGB bits, whereas the library reads it as #ARGB.
        /// </summary>
        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 3)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            var v = uint.Parse(hex, NumberStyles.HexNumber);
            var a = hex.Length == 8 ? (v >> 24) & 0xFF : 0xFF;
            return new Color(((v >> 16) & 0xFF) / 255.0, ((v >> 8) & 0xFF) / 255.0, (v & 0xFF) / 255.0, a / 255.0);
        }

        public static Color FromRgb(int r, int g, int b)
        {
            return new Color(r / 255.0, g / 255.0, b / 255.0);
        }

        public static readonly Color Default = new Color(-1, -1, -1, -1);
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color Gray = FromHex("#808080");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Purple = FromHex("#800080");
        public static readonly Color Blue = FromHex("#0000FF");
        public static readonly Color Green = FromHex("#008000");
        public static readonly Color Orange = FromHex("#FFA500");
        public static readonly Color LightGray = FromHex("#D3D3D3");
    }

    public struct Thickness
    {
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }

        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform)
        {
        }

        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public static implicit operator Thickness(double uniform)
        {
            return new Thickness(uniform);
        }
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);

        public static implicit operator GridLength(double absoluteValue)
        {
            return new GridLength(absoluteValue);
        }
    }

    public struct LayoutOptions
    {
        /// <summary>
        /// Alignment is a name string, whereas the library's LayoutOptions holds a LayoutAlignment
        /// and an Expands flag.
        /// </summary>
        public string Alignment { get; }

        LayoutOptions(string alignment)
        {
            Alignment = alignment;
        }

        public static readonly LayoutOptions Start = new LayoutOptions("Start");
        public static readonly LayoutOptions Center = new LayoutOptions("Center");
        public static readonly LayoutOptions End = new LayoutOptions("End");
        public static readonly LayoutOptions Fill = new LayoutOptions("Fill");
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions("StartAndExpand");
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions("CenterAndExpand");
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions("EndAndExpand");
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions("FillAndExpand");
    }

    public enum TextAlignment { Start, Center, End }
    public enum FontAttributes { None, Bold, Italic }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum StackOrientation { Vertical, Horizontal }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum ScrollBarVisibility { Default, Always, Never }
    public enum NamedSize { Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }

    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file)
        {
            return new FileImageSource { File = file };
        }

        public static implicit operator ImageSource(string source)
        {
            // Every string becomes a file source, web addresses included, whereas the library
            // makes a UriImageSource from an absolute address that is not a file URI.
            return source == null ? null : FromFile(source);
        }
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }

        public override string ToString()
        {
            return "File: " + File;
        }
    }

    public abstract class WebViewSource : Element
    {
        public static implicit operator WebViewSource(string url)
        {
            return url == null ? null : new UrlWebViewSource { Url = url };
        }
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public string Html { get; set; }
        public string BaseUrl { get; set; }
    }

    /// <summary>What XAML text and SetValue values become for a property's type.</summary>
    public static class Conversions
    {
        public static object To(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is string s)
            {
                return FromString(s, type);
            }
            if (type == typeof(ImageSource) && value is Uri uri)
            {
                return ImageSource.FromFile(uri.ToString());
            }
            if (type == typeof(GridLength) || type == typeof(Thickness))
            {
                return FromString(Convert.ToString(value, CultureInfo.InvariantCulture), type);
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                return Enum.ToObject(target, value);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        static double D(string s)
        {
            return double.Parse(s.Trim(), CultureInfo.InvariantCulture);
        }

        static object FromString(string s, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object))
            {
                return s;
            }
            if (target == typeof(ImageSource))
            {
                return (ImageSource)s;
            }
            if (target == typeof(WebViewSource))
            {
                return (WebViewSource)s;
            }
            if (target == typeof(double))
            {
                return Enum.TryParse(s, out NamedSize named) ? Device.GetNamedSize(named, null) : D(s);
            }
            if (target == typeof(Color))
            {
                // Only the few colors declared on Color above can be named; any other name makes
                // GetField return null and the cast throw, whereas the library's converter knows
                // all of its named colors.
                return s.StartsWith("#") ? Color.FromHex(s) : (Color)typeof(Color).GetField(s).GetValue(null);
            }
            if (target == typeof(Thickness))
            {
                var p = s.Split(',').Select(D).ToArray();
                return p.Length == 1 ? new Thickness(p[0]) : p.Length == 2 ? new Thickness(p[0], p[1]) : new Thickness(p[0], p[1], p[2], p[3]);
            }
            if (target == typeof(GridLength))
            {
                if (s == "Auto")
                {
                    return GridLength.Auto;
                }
                if (s.EndsWith("*"))
                {
                    return new GridLength(s == "*" ? 1 : D(s.TrimEnd('*')), GridUnitType.Star);
                }
                return new GridLength(D(s));
            }
            if (target == typeof(LayoutOptions))
            {
                return typeof(LayoutOptions).GetField(s).GetValue(null);
            }
            if (target.IsEnum)
            {
                return Enum.Parse(target, s.Replace(",", ", "), true);
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(s, target, CultureInfo.InvariantCulture);
        }
    }
}
