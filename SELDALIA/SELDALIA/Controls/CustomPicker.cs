using Xamarin.Forms;

namespace SELDALIA.Controls
{
    public class CustomPicker : Picker
    {
    }
}
