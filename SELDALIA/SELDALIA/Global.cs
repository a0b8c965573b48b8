using Xamarin.Forms;

namespace SELDALIA
{
    public static class Global
    {
        public static Color MainColor = Color.FromHex("#1397FB");
    }
}
