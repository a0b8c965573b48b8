using System.Windows.Input;
using Xamarin.Forms;

namespace SELDALIA.ViewModels
{
    /* 頁面的 BindingContext：下拉重新整理時重新載入網頁 */
    public class MainPageVM
    {
        public MainPageVM(WebView webView, Page page)
        {
            RefreshCommand = new Command(() => webView.Reload());
        }

        public ICommand RefreshCommand { get; }
    }
}
