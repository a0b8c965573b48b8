using SELDALIA.Droid;
using SELDALIA.Infrastructure;

[assembly: Xamarin.Forms.Dependency(typeof(Toast_Android))]
namespace SELDALIA.Droid
{
    public class Toast_Android : Toast
    {
        public void Show(string message)
        {
            Android.Widget.Toast.MakeText(Android.App.Application.Context, message, Android.Widget.ToastLength.Short).Show();
        }
    }
}
