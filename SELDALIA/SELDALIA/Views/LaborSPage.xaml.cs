/*
 * Shows a menu page in which a native grid of picture buttons, fetched from the web API, drives an
 * embedded WebView. At construction the page builds a map from each entry's picture name to its
 * URL. If an entry points at FrontPage.aspx with a #web# prefix, the WebView opens it at once.
 * Button taps look the URL up in that map and pass it to ChangeWebViewURL, which shows a bundled
 * loading page before the target. After every WebView page load a script tags links that open in a
 * new window, so that Navigating can send them to the system browser. CallAction handles string
 * commands raised from the web content: external links, file downloads and relative links. Logging
 * out clears stored state, deregisters the device token and swaps in MainPage.
 */
using SELDALIA.Infrastructure;
using SELDALIA.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELDALIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LaborSPage : ContentPage
    {
        /// <summary>
        /// Maps each menu entry's Menu_Pic to its Menu_URL. It is filled only in the constructor
        /// and read by ImageButton_Clicked; menu_Clicked rebuilds the button list but not this map.
        /// </summary>
        Hashtable hashtable = new Hashtable();
        public LaborSPage()
        {
            InitializeComponent();
            // The view model receives both the WebView and this page, so it can act on them
            // directly.
            BindingContext = new MainPageVM(WebViewContent, this);
            WebViewContent.CallAction += WebViewContent_CallAction1;
            WebViewContent.Navigated += WebViewContent_Navigated1;
            WebViewContent.Navigating += WebViewContent_Navigating;
            //取得使用者姓名
            loginName.Text = Preferences.Get("loginName", "");
            loginName.TextColor = Color.White;
            loginName.Margin = new Thickness(10, 0, 0, 0);
            //重新整理
            this.rowDefinition0.Height = 0.005 * App.ScreenHeight;//狀態列高度
            this.rowDefinition1.Height = 0.050 * App.ScreenHeight;//header高度 

            //右邊滑入
            this.rowDefinition2.Height = 0.055 * App.ScreenHeight;
            this.rowDefinition3.Height = 0.01 * App.ScreenHeight;
            ColumnDefinition1.Width = 20;

            menu.IsVisible = true;

            // Each of these three widths loses 110 units from its XAML value, and the right-hand
            // column is collapsed to zero.
            this.stL1.WidthRequest = stL1.WidthRequest - 110;//調整寬，要不然手機寬會不等於傳入寬
            this.logoutBgIG.WidthRequest = logoutBgIG.WidthRequest - 110;//調整寬，要不然手機寬會不等於傳入寬
            this.logoutBgGrid.WidthRequest = logoutBgGrid.WidthRequest - 110;//調整寬，要不然手機寬會不等於傳入寬
            this.logoutBgGridRight.Width = 0;//調整寬，要不然手機寬會不等於傳入寬

            // Adding 20% means a ScreenHeight of 800 gives 960, so items below the visible area
            // still fit.
            this.renderedViews.HeightRequest = App.ScreenHeight + (0.2 * App.ScreenHeight);//調整高，避免內容物大於長度，無法顯示FOOTER
            this.renderedViews.WidthRequest = App.ScreenWidth;//調整寬，要不然手機寬會不等於傳入寬

            // Tiles are a fifth of the screen wide and a quarter of its width plus 35 tall, e.g.
            // on a 400-wide screen 80 by 135.
            this.renderedViews.ItemWidth = App.ScreenWidth * 0.2;
            this.renderedViews.ItemHeight = App.ScreenWidth * 0.25+35;

            this.VerticalMenu.Margin = new Thickness(0, 0.13 * App.ScreenHeight, 0, 0);

            // The menu load is queued on the main thread, so it runs after the constructor returns
            // and can await the API call.
            Device.BeginInvokeOnMainThread(async () =>
            {
                List<renderedViewsitem> renderedViewsitemListT = new List<renderedViewsitem>();
                SELDALIA.ViewModels.APIRESULT apiResult = await this.GETlaborMenu();
                foreach (var laborMenu in apiResult.laborMenu)
                {
                    // Only entries whose URL contains FrontPage.aspx and starts with #web# open at
                    // startup. If several entries match, each calls ChangeWebViewURL, so the last
                    // queued URL is the one that stays loaded.
                    if(laborMenu.Menu_URL != null && laborMenu.Menu_URL.IndexOf("FrontPage.aspx") != -1)
                    {                    
                        string menuURL = laborMenu.Menu_URL.Replace("#AccessToken#", App.AccessToken);

                        if (menuURL.StartsWith("#web#"))
                        {
                            menuURL = menuURL.Replace("#web#", "");                        
                            this.ChangeWebViewURL(menuURL);
                        }
                    }
                    // Hashtable.Add throws on a repeated or null key, so each Menu_Pic in the
                    // reply must be unique and present.
                    this.hashtable.Add(laborMenu.Menu_Pic, laborMenu.Menu_URL);
                    AddFunToMenu(renderedViewsitemListT, laborMenu.Menu_Pic, laborMenu.Menu_Show_Name,laborMenu.UnRead);
                }
                this.renderedViews.ItemsSource = renderedViewsitemListT;
            });
        }


        /// <summary>
        /// Appends one tile with picture, caption and unread text to the list. The caller assigns
        /// the whole list to ItemsSource afterwards.
        /// </summary>
        void AddFunToMenu(List<renderedViewsitem> renderedViewsitemListT, String Source, String Value,String UnRead)
        {
            renderedViewsitem renderedViewsitem = new renderedViewsitem();
            renderedViewsitem.Source = Source;
            renderedViewsitem.Value = Value;
            renderedViewsitem.UnRead = UnRead;
            renderedViewsitemListT.Add(renderedViewsitem);
        }

        private void SetFontSize(Button btn, string name)
        {
            btn.Text = name;
            // Captions of five or more characters get size 13, shorter ones 15; e.g. "Hello" gives
            // 13 and "Home" gives 15.
            if (btn.Text.Length >= 5)
            {
                btn.FontSize = 13;
            }
            else
            {
                btn.FontSize = 15;
            }

        }

        private void ImageButton_Clicked_2(object sender, EventArgs e)
        {            
            // The panel follows the stored flag rather than its current IsVisible. Any value other
            // than "true", including a missing one, counts as hidden, so the tap shows it.
            var showlogout = Preferences.Get("showlogout", "");            
            if (showlogout != "true")
            {
                Preferences.Set("showlogout", "true");
                logout.IsVisible = true;
            }
            else
            {
                Preferences.Set("showlogout", "false");
                logout.IsVisible = false;
            }
        }
        private void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            overlayALLReadSure.IsVisible = false;
            logout.IsVisible = false;
        }

        private void SetALLRead_Clicked(object sender, EventArgs e)
        {            
            overlayALLReadSure.IsVisible = true;
        }
        private void passHPage_Toggled(object sender, ToggledEventArgs e)
        {
            // The choice is persisted as the string "true" or "false". The thumb color is set on
            // the main thread to mirror the state.
            if (passHPage.IsToggled)
            {
                Preferences.Set("showHomePage", "true");
                Device.BeginInvokeOnMainThread(() =>
                {
                    passHPage.ThumbColor = Color.White;
                });
            }
            else
            {
                Preferences.Set("showHomePage", "false");
                Device.BeginInvokeOnMainThread(() =>
                {
                    passHPage.ThumbColor = Color.Gray;
                });
            }
        }

        private async void menu_Clicked(object sender, EventArgs e)
        {
            // Opening the menu fetches it again, so unread counts are current. Closing it makes no
            // request.
            if (!this.VerticalMenu.IsVisible)
            {
                List<renderedViewsitem> renderedViewsitemListT = new List<renderedViewsitem>();
                SELDALIA.ViewModels.APIRESULT apiResult = await this.GETlaborMenu();
                foreach (var laborMenu in apiResult.laborMenu)
                {
                    AddFunToMenu(renderedViewsitemListT, laborMenu.Menu_Pic, laborMenu.Menu_Show_Name,laborMenu.UnRead);
                }
                this.renderedViews.ItemsSource = renderedViewsitemListT;
                this.VerticalMenu.IsVisible = true;
            }
            else
            {
                this.VerticalMenu.IsVisible = false;
            }
        }
        private void ImageButton_Clicked_logOut(object sender, EventArgs e)
        {
            overlayOutSure.IsVisible = true;
        }

        private void logOut_Cancel(object sender, EventArgs e)
        {
            overlayOutSure.IsVisible = false;
            logout.IsVisible = false;
        }

        private void logOut_OK(object sender, EventArgs e)
        {
            // Stored data is cleared and the device token removed before MainPage replaces this
            // page.
            App.clearPF();
            this.DeleteDeviceToken();
            Application.Current.MainPage = new MainPage();
        }

        #region 取得menu
        /// <summary>
        /// Posts MenuType "22" with the stored role, user number and token to the API. A
        /// non-success status leaves the empty APIRESULT created above. A thrown exception shows a
        /// no-network toast and also returns that empty result.
        /// </summary>
        private async Task<SELDALIA.ViewModels.APIRESULT> GETlaborMenu()
        {
            SELDALIA.ViewModels.APIRESULT apiResult = new SELDALIA.ViewModels.APIRESULT();
            var URL = App.AppWebURL + "/Api/API";
            var contentType = "application/json";

            JObject jsonObject = new JObject();
            jsonObject.Add("AppCallURL", App.AppCallURL);
            jsonObject.Add("MenuType", "22");
            jsonObject.Add("RoleTypes", Preferences.Get("RoleTypes", ""));
            jsonObject.Add("Unum", Preferences.Get("Unum", ""));
            // The stored token wins. The trimmed in-memory token is used only when no preference
            // exists.
            jsonObject.Add("AccessToken", Preferences.Get("AccessToken", App.AccessToken.Trim()));

            try
            {
                using HttpClient client = new HttpClient();
                using HttpResponseMessage response = await client.PostAsync(URL, new StringContent(jsonObject.ToString(), System.Text.Encoding.UTF8, contentType));
                if (response.IsSuccessStatusCode)
                {
                    apiResult = JsonConvert.DeserializeObject<SELDALIA.ViewModels.APIRESULT>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                DependencyService.Get<Toast>().Show("偵測不到網路,請檢查網路環境");
            }

            return apiResult;
        }
        #endregion

        #region 刪除Device Token
        /// <summary>
        /// Posts MenuType "21" with this device's platform code and push token so the server can
        /// drop it. The call blocks on .Result until the reply arrives, then deserializes a
        /// successful body.
        /// </summary>
        private SELDALIA.ViewModels.APIRESULT DeleteDeviceToken()
        {
            SELDALIA.ViewModels.APIRESULT apiResult = new SELDALIA.ViewModels.APIRESULT();
            var URL = App.AppWebURL + "/Api/API";
            var contentType = "application/json";

            JObject jsonObject = new JObject();
            jsonObject.Add("AppCallURL", App.AppCallURL);
            jsonObject.Add("MenuType", "21");
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // Platform codes are "1" for iOS and "2" for Android. On UWP or any other
                    // platform neither Device nor DeviceToken is added.
                    jsonObject.Add("Device", "1");
                    jsonObject.Add("DeviceToken", App.iosToken);
                    break;
                case Device.Android:
                    {
                        jsonObject.Add("Device", "2");
                        // An empty in-memory Android token is restored from preferences first, so
                        // a restarted app still sends the saved token.
                        if (App.AndroidToken == "" && Preferences.Get("AndroidToken", "") != "")
                        {
                            App.AndroidToken = Preferences.Get("AndroidToken", "");
                        }
                        jsonObject.Add("DeviceToken", App.AndroidToken);
                        break;
                    }

                case Device.UWP:
                default:
                    break;
            }
            // The same fallback applies to the user number, which is always sent.
            if (App.Unum == "" && Preferences.Get("Unum", "") != "")
            {
                App.Unum = Preferences.Get("Unum", "");
            }
                jsonObject.Add("Unum", App.Unum);

            using HttpClient client = new HttpClient();
            using HttpResponseMessage response = client.PostAsync(URL, new StringContent(jsonObject.ToString(), System.Text.Encoding.UTF8, contentType)).Result;
            if (response.IsSuccessStatusCode)
            {
                apiResult = JsonConvert.DeserializeObject<SELDALIA.ViewModels.APIRESULT>(response.Content.ReadAsStringAsync().Result);
            }

            return apiResult;
        }
        #endregion


        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // The image source's text form starts with "File: ". Stripping it leaves the file
            // name, which matches the Menu_Pic key stored in the map.
            if (this.hashtable[((ImageButton)sender).Source.ToString().Replace("File: ", "")] != null)
            {
                string menuURL = this.hashtable[((ImageButton)sender).Source.ToString().Replace("File: ", "")].ToString();
                // A #web# prefix marks an absolute URL to use as is. Any other value is treated as
                // a path relative to App.AppWebURL.
                menuURL = menuURL.Replace("#AccessToken#", App.AccessToken);
                if (menuURL.StartsWith("#web#"))
                {
                    menuURL = menuURL.Replace("#web#", "");//因為當初沒有改app直接讀到apix網址，所以現在要清掉
                    this.ChangeWebViewURL(menuURL);
                }
                else
                {
                    this.ChangeWebViewURL(App.AppWebURL + menuURL);
                }
                
                this.VerticalMenu.IsVisible = false;
            }
            else
            {
                // Pictures with no URL in the map only get a "still in development" toast.
                DependencyService.Get<Toast>().Show("功能開發中，尚無法點選");
            }
        }

        /// <summary>
        /// The loading HTML is set first so it shows while the real page loads. The refresh view is
        /// removed and re-added around the source change, so the layout is rebuilt with the new
        /// sizes.
        /// </summary>
        public void ChangeWebViewURL(String URL)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    /*HomeChange第一次開啟載入APP時等待動畫*/
                    Stream stream = typeof(LoadResourceText).GetTypeInfo().Assembly.GetManifestResourceStream("SELDALIA.LoadingBefore.html");
                    string text;
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }
                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    htmlSource.Html = text;
                    this.WebViewContent.Source = htmlSource;

                    switch (Xamarin.Forms.Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            {
                                // On iOS the stack height is the screen height minus 105, and the
                                // URL is also stored in App.NowURL.
                                this.WebViewStackLayout.Children.Remove(this.WebViewRefreshView);
                                this.WebViewStackLayout.HeightRequest = App.ScreenHeight - 105;
                                App.NowURL = URL;
                                this.WebViewContent.Source = URL;
                                this.WebViewStackLayout.Children.Add(this.WebViewRefreshView);                                
                                break;
                            }
                        case Device.Android:
                            {
                                this.WebViewStackLayout.Children.Remove(this.WebViewRefreshView);
                                // On Android the WebView is put back inside the refresh view at
                                // full screen size before its source is set.
                                this.WebViewRefreshView.Content = WebViewContent;
                                this.WebViewContent.WidthRequest = App.ScreenWidth;//調整寬，要不然手機寬會不等於傳入寬
                                this.WebViewContent.HeightRequest = App.ScreenHeight;//調整高，要不然手機高會不等於傳入高，內容滾動會產生bug，ex:選單列表裏模糊
                                this.WebViewContent.Source = URL;
                                this.WebViewStackLayout.Children.Add(this.WebViewRefreshView);
                                break;
                            }
                        // UWP gets no branch work, so only the loading page is shown there.
                        case Device.UWP:
                            {
                                break;
                            }
                    }
                });    
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Navigating
        void WebViewContent_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Matching ignores case. Links tagged by the Navigated script open in the system
            // browser, and the WebView navigation is cancelled.
            if (e.Url.ToLower().Contains("target=blank"))
            {
                Launcher.OpenAsync(new Uri(e.Url));
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }
        #endregion

        #region Navigated
        void WebViewContent_Navigated1(object sender, WebNavigatedEventArgs e)
        {
            // Marks every anchor with target _blank by appending target=blank to its query, e.g.
            // page.aspx becomes page.aspx?target=blank and page.aspx?id=1 becomes
            // page.aspx?id=1&target=blank. It runs again after each load because each new document
            // has fresh anchors.
            string script = "var d = document.getElementsByTagName('a'); for (var i = 0; i < d.length; i++) { if (d[i].getAttribute('target') == '_blank') { if(d[i].href.includes('?')) {d[i].href = d[i].href + '&target=blank';} else {d[i].href = d[i].href + '?target=blank';}}}";
            WebViewContent.Eval(script);
        }

        void WebViewContent_Navigated(object sender, WebNavigatedEventArgs e)
        {
        }
        #endregion

        #region CallAction
        async void WebViewContent_CallAction1(object sender, EventArgs eventArgs)
        {
            // The args are cast to the custom renderer's type, so this handler expects only that
            // renderer to raise CallAction. KeyChar carries the command string.
            CustomRenderer.MyEventArgs e = (CustomRenderer.MyEventArgs)eventArgs;
            if (e.KeyChar == "111")
            {
                try
                {
                    if (Preferences.Get("RoleTypes", "") != "1" && Preferences.Get("RoleTypes", "") != "2")
                    {
                    }
                }
                catch (Exception e1)
                {
                    throw e1;
                }
            }
            else
            {
                try
                {
                    // When this marker appears, it is removed and the rest is opened as an
                    // absolute URL in the system browser.
                    if (e.KeyChar.IndexOf("#FROMHanLin#") != -1)
                    {
                        Uri uri = new Uri(e.KeyChar.Replace("#FROMHanLin#", ""));
                        Launcher.OpenAsync(uri);
                    }
                    else if (e.KeyChar.IndexOf("#downOGFILE#") != -1)
                    {
                        // The last slash or backslash segment becomes the file name. For example,
                        // a marker followed by /files/a.jpg gives a.jpg, saved in the cache
                        // directory, and the marker is replaced by the fixed base address to form
                        // the download URL.
                        string[] pathSegments = e.KeyChar.Replace("#downOGFILE#", "").Split('/', '\\');
                        string fileName = pathSegments[pathSegments.Length - 1];
                        string cacheDirectory = System.IO.Path.GetFullPath(FileSystem.CacheDirectory).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                        string localFilename = System.IO.Path.GetFullPath(System.IO.Path.Combine(cacheDirectory, fileName));
                        Uri baseUri = new Uri("http://mobile.portal.example");
                        Uri downloadUri = new Uri(e.KeyChar.Replace("#downOGFILE#", "http://mobile.portal.example"));
                        // The download runs only when the name is not "." or "..", the resolved
                        // path sits directly in the cache directory, and the URL keeps the base
                        // scheme, host and port with no user info. Otherwise nothing happens and
                        // no message is shown.
                        if (fileName != "." && fileName != ".."
                            && string.Equals(System.IO.Path.GetDirectoryName(localFilename), cacheDirectory, StringComparison.Ordinal)
                            && string.Equals(downloadUri.Scheme, baseUri.Scheme, StringComparison.OrdinalIgnoreCase)
                            && string.Equals(downloadUri.Host, baseUri.Host, StringComparison.OrdinalIgnoreCase)
                            && downloadUri.Port == baseUri.Port
                            && string.IsNullOrEmpty(downloadUri.UserInfo))
                        {
                            using WebClient client = new WebClient();
                            await client.DownloadFileTaskAsync(downloadUri, localFilename);

                            ReadOnlyFile file = new ReadOnlyFile(localFilename);
                            // The file is always opened as image/jpeg, whatever its extension.
                            file.ContentType = "image/jpeg";
                            file.FileName = localFilename;
                            Launcher.OpenAsync(new OpenFileRequest("照片下載", file));
                        }
                    }
                    else
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            case Device.iOS:
                                string link = e.KeyChar;
                                // The text before the first dot, up to its last slash, is taken as
                                // the file stem and URL-encoded. UrlEncode turns spaces into "+",
                                // which become %20. E.g. /Upload/my file.pdf becomes
                                // /Upload/my%20file.pdf. Replace changes every occurrence of the
                                // stem in the link.
                                string[] segments = link.Split('.')[0].Split('/');
                                link = link.Replace(segments[segments.Length - 1], System.Web.HttpUtility.UrlEncode(segments[segments.Length - 1]));
                                Launcher.OpenAsync(new Uri(App.AppWebURL + link.Replace("+", "%20")));
                                break;
                            case Device.Android:
                                Launcher.OpenAsync(new Uri(App.AppWebURL + e.KeyChar));
                                break;
                            case Device.UWP:
                            default:
                                Launcher.OpenAsync(new Uri(App.AppWebURL + e.KeyChar));
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in these branches, such as a malformed URI, is reported in a
                    // toast with the exception message.
                    DependencyService.Get<Toast>().Show("開啟失敗" + ex.Message);
                }
            }
        }
        #endregion
    }
}
