using SELDALIA.Infrastructure;
using SELDALIA.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Essentials;
namespace SELDALIA.Views
{
    public partial class LaborSPage : ContentPage
    {
        private void IBchangePassword_Clicked(object sender, EventArgs e)
        {
            ChangeWebViewURL(App.AppWebURL + "/ChangePwdlabor/index?Type=" + Preferences.Get("RoleTypes", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            logout.IsVisible = false;
            VerticalMenu.IsVisible = false;
        }
            private async void ALLReadBtn2_Clicked(object sender, EventArgs e)
        {
            overlayALLReadSure.IsVisible = false;
            logout.IsVisible = false;
            await Task.Run(() => { MarkAllRead(); });
        }
        private void MarkAllRead()
        {
            if (Preferences.Get("RoleTypes", "") == "2")
            {
                GetAPIRESULT(App.AppWebURL, "5");
            }
            else
            {
                GetAPIRESULT(App.AppWebURL, "6", App.AccessToken);
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
            });
        }
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType)
        {
            APIRESULT apiResult = new APIRESULT();
            try
            {
                string httpUrl = App.AppWebURL + "/Api/API";
                string contentType = "application/json";
                JObject jsonput = new JObject();
                jsonput.Add("AppCallURL", App.AppCallURL);
                jsonput.Add("AccessToken", App.AccessToken);
                jsonput.Add("MenuType", MenuType);

                var handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                var contentput = new StringContent(jsonput.ToString(), Encoding.UTF8, contentType);

                using var response = client.PostAsync(httpUrl, contentput).Result;

                if (response.IsSuccessStatusCode)
                {
                    apiResult = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<Toast>().Show("偵測不到網路,請檢查網路環境");
                });
            }

            return apiResult;
        }
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken)
        {
            APIRESULT apiResult = new APIRESULT();
            try
            {
                string httpUrl = App.AppWebURL + "/Api/API";
                string contentType = "application/json";
                JObject jsonput = new JObject();
                jsonput.Add("AppCallURL", App.AppCallURL);
                jsonput.Add("AccessToken", AccessToken);
                jsonput.Add("MenuType", MenuType);

                var handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                var contentput = new StringContent(jsonput.ToString(), Encoding.UTF8, contentType);

                using var response = client.PostAsync(httpUrl, contentput).Result;

                if (response.IsSuccessStatusCode)
                {
                    apiResult = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<Toast>().Show("偵測不到網路,請檢查網路環境");
                });
            }

            return apiResult;
        }
    }
}
