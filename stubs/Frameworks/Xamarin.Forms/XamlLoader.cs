// Stand-in for Xamarin.Forms' run-time XAML loader: builds the element tree of a page from its XAML text.
// Types from the default xmlns and clr-namespace, attributes and property elements, attached properties,
// content properties, event handlers bound to the root's methods, value conversion, StaticResource,
// x:Static, Binding, OnPlatform/On (the Android value), DataTemplate (each with its own name scope) and
// x:String resources. ConstraintExpression and other layout-only markup are read and left aside.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Parses the XAML text with XDocument and walks it recursively: Create builds an object for
    /// each element, Fill applies its attributes through SetMember and Markup and attaches its
    /// children, and a NameScope collects the x:Name entries for each page or DataTemplate.
    /// </summary>
    public static class Extensions
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            var root = XDocument.Parse(xaml).Root;
            var scope = new NameScope();
            if (view is Element element)
            {
                NameScope.SetNameScope(element, scope);
            }
            Fill(view, root, view, scope);
            return view;
        }

        static object Create(XElement e, object root, NameScope scope)
        {
            if (e.Name.NamespaceName == X)
            {
                return e.Value;
            }
            var type = ResolveType(e.Name, e);
            if (type == typeof(OnPlatform))
            {
                var on = e.Descendants().FirstOrDefault(o => o.Name.LocalName == "On" && ((string)o.Attribute("Platform") ?? "").Split(',').Select(p => p.Trim()).Contains(Device.RuntimePlatform));
                return on == null ? null : Markup((string)on.Attribute("Value"), null, null, on, root);
            }
            if (type == typeof(DataTemplate))
            {
                var content = e.Elements().First();
                return new DataTemplate { Loader = () => CreateScoped(content, root) };
            }
            var obj = Activator.CreateInstance(type);
            Fill(obj, e, root, scope);
            return obj;
        }

        static object CreateScoped(XElement e, object root)
        {
            var scope = new NameScope();
            var obj = Create(e, root, scope);
            if (obj is Element element)
            {
                NameScope.SetNameScope(element, scope);
            }
            return obj;
        }

        static void Fill(object obj, XElement e, object root, NameScope scope)
        {
            foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (a.Name.NamespaceName == X)
                {
                    if (a.Name.LocalName == "Name")
                    {
                        scope.RegisterName(a.Value, obj);
                        if (obj is Element named)
                        {
                            named.StyleId = a.Value;
                        }
                    }
                    continue;
                }
                SetMember(obj, a.Name.LocalName, a.Value, null, e, root);
            }
            foreach (var child in e.Elements())
            {
                var local = child.Name.LocalName;
                if (child.Name.NamespaceName != X && local.Contains("."))
                {
                    var member = local.Substring(local.IndexOf('.') + 1);
                    var values = child.Elements().Select(c => Create(c, root, scope)).ToList();
                    var property = obj.GetType().GetProperty(member);
                    if (property != null && !property.CanWrite && property.GetValue(obj) is IList list)
                    {
                        values.ForEach(v => list.Add(v));
                    }
                    else if (obj is Application app && member == "Resources")
                    {
                        AddResources(app.Resources, child.Elements().SelectMany(c => c.Name.LocalName == "ResourceDictionary" ? c.Elements() : new[] { c }), root, scope);
                    }
                    else if (values.Count > 0)
                    {
                        SetMember(obj, local, null, values[0], child, root);
                    }
                    continue;
                }
                var value = Create(child, root, scope);
                // Children go only to the content slots of the types listed here and are dropped
                // for any other parent, whereas Xamarin.Forms finds the target through
                // ContentPropertyAttribute.
                switch (obj)
                {
                    case Layout<View> layout:
                        layout.Children.Add((View)value);
                        break;
                    case ContentView content:
                        content.Content = (View)value;
                        break;
                    case ContentPage page:
                        page.Content = (View)value;
                        break;
                    case ScrollView scroll:
                        scroll.Content = (View)value;
                        break;
                    case ViewCell cell:
                        cell.View = (View)value;
                        break;
                    case ResourceDictionary dictionary:
                        AddResources(dictionary, new[] { child }, root, scope);
                        break;
                }
            }
        }

        static void AddResources(ResourceDictionary dictionary, IEnumerable<XElement> items, object root, NameScope scope)
        {
            foreach (var item in items)
            {
                dictionary[(string)item.Attribute(XName.Get("Key", X))] = Create(item, root, scope);
            }
        }

        /// <summary>Sets a property, an attached property (Owner.Name) or wires an event to the root's method.</summary>
        static void SetMember(object obj, string name, string text, object value, XElement e, object root)
        {
            var type = obj.GetType();
            if (name.Contains("."))
            {
                var owner = name.Substring(0, name.IndexOf('.'));
                var member = name.Substring(name.IndexOf('.') + 1);
                if (owner == type.Name || type.GetProperty(member) != null && !IsAttachedOwner(owner))
                {
                    name = member;
                }
                else
                {
                    var ownerType = ResolveType(e.GetDefaultNamespace() + owner, e, false);
                    var field = ownerType?.GetField(member + "Property", BindingFlags.Static | BindingFlags.Public);
                    if (obj is BindableObject bindable)
                    {
                        var property = field?.GetValue(null) as BindableProperty ?? BindableProperty.Create(owner + "." + member, typeof(object), typeof(object));
                        var v = text != null ? Markup(text, property.ReturnType, null, e, root) : value;
                        if (!(v is Unset))
                        {
                            bindable.SetValue(property, v);
                        }
                    }
                    return;
                }
            }
            var ev = type.GetEvent(name);
            if (ev != null)
            {
                var method = root.GetType().GetMethod(text, Instance);
                ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, method));
                return;
            }
            var clr = type.GetProperty(name);
            if (clr == null)
            {
                // An attribute that names no property is skipped here, whereas Xamarin.Forms
                // throws a XamlParseException.
                return;
            }
            var result = text != null ? Markup(text, clr.PropertyType, name, e, obj) : value;
            if (result is Unset)
            {
                return;
            }
            if (clr.CanWrite)
            {
                clr.SetValue(obj, Conversions.To(result, clr.PropertyType));
            }
        }

        static bool IsAttachedOwner(string owner)
        {
            return owner == "Grid" || owner == "AbsoluteLayout" || owner == "RelativeLayout" || owner == "NavigationPage" || owner == "FlexLayout";
        }

        /// <summary>Text of an attribute: a markup extension or a plain value (converted by the caller).</summary>
        static object Markup(string text, Type targetType, string propertyName, XElement e, object target)
        {
            if (text == null || !text.StartsWith("{") || text.StartsWith("{}"))
            {
                return text;
            }
            var body = text.Trim('{', '}').Trim();
            var kind = body.Split(' ')[0];
            var arg = body.Substring(kind.Length).Trim();
            switch (kind)
            {
                case "StaticResource":
                    // Looks only in the application's resources, whereas Xamarin.Forms first
                    // searches the resources of the element and its parents.
                    return Application.Current.Resources[arg];
                case "x:Static":
                    var dot = arg.LastIndexOf('.');
                    var prefix = arg.Substring(0, dot);
                    var ns = prefix.Contains(":") ? e.GetNamespaceOfPrefix(prefix.Split(':')[0]) : e.GetDefaultNamespace();
                    var staticType = ResolveType(ns + prefix.Split(':').Last(), e);
                    var memberName = arg.Substring(dot + 1);
                    return (object)staticType.GetField(memberName)?.GetValue(null) ?? staticType.GetProperty(memberName).GetValue(null);
                case "x:Null":
                    return null;
                case "Binding":
                    if (propertyName != null && target is BindableObject bindable)
                    {
                        // Only the path is kept, and options such as Mode or Converter are
                        // dropped, unlike a Xamarin.Forms Binding.
                        bindable.SetBinding(propertyName, new Binding(arg.Replace("Path=", "").Split(',')[0].Trim()));
                    }
                    return new Unset();
                // Any other extension, such as DynamicResource, is ignored here, whereas
                // Xamarin.Forms evaluates it.
                default:
                    return new Unset();
            }
        }

        static Type ResolveType(XName name, XElement context, bool required = true)
        {
            var ns = name.NamespaceName;
            var local = name.LocalName;
            string fullName;
            if (ns.StartsWith("clr-namespace:"))
            {
                fullName = ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + local;
            }
            else
            {
                fullName = "Xamarin.Forms." + local;
            }
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            if (type == null && required)
            {
                // Xamarin.Forms reports an unknown type with a XamlParseException instead of this
                // exception.
                throw new InvalidOperationException("XAML type not found: " + fullName);
            }
            return type;
        }

        class Unset
        {
        }
    }
}

namespace Xamarin.Forms
{
    /// <summary>Picked by the XAML loader: the value of the On for this platform.</summary>
    public class OnPlatform
    {
    }

    public class On
    {
    }
}
