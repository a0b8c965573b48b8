// Stand-in for Xamarin.Forms (not served here): bindable objects, bindings, elements and name scopes.
// Plain storage: every property keeps its value by name; no layout engine, no drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }

        /// <summary>
        /// Only the name, return type and default are kept, whereas the library's Create also takes
        /// a binding mode and validation and change callbacks.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
        {
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType, DefaultValue = defaultValue };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
        {
            // The name gets the declaring type's name in front, for example
            // "NavigationPage.HasNavigationBar", so SetValue and GetValue never match a CLR
            // property and keep the value in the store, whereas the library keeps the bare name.
            return Create(declaringType.Name + "." + propertyName, returnType, declaringType, defaultValue);
        }
    }

    /// <summary>
    /// Only a path is held, with no source, mode or converter as the library's Binding has.
    /// </summary>
    public class Binding
    {
        public string Path { get; set; }

        public Binding()
        {
        }

        public Binding(string path)
        {
            Path = path;
        }
    }

    public class BindableObject
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
        object bindingContext;

        protected T Get<T>(T defaultValue = default(T), [CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out var v) ? (T)v : defaultValue;
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
        }

        public void SetValue(BindableProperty property, object value)
        {
            var clr = GetType().GetProperty(property.PropertyName);
            if (clr != null && clr.CanWrite)
            {
                clr.SetValue(this, Conversions.To(value, clr.PropertyType));
            }
            else
            {
                values[property.PropertyName] = Conversions.To(value, property.ReturnType);
            }
        }

        public object GetValue(BindableProperty property)
        {
            var clr = GetType().GetProperty(property.PropertyName);
            if (clr != null)
            {
                return clr.GetValue(this);
            }
            return values.TryGetValue(property.PropertyName, out var v) ? v : property.DefaultValue;
        }

        public void SetBinding(BindableProperty property, Binding binding)
        {
            bindings[property.PropertyName] = binding;
            ApplyBinding(property.PropertyName, binding);
        }

        internal void SetBinding(string propertyName, Binding binding)
        {
            bindings[propertyName] = binding;
            ApplyBinding(propertyName, binding);
        }

        void ApplyBinding(string propertyName, Binding binding)
        {
            var context = BindingContext;
            if (context == null)
            {
                return;
            }
            object value = context;
            // The path is read once, when the binding is set or the context changes, and a missing
            // member yields null, which is then written to the target; unlike the library,
            // property change notifications from the context are not followed.
            foreach (var part in (binding.Path ?? ".").Split('.').Where(p => p != ""))
            {
                value = value?.GetType().GetProperty(part)?.GetValue(value);
            }
            var clr = GetType().GetProperty(propertyName);
            if (clr != null && clr.CanWrite)
            {
                clr.SetValue(this, Conversions.To(value, clr.PropertyType));
            }
        }

        public object BindingContext
        {
            get { return bindingContext ?? InheritedContext(); }
            set
            {
                bindingContext = value;
                OnBindingContextChanged();
            }
        }

        internal virtual object InheritedContext()
        {
            return null;
        }

        protected virtual void OnBindingContextChanged()
        {
            foreach (var b in bindings.ToList())
            {
                ApplyBinding(b.Key, b.Value);
            }
        }
    }

    public class Element : BindableObject
    {
        Element parent;

        public Guid Id { get; } = Guid.NewGuid();
        public string StyleId { get; set; }
        public string AutomationId { get; set; }

        public Element Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                OnBindingContextChanged();
            }
        }

        internal Internals.NameScope NameScope { get; set; }

        internal override object InheritedContext()
        {
            return Parent?.BindingContext;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildren())
            {
                child.OnBindingContextChanged();
            }
        }

        public virtual IEnumerable<Element> LogicalChildren()
        {
            return Enumerable.Empty<Element>();
        }

        public IEnumerable<Element> Descendants()
        {
            foreach (var child in LogicalChildren())
            {
                yield return child;
                foreach (var d in child.Descendants())
                {
                    yield return d;
                }
            }
        }

        public object FindByName(string name)
        {
            for (var e = this; e != null; e = e.Parent)
            {
                if (e.NameScope != null)
                {
                    return e.NameScope.FindByName(name);
                }
            }
            return null;
        }

        public T FindByName<T>(string name)
        {
            return (T)FindByName(name);
        }

        /// <summary>Keeps a single child (Content, View, MainPage) and makes this element its parent.</summary>
        protected void SetChild(Element child, [CallerMemberName] string name = null)
        {
            Set(child, name);
            if (child != null)
            {
                child.Parent = this;
            }
        }

        protected static IEnumerable<Element> Only(Element child)
        {
            return child == null ? Enumerable.Empty<Element>() : new[] { child };
        }
    }

    /// <summary>A list whose items get the owner as parent, as Layout.Children does.</summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                item.Parent = owner;
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;

        public Command(Action execute)
        {
            this.execute = o => execute();
        }

        public Command(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Always true, and CanExecuteChanged is never raised, whereas the library's Command also
        /// takes a canExecute function and has ChangeCanExecute.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public Type Implementor { get; private set; }

        public DependencyAttribute(Type implementor)
        {
            Implementor = implementor;
        }
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            lock (instances)
            {
                if (!instances.TryGetValue(typeof(T), out var instance))
                {
                    var type = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetCustomAttributes(typeof(DependencyAttribute), false).Cast<DependencyAttribute>())
                        .Select(d => d.Implementor)
                        .FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                    instance = type == null ? null : Activator.CreateInstance(type);
                    instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name)
        {
            return names.TryGetValue(name, out var o) ? o : null;
        }

        public void RegisterName(string name, object scopedElement)
        {
            names[name] = scopedElement;
        }

        public static void SetNameScope(BindableObject bindable, INameScope value)
        {
            ((Element)bindable).NameScope = (NameScope)value;
        }
    }
}
