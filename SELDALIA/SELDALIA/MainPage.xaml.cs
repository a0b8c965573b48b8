using System;
using System.Net.Http;
using System.Text;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELDALIA
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            InitializeComponent();

            backimage.Margin = new Thickness(-0, -0, -0, -0);

            APPLoginTitle.Text = App.APPLoginTitle;
            APPLoginTitle.FontSize = 35;

            APPLoginTitle.HeightRequest = 0.1 * App.ScreenHeight;
            APPLoginTitle.Margin = new Thickness(0, 0.025 * App.ScreenHeight, 0, 0);

            jrlogo.IsVisible = false;

            LogoHeight.Height = new GridLength(0.4 * App.ScreenHeight);
            if (App.IsWoWch == true)
            {
                RelBack.BackgroundColor = Color.FromHex("#f9b455");
                backimage.Source = "backimage2.jpg";
                APPLoginTitle.TextColor = Color.FromHex("#f9b455");

                jrlogo.Source = "jrlogo2.png";
                loginLabe.TextColor = Color.Purple;

                LogoHeight.Height = new GridLength(0.35 * App.ScreenHeight);

                accBG.Source = "input2.png";
                accPW.Source = "input2.png";
                loginbutton.Source = "loginbutton2.png";
                loginacc.Source = "loginacc2.png";
                loginpwd.Source = "loginpwd2.png";
                ForgetPass.TextColor = Color.White;
            }
            jrlogo.HeightRequest = 0.25 * App.ScreenHeight;
            topHeight.Height = new GridLength(0.15 * App.ScreenHeight);

            loginLabe.Text = App.APPLoginTitle;


            LUHeight.Height = new GridLength(0.01 * App.ScreenHeight);
            UPHeight.Height = new GridLength(0.2 * App.ScreenHeight);
            LBHeight.Height = new GridLength(0.1 * App.ScreenHeight);
            FGHeight.Height = new GridLength(0.25 * App.ScreenHeight);

            Width1.Width = new GridLength(0.05 * App.ScreenWidth);
            Width2.Width = new GridLength(0.15 * App.ScreenWidth);
            Width3.Width = new GridLength(0.15 * App.ScreenWidth);
            Width4.Width = new GridLength(0.05 * App.ScreenWidth);

            UserRowHeight1.Height = new GridLength(0.0875 * App.ScreenHeight);
            UserRowHeight2.Height = new GridLength(0.0875 * App.ScreenHeight);
            UserRowHeight3.Height = new GridLength(0.0125 * App.ScreenHeight);
            UserRowHeight4.Height = new GridLength(0.0875 * App.ScreenHeight);

            Width11.Width = new GridLength(0.05 * App.ScreenWidth);
            Width12.Width = new GridLength(0.15 * App.ScreenWidth);
            Width13.Width = new GridLength(0.07 * App.ScreenWidth);
            Width14.Width = new GridLength(0.01 * App.ScreenWidth);
            Width16.Width = new GridLength(0.15 * App.ScreenWidth);
            Width17.Width = new GridLength(0.05 * App.ScreenWidth);

            accBG.WidthRequest = 0.75 * App.ScreenWidth;

            acc.HeightRequest = 0.0875 * App.ScreenHeight;

            loginacc.HeightRequest = 0.0875 * App.ScreenHeight;

            accBG.HeightRequest = 0.0875 * App.ScreenHeight;

            pwd.TextColor = Color.Gray;
            acc.TextColor = Color.Gray;

            acc.PlaceholderColor = Color.Gray;
            pwd.PlaceholderColor = Color.Gray;

            loginbutton.WidthRequest = 0.75 * App.ScreenWidth;

            accPW.WidthRequest = 0.75 * App.ScreenWidth;

            loginpwd1.HeightRequest = 0.045 * App.ScreenHeight;

            loginpwd1.Margin = new Thickness(0, 3, -0.15 * App.ScreenWidth, 0); //右邊margin在-0.15

            loginbutton.Clicked += async (sender, args) => await GetDataTaskAsync();

            if (App.Isobreren== true)
            {
             
                backimage.Source = "backimage3.jpg";
                topHeight.Height = new GridLength(0.00 * App.ScreenHeight);

                LogoHeight.Height = new GridLength(0.44 * App.ScreenHeight);
                jrlogo.WidthRequest = App.ScreenWidth;
                backimage.HeightRequest = App.ScreenHeight;
                backimage.Margin = new Thickness(-0, -0, -0, -0);
                jrlogo.Source = "jrlogo3.png";
                jrlogo.IsVisible = false;
                jrlogo3.Source = "jrlogo3.png";
                jrlogo3.WidthRequest = App.ScreenWidth;
                loginLabe.IsVisible = false;
                accBG.Source = "input3.png";
                accPW.Source = "input3.png";
                loginbutton.Source = "input3.png";
                loginacc.Source = "loginacc3.png";
                loginpwd.Source = "loginpwd3.png";
                loginLabe.IsVisible = false;
                APPLoginTitle.IsVisible = false;
                acc.TextColor = Color.Black;
                acc.PlaceholderColor= Color.Black;
                pwd.TextColor = Color.Black;
                pwd.PlaceholderColor = Color.Black;
                loginLabel.TextColor = Color.Black;
                loginLabel.FontAttributes = FontAttributes.Bold;
                loginLabel.FontSize = 18;
                acc.FontAttributes = FontAttributes.Bold;
                acc.FontSize = 18;
                pwd.FontAttributes = FontAttributes.Bold;
                pwd.FontSize = 18;

            }
            else
            {
                jrlogo3.IsVisible = false;
            }

            loginLabel.Margin = new Thickness(0, 0.012 * App.ScreenHeight, 0, 0);
            loginLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    GetDataTaskAsync();
                })
            });


        }
        private async System.Threading.Tasks.Task GetDataTaskAsync()
        {
            try
            {
                popupLoadingView.IsVisible = true;
                activityIndicator.IsRunning = true;
                App.DataItems.Clear();
                App.schoolddl = 0;
                var stracc = acc.Text;
                var strpwd = pwd.Text;
                string strurl = App.AppCallURL;
                string contentType = "application/json";

                Newtonsoft.Json.Linq.JObject jsondata = new Newtonsoft.Json.Linq.JObject();

                jsondata.Add("SV", "P00301");
                jsondata.Add("Ver", "2");

                switch (Device.RuntimePlatform)
                {

                    case Device.iOS:
                        jsondata.Add("Device", "1");
                        jsondata.Add("DeviceToken", App.iosToken);
                        break;
                    case Device.Android:
                        jsondata.Add("Device", "2");
                        if (App.AndroidToken == "" && Preferences.Get("AndroidToken", "") != "")
                        {
                            App.AndroidToken = Preferences.Get("AndroidToken", "");
                        }
                        jsondata.Add("DeviceToken", App.AndroidToken);
                        break;
                    case Device.UWP:
                        break;
                }

                if (stracc == null || stracc == "")
                {
                    jsondata.Add("Id", "");
                }
                else
                {
                    jsondata.Add("Id", stracc);
                }
                if (strpwd == null || strpwd == "")
                {
                    jsondata.Add("psw", "");
                }
                else
                {
                    jsondata.Add("psw", strpwd);
                }
                using var client = new HttpClient();
                using HttpResponseMessage httpResponseMessage = await client.PostAsync(strurl, new StringContent(jsondata.ToString(), Encoding.UTF8, contentType));
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    string result = await httpResponseMessage.Content.ReadAsStringAsync();

                    byte[] utf8Bytes = System.Convert.FromBase64String(result);

                    P00301result P00301result = Newtonsoft.Json.JsonConvert.DeserializeObject<P00301result>(Encoding.UTF8.GetString(utf8Bytes));
                    switch (P00301result.Result)
                    {
                        case "0":
                            App.AccessToken = P00301result.AccessToken;
                            popupLoadingView.IsVisible = false;
                            activityIndicator.IsRunning = false;

                            Application.Current.Properties["ISLOGIN"] = "true";
                            Preferences.Set("ISLOGIN", "true");
                            Preferences.Set("Mobile", stracc);
                            Preferences.Set("RoleTypes", P00301result.RoleTypes);
                            Preferences.Set("AccessToken", App.AccessToken);
                            Preferences.Set("Relatives", P00301result.Relatives);
                            Preferences.Set("AndroidToken", App.AndroidToken);
                            Preferences.Set("showHomePage", "true");
                            if (App.IsLabor == true)
                            {
                                Application.Current.MainPage = new Views.LaborSPage();
                            }
                            else if (App.NewWeb == true)
                            {
                                Application.Current.MainPage = new Views.StudentPageWeb();
                            }
                            else
                            {
                                Application.Current.MainPage = new Views.StudentPage();
                            }
                            break;


                        default:

                            popupLoadingView.IsVisible = false;
                            activityIndicator.IsRunning = false;                          

                            if (P00301result.ErrorMsg.Trim() == "00040")
                            {

                                P00301result.ErrorMsg = "帳號密碼為空";
                            }
                            if (P00301result.ErrorMsg.Trim() == "00050")
                            {

                                P00301result.ErrorMsg = "帳號不存在或是已失效";
                            }
                            if (P00301result.ErrorMsg.Trim() == "00060")
                            {
                                P00301result.ErrorMsg = "帳號或密碼不正確，請重新輸入";
                            }
                            
                            await DisplayAlert("Alert", P00301result.ErrorMsg, "OK");
                            break;
                    }
                }
                else
                {
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    await DisplayAlert("Alert", "系統發生錯誤，也許是網路未連線，請稍後再試!!" + httpResponseMessage.ReasonPhrase, "OK");
                }

            }
            catch (Exception e)
            {
                popupLoadingView.IsVisible = false;
                activityIndicator.IsRunning = false;
                await DisplayAlert("Alert", "系統發生錯誤，也許是網路未連線，請稍後再試!!" + e.Message, "OK");


            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri(App.AppWebURL + "/Forgetpwd/index?AppCallURL=" + App.AppCallURL));
        }
    }

}
