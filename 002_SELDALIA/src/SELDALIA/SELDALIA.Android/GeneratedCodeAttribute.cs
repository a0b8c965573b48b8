// Xamarin.Android's build keeps one Resource designer file; this head compiles the four that the project holds
// together, two of which mark the partial class Resource as generated: here the mark may stand more than once.
namespace System.CodeDom.Compiler
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public sealed class GeneratedCodeAttribute : Attribute
    {
        public GeneratedCodeAttribute(string tool, string version)
        {
        }
    }
}
