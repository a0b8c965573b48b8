using Xamarin.Forms;

namespace SELDALIA.CustomVisualElement
{
    public class MyEntry : Entry
    {
    }
}
