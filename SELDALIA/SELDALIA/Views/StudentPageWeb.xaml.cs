/*
 * Hosts the signed-in user's web menu inside a WebView and connects commands sent from that web
 * page to native features. The constructor starts a connectivity check, settles on a background
 * image and asks the server for the role's menu. It then either shows an alert that offers logout
 * or loads the menu URL built by go2WebView through ChangeWebViewURL. The page sends string
 * commands through CallAction, and these are dispatched by marker text to QR-scanning loops, file
 * download, background cycling, mark-all-read, settings and logout. Server calls are JSON POSTs
 * that wait synchronously for their response. State passes through static App fields and
 * Preferences such as BGIMAGE, PushFun and showHomePage, which go2WebView reads again each time it
 * rebuilds the menu URL.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using SELDALIA.CustomRenderer;
using SELDALIA.Infrastructure;
using SELDALIA.service;
using SELDALIA.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELDALIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentPageWeb : ContentPage
    {
        /// <summary>
        /// Runs in this order: network watch, background choice, menu request, then either the
        /// no-permission alert or wiring up the WebView. The menu request blocks until the server
        /// answers or fails, so construction takes at least one round trip.
        /// </summary>
        public StudentPageWeb()
        {
            InitializeComponent();

            var current = Connectivity.NetworkAccess;

            Device.BeginInvokeOnMainThread(delegate ()
            {
                // The timer is started from the main thread and fires every 8 seconds, showing a
                // toast whenever the current NetworkAccess is anything other than Internet.
                Device.StartTimer(TimeSpan.FromSeconds(8), () => {

                    current = Connectivity.NetworkAccess;

                    if (current != NetworkAccess.Internet)
                    {
                        DependencyService.Get<Toast>().Show("偵測不到網路,請檢查網路環境");
                    }

                    return Application.Current.MainPage == this; // runs again while this page is shown, or false to stop
                });
            });

            var random = new Random();

            if (App.IsWoWch == true)
            {
                var bgimage = random.Next(1, 7);

                if (bgimage == 1)
                {
                    App.BGIMAGE = "backgroundpic08.jpg";
                }

                if (bgimage == 2)
                {
                    App.BGIMAGE = "backgroundpic09.jpg";
                }

                if (bgimage == 3)
                {
                    App.BGIMAGE = "backgroundpic10.jpg";
                }

                if (bgimage == 4)
                {
                    App.BGIMAGE = "backgroundpic11.jpg";
                }

                if (bgimage == 5)
                {
                    App.BGIMAGE = "backgroundpic12.jpg";
                }

                if (bgimage == 6)
                {
                    App.BGIMAGE = "backgroundpic07.jpg";
                }
            }
            else
            {
                var bgimage = random.Next(1, 7);

                if (bgimage == 1)
                {
                    App.BGIMAGE = "backgroundpic01.jpg";
                }

                if (bgimage == 2)
                {
                    App.BGIMAGE = "backgroundpic02.jpg";
                }

                if (bgimage == 3)
                {
                    App.BGIMAGE = "backgroundpic03.jpg";
                }

                if (bgimage == 4)
                {
                    App.BGIMAGE = "backgroundpic04.jpg";
                }

                if (bgimage == 5)
                {
                    App.BGIMAGE = "backgroundpic05.jpg";
                }

                if (bgimage == 6)
                {
                    App.BGIMAGE = "backgroundpic06.jpg";
                }
            }

            // A non-empty BGIMAGE preference, which changeBG writes, decides the background.
            // Without one, the first image of the current set is used: backgroundpic01.jpg, or
            // backgroundpic08.jpg when IsWoWch is true.
            if (Preferences.Get("BGIMAGE", "") != "")
            {
                App.BGIMAGE = Preferences.Get("BGIMAGE", "");
            }
            else
            {
                App.BGIMAGE = "backgroundpic01.jpg";

                if (App.IsWoWch == true)
                {
                    App.BGIMAGE = "backgroundpic08.jpg";
                }
            }

            var MenuTypeForRole = "";

            // RoleTypes "1" or "2" request menu type "3". Any other value, including a missing
            // preference read as "", requests "4". MarkAllRead splits on the same two role values.
            if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
            {
                MenuTypeForRole = "3";
            }
            else
            {
                MenuTypeForRole = "4";
            }

            // Uses the overload that catches its own exceptions. A network failure shows a toast
            // and yields a freshly constructed APIRESULT instead of throwing out of the
            // constructor.
            var menu = GetAPIRESULT(App.AppWebURL, MenuTypeForRole);

            // An empty useFUN is treated as an account with no functions, and the page is left
            // without content while the alert is shown.
            if (menu.useFUN == "")
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var result = await DisplayAlert("此帳號無任何功能權限", "請通知管理者設定權限方可使用系統", "確定", "取消");
                    // Only the confirm button logs out: it clears stored values, sends the P00302
                    // request and returns to MainPage. Cancel leaves this page open with no web
                    // content loaded and no WebView handlers attached.
                    if (result == true)
                    {
                        App.clearPF();
                        GetP00302();
                        Application.Current.MainPage = new MainPage();
                    }
                });
            }
            else
            {
                // HomeURL is kept for the #homePageOpen# command, which opens it in the external
                // launcher.
                App.HomeURL = menu.HomeUrl;

                BindingContext = new MainPageVM(WebViewContent, this);

                // The handlers are attached before go2WebView, so the first page load already gets
                // link rewriting and interception.
                WebViewContent.Navigated += WebViewContent_Navigated1;
                WebViewContent.Navigating += WebViewContent_Navigating;
                WebViewContent.CallAction += WebViewContent_CallAction1;

                go2WebView();
            }
        }

        /// <summary>
        /// Builds the menu URL from App fields and Preferences and loads it. It is called once by
        /// the constructor and again by changeBG after each background change, so the page reloads
        /// with the new BGIMAGE value.
        /// </summary>
        void go2WebView()
        {
            var pushfun = "";

            // A pending PushFun preference is used only when App.PushFun is empty. It is then
            // cleared in both places, so a push target is passed to the menu page once and later
            // reloads send an empty PushFun.
            if (Preferences.Get("PushFun", "") != "" && App.PushFun == "")
            {
                pushfun = Preferences.Get("PushFun", "");

                Preferences.Set("PushFun", "");

                App.PushFun = "";
            }

            // showHomePage holds "true" or "false" as written by the #Callswitch# command, or ""
            // if it was never set.
            var showcb = Preferences.Get("showHomePage", "");

            // The four URLs differ only in the IsForEn=1 and IsWoWch=1 flags. Every variant
            // carries the same PushFun, RoleTypes, BGIMAGE, AppCallURL, Mobile, showHomePage and
            // AccessToken parameters.
            if (App.IsWoWch == true)
            {
                if (App.IsForEn == true)
                {
                    ChangeWebViewURL(App.AppWebURL + $"/home/MenuPages?IsForEn=1&PushFun={pushfun}&IsWoWch=1&RoleTypes=" + Preferences.Get("RoleTypes", "") + "&BGIMAGE=" + App.BGIMAGE + "&AppCallURL=" + App.AppCallURL + "&Mobile=" + Preferences.Get("Mobile", "") + "&showHomePage=" + showcb + "&AccessToken=" + App.AccessToken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + $"/home/MenuPages?IsWoWch=1&PushFun={pushfun}&RoleTypes=" + Preferences.Get("RoleTypes", "") + "&BGIMAGE=" + App.BGIMAGE + "&AppCallURL=" + App.AppCallURL + "&Mobile=" + Preferences.Get("Mobile", "") + "&showHomePage=" + showcb + "&AccessToken=" + App.AccessToken);
                }
            }
            else
            {
                if (App.IsForEn == true)
                {
                    ChangeWebViewURL(App.AppWebURL + $"/home/MenuPages?IsForEn=1&PushFun={pushfun}&RoleTypes=" + Preferences.Get("RoleTypes", "") + "&BGIMAGE=" + App.BGIMAGE + "&AppCallURL=" + App.AppCallURL + "&Mobile=" + Preferences.Get("Mobile", "") + "&showHomePage=" + showcb + "&AccessToken=" + App.AccessToken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + $"/home/MenuPages?PushFun={pushfun}&RoleTypes=" + Preferences.Get("RoleTypes", "") + "&BGIMAGE=" + App.BGIMAGE + "&AppCallURL=" + App.AppCallURL + "&Mobile=" + Preferences.Get("Mobile", "") + "&showHomePage=" + showcb + "&AccessToken=" + App.AccessToken);
                }
            }
        }

        /// <summary>
        /// Posts AppCallURL, AccessToken and MenuType as JSON to AppWebURL + "/Api/API" and
        /// deserializes the reply into APIRESULT. Unlike the other overloads, this one uses
        /// App.AccessToken and turns any exception into a toast rather than rethrowing.
        /// </summary>
        APIRESULT GetAPIRESULT(string AppCallURL, string MenuType)
        {
            APIRESULT APIRESULT = new APIRESULT();

            try
            {
                var url = App.AppWebURL + "/Api/API";

                string mt = "application/json";

                JObject jsonObjPost = new JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", App.AccessToken);
                jsonObjPost.Add("MenuType", MenuType);

                using HttpClient websrv = new HttpClient();
                // .Result makes the calling thread wait for the response. Callers that must not
                // block, such as the #SetALLRead# command, run this on a Task.
                HttpResponseMessage httpResponseMessage = websrv.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, mt)).Result;

                // A non-success status code leaves the freshly constructed APIRESULT in place, so
                // callers receive it just as they would after a caught failure.
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception)
            {
                // The toast is posted to the main thread, which lets MarkAllRead call this
                // overload from a Task.Run thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<Toast>().Show("偵測不到網路,請檢查網路環境");
                });
            }
            return APIRESULT;
        }

        /// <summary>
        /// Same request as the first overload, but with the AccessToken taken from the caller.
        /// Exceptions propagate to the caller instead of producing a toast.
        /// </summary>
        APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken)
        {
            APIRESULT APIRESULT = new APIRESULT();

            try
            {
                var url = App.AppWebURL + "/Api/API";

                string mt = "application/json";

                JObject jsonObjPost = new JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);

                using HttpClient websrv = new HttpClient();
                HttpResponseMessage httpResponseMessage = websrv.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, mt)).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }

        /// <summary>
        /// Adds stuSno and SchSNo to the request body. The scanning loops call this with the
        /// scanned QR text as stuSno and MenuType "11" (NameF, NameB) or "13" (NoticeF, NoticeB).
        /// </summary>
        APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken, string stuSno, string SchSNo)
        {
            APIRESULT APIRESULT = new APIRESULT();

            try
            {
                var url = App.AppWebURL + "/Api/API";

                string mt = "application/json";

                JObject jsonObjPost = new JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);
                jsonObjPost.Add("stuSno", stuSno);
                jsonObjPost.Add("SchSNo", SchSNo);

                using HttpClient websrv = new HttpClient();
                HttpResponseMessage httpResponseMessage = websrv.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, mt)).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }

        /// <summary>
        /// Shows the embedded LoadingBefore.html first, then switches the WebView to URL. All of
        /// this runs in a delegate queued to the main thread, so the try block here covers only the
        /// queuing of that delegate.
        /// </summary>
        public void ChangeWebViewURL(string URL)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The HTML is read from a resource embedded in the assembly that contains
                    // LoadResourceText, under the name SELDALIA.LoadingBefore.html.
                    var assembly = typeof(LoadResourceText).GetTypeInfo().Assembly;

                    Stream streamHTML = assembly.GetManifestResourceStream("SELDALIA.LoadingBefore.html");

                    var HTML = "";

                    using (var reader = new System.IO.StreamReader(streamHTML))
                    {
                        HTML = reader.ReadToEnd();
                    }

                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();

                    htmlSource.Html = HTML;

                    WebViewContent.Source = htmlSource;

                    // Each platform detaches the WebView from WebViewStackLayout, resizes, sets
                    // the source and re-attaches it.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            WebViewStackLayout.Children.Remove(WebViewContent);

                            // On iOS the container, not the WebView, is sized to the screen height
                            // minus 105.
                            WebViewStackLayout.HeightRequest = App.ScreenHeight - 105;

                            // NowURL is recorded only on the iOS path. On Android it keeps
                            // whatever value it had before.
                            App.NowURL = URL;

                            WebViewContent.Source = URL;

                            WebViewStackLayout.Children.Add(WebViewContent);

                            break;

                        case Device.Android:
                            WebViewStackLayout.Children.Remove(WebViewContent);

                            // On Android the WebView itself is sized to the full screen width and
                            // height.
                            WebViewContent.WidthRequest = App.ScreenWidth;
                            WebViewContent.HeightRequest = App.ScreenHeight;

                            WebViewContent.Source = URL;

                            WebViewStackLayout.Children.Add(WebViewContent);

                            break;

                        // On UWP and other platforms the URL is never loaded, so the loading
                        // placeholder stays.
                        case Device.UWP:
                            break;

                        default:
                            break;
                    }
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pairs with WebViewContent_Navigated1. Any URL containing "target=blank" in any letter
        /// case is opened in the external launcher, and navigation inside the WebView is cancelled.
        /// </summary>
        private void WebViewContent_Navigating(object sender, WebNavigatingEventArgs e)
        {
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

        /// <summary>
        /// After each page load, rewrites every anchor whose target is _blank so Navigating can
        /// recognise it. For example, "/a?x=1" becomes "/a?x=1&amp;target=blank" and "/a" becomes
        /// "/a?target=blank". Anchors added to the page after this runs are not rewritten until the
        /// next navigation.
        /// </summary>
        private void WebViewContent_Navigated1(object sender, WebNavigatedEventArgs e)
        {
            var executeScript = "var d = document.getElementsByTagName('a'); for (var i = 0; i < d.length; i++) { if (d[i].getAttribute('target') == '_blank') { if(d[i].href.includes('?')) {d[i].href = d[i].href + '&target=blank';} else {d[i].href = d[i].href + '?target=blank';}}}";
            WebViewContent.Eval(executeScript);
        }

        /// <summary>
        /// Receives string commands from the web page through MyEventArgs.KeyChar. Markers are
        /// tested in order and the first one found wins. The marker is removed with Replace, and
        /// the remaining text is the command's argument.
        /// </summary>
        private async void WebViewContent_CallAction1(object sender, EventArgs eventArgs)
        {
            MyEventArgs e = (MyEventArgs)eventArgs;
            if (e.KeyChar == "111")
            {
                try
                {
                    if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                    {
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                try
                {
                    // Any exception raised while handling a marker is shown as a toast by the
                    // catch at the end, so it does not leave this handler.
                    if (e.KeyChar.IndexOf("#FROMHanLin#") != -1)
                    {
                        Launcher.OpenAsync(new Uri(e.KeyChar.Replace("#FROMHanLin#", "")));
                    }
                    else if (e.KeyChar.IndexOf("#downOGFILE#") != -1)
                    {
                        // The file name is the last '/' segment of the argument. For example,
                        // "#downOGFILE#/photo/2/a.jpg" gives "a.jpg", saved under
                        // FileSystem.CacheDirectory.
                        string stringPath = e.KeyChar.Replace("#downOGFILE#", "").Split('/')[e.KeyChar.Replace("#downOGFILE#", "").Split('/').Length - 1];

                        using WebClient wc = new WebClient();

                        var filename = System.IO.Path.Combine(FileSystem.CacheDirectory, stringPath);

                        // The marker is replaced by a fixed host prefix, so the argument is
                        // expected to be a path on that host.
                        await wc.DownloadFileTaskAsync(new Uri(e.KeyChar.Replace("#downOGFILE#", "http://mobile.campus.example")), filename);

                        var file = new ReadOnlyFile(filename);
                        // The file is opened as image/jpeg whatever its extension.
                        file.ContentType = "image/jpeg";
                        file.FileName = filename;

                        Launcher.OpenAsync(new OpenFileRequest("照片下載", file));
                    }
                    else if (e.KeyChar.IndexOf("#homePageOpen#") != -1)
                    {
                        Launcher.OpenAsync(new Uri(App.HomeURL));
                    }
                    else if (e.KeyChar.IndexOf("#NameT#") != -1)
                    {
                        // The text left after the marker is passed on as the school number for the
                        // scan.
                        var SchSno = e.KeyChar.Replace("#NameT#", "");
                        NameT(SchSno);
                    }
                    else if (e.KeyChar.IndexOf("#NameF#") != -1)
                    {
                        var SchSno = e.KeyChar.Replace("#NameF#", "");
                        NameF(SchSno);
                    }
                    else if (e.KeyChar.IndexOf("#NameB#") != -1)
                    {
                        var SchSno = e.KeyChar.Replace("#NameB#", "");
                        NameB(SchSno);
                    }
                    else if (e.KeyChar.IndexOf("#NoticeF#") != -1)
                    {
                        var SchSno = e.KeyChar.Replace("#NoticeF#", "");
                        NoticeF(SchSno);
                    }
                    else if (e.KeyChar.IndexOf("#NoticeB#") != -1)
                    {
                        var SchSno = e.KeyChar.Replace("#NoticeB#", "");
                        NoticeB(SchSno);
                    }
                    else if (e.KeyChar.IndexOf("#changeBG#") != -1)
                    {
                        changeBG();
                    }
                    else if (e.KeyChar.IndexOf("#SetALLRead#") != -1)
                    {
                        // MarkAllRead blocks on an HTTP call, so it runs on a thread-pool task and
                        // this handler returns without waiting for it.
                        var AccessToken = e.KeyChar.Replace("#SetALLRead#", "");

                        Task.Run(() =>
                        {
                            MarkAllRead(AccessToken);
                        });
                    }
                    else if (e.KeyChar.IndexOf("#Callswitch#") != -1)
                    {
                        var showcb = e.KeyChar.Replace("#Callswitch#", "");

                        // Only the exact strings "true" and "false" are stored. Any other argument
                        // leaves the showHomePage preference unchanged.
                        if (showcb == "true")
                        {
                            Preferences.Set("showHomePage", "true");
                        }

                        if (showcb == "false")
                        {
                            Preferences.Set("showHomePage", "false");
                        }
                    }
                    else if (e.KeyChar.IndexOf("#logoutSystem#") != -1)
                    {
                        // Logout clears stored values through App.clearPF, sends the P00302
                        // request, clears the saved background so the next session starts from the
                        // default, and replaces the main page.
                        App.clearPF();
                        GetP00302();

                        Preferences.Set("BGIMAGE", "");
                        Application.Current.MainPage = new MainPage();
                    }
                    else
                    {

                        // Text with no known marker is treated as a path relative to AppWebURL and
                        // opened outside the app.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.iOS:
                                var link = e.KeyChar;
                                // On iOS the last path segment before the first '.' is
                                // URL-encoded, and '+' is changed to %20. Example: "/files/my
                                // report.pdf" gives segment "my report", encoded as "my+report",
                                // and finally "/files/my%20report.pdf".
                                var segments = link.Split('.')[0].Split('/');
                                var newstring = segments[segments.Length - 1];

                                link = link.Replace(newstring, HttpUtility.UrlEncode(newstring));

                                Launcher.OpenAsync(new Uri(App.AppWebURL + link.Replace("+", "%20")));

                                break;

                            case Device.Android:
                                // Android and the default branch append the path unchanged.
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
                    DependencyService.Get<Toast>().Show("開啟失敗" + ex.Message);
                }
            }
        }

        /// <summary>
        /// RoleTypes "1" or "2" send MenuType "5" with App.AccessToken through the overload that
        /// shows a toast on failure. Other roles send MenuType "6" with the token from the command
        /// through the overload that rethrows. The result is not used in either case.
        /// </summary>
        void MarkAllRead(string AccessToken)
        {
            if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
            {
                GetAPIRESULT(App.AppWebURL, "5");
            }
            else
            {
                GetAPIRESULT(App.AppWebURL, "6", AccessToken);
            }
        }

        /// <summary>
        /// Like the five-argument overload, plus a LoginQR field. The request body carries
        /// AppCallURL, AccessToken, MenuType, stuSno, SchSNo and LoginQR.
        /// </summary>
        APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken, string stuSno, string LoginQR, string PF, string SchSNo)
        {
            APIRESULT APIRESULT = new APIRESULT();

            try
            {
                var url = App.AppWebURL + "/Api/API";

                string mt = "application/json";

                JObject jsonObjPost = new JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);
                jsonObjPost.Add("stuSno", stuSno);
                jsonObjPost.Add("SchSNo", SchSNo);
                jsonObjPost.Add("LoginQR", LoginQR);

                using HttpClient websrv = new HttpClient();
                HttpResponseMessage httpResponseMessage = websrv.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, mt)).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }

        /// <summary>
        /// Runs a single attendance scan with MenuType "15" and reports the server message. Unlike
        /// the Name and Notice scans, it does not rescan afterwards.
        /// </summary>
        async void NameT(string SchSno)
        {
            try
            {
                // These App fields are set before ScanAsync starts, and each scan method writes
                // its own values.
                App.QrCodeForB = "B";
                App.QrCodeTopText = "考勤QRCode";

                var scanner = DependencyService.Get<IQrCodeScanningService>();

                var result = await scanner.ScanAsync();

                // An empty or null scan result ends the method without any request or message.
                if (!string.IsNullOrEmpty(result))
                {
                    // The same scanned text is sent as both stuSno and LoginQR.
                    APIRESULT Model = GetAPIRESULT(App.AppWebURL, "15", App.AccessToken, result, result, "", SchSno);

                    // A non-empty NameStudentMSG counts as success. A null or empty message gets a
                    // fixed failure toast instead.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show(Model.NameStudentMSG);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("考勤QRCode掃瞄失敗");
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<Toast>().Show("考勤QRCode掃瞄失敗" + ex.Message);
            }
        }

        /// <summary>
        /// Scans a QR code, posts it with MenuType "11", plays a success or failure sound, and
        /// after 2 seconds starts another scan. The loop ends when a scan returns nothing or an
        /// exception reaches the catch. NameB is identical except that it sets QrCodeForB to "B".
        /// </summary>
        async void NameF(string SchSNo)
        {
            try
            {
                App.QrCodeForB = "F";
                App.QrCodeTopText = "掃瞄點名";

                var scanner = DependencyService.Get<IQrCodeScanningService>();

                var result = await scanner.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    APIRESULT Model = GetAPIRESULT(App.AppWebURL, "11", App.AccessToken, result, SchSNo);

                    // Success is decided only by a non-empty NameStudentMSG, which is shown after
                    // the success text. Otherwise failure.mp3 plays and a fixed message is shown.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("success.wav");
                        audio.Play();

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("點名成功" + Model.NameStudentMSG);
                        });
                    }
                    else
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("failure.mp3");
                        audio.Play();

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("點名失敗,此條碼學生本日已完成到離班");
                        });
                    }

                    // Each new scan is a fresh async void call queued to the main thread after the
                    // delay, not a loop in this call. This method therefore returns once the next
                    // scan has been queued.
                    await Task.Delay(2000);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NameF(SchSNo);
                    });
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<Toast>().Show("點名失敗" + ex.Message);
            }
        }

        /// <summary>
        /// Sends a signed P00302 request to App.AppCallURL, not AppWebURL. It has no try/catch, so
        /// its exceptions reach the caller, such as the CallAction catch during #logoutSystem#.
        /// </summary>
        SELDALIA.ViewModels.S01001 GetP00302()
        {
            SELDALIA.ViewModels.S01001 oResult = new SELDALIA.ViewModels.S01001();

            var url = App.AppCallURL;

            string mt = "application/json";

            JObject jsonObjPost = new JObject();
            jsonObjPost.Add("SV", "P00302");
            jsonObjPost.Add("Ver", "2");
            jsonObjPost.Add("WeChatId", App.AccessToken);

            // The device token sent is iosToken when it is non-empty, otherwise AndroidToken.
            if (App.iosToken != "")
            {
                jsonObjPost.Add("DeviceToken", App.iosToken);
            }
            else
            {
                jsonObjPost.Add("DeviceToken", App.AndroidToken);
            }

            // TimeUtc is the whole number of seconds between 1970-01-01 and the current UTC time
            // plus 8 hours. Convert.ToInt32 rounds the fractional seconds.
            string strUtcTime;
            DateTime dt1970 = new DateTime(1970, 01, 01);
            DateTime current = DateTime.UtcNow;
            current = current.AddHours(8);
            TimeSpan span = current.Subtract(dt1970);
            strUtcTime = Convert.ToInt32(span.TotalSeconds).ToString();

            jsonObjPost.Add("TimeUtc", strUtcTime);

            SHA1 _sha1 = new SHA1CryptoServiceProvider();

            // Copying iosToken into AndroidToken makes the hashed token match the DeviceToken
            // field on iOS as well, because the hash below always reads AndroidToken. This is a
            // lasting change to the App field.
            if (App.iosToken != "")
            {
                App.AndroidToken = App.iosToken;
            }

            // The hash input joins AccessToken, the device token, the Ver value followed by the SV
            // value, TimeUtc and App.PCODE1, in that order.
            byte[] _buffer = Encoding.Default.GetBytes(App.AccessToken + App.AndroidToken + "2P00302" + strUtcTime + App.PCODE1);
            byte[] _hash = _sha1.ComputeHash(_buffer);

            // Each of the 20 SHA-1 bytes becomes two uppercase hex digits, giving a 40-character
            // Code.
            StringBuilder _result = new StringBuilder();
            foreach (var b in _hash)
                _result.Append(b.ToString("X2"));

            jsonObjPost.Add("Code", _result.ToString());

            using HttpClient websrv = new HttpClient();
            HttpResponseMessage httpResponseMessage = websrv.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, mt)).Result;

            if (httpResponseMessage.IsSuccessStatusCode)
            {
                // The response body is Base64 text. It is decoded to bytes and read as UTF-8 JSON
                // before deserializing, and a non-success status returns a freshly constructed
                // S01001.
                var contentByteArray = Convert.FromBase64String(httpResponseMessage.Content.ReadAsStringAsync().Result);

                oResult = JsonConvert.DeserializeObject<SELDALIA.ViewModels.S01001>(Encoding.UTF8.GetString(contentByteArray));
            }
            return oResult;
        }

        /// <summary>
        /// Same loop as NameF, with MenuType "11" and a 2-second pause, but it sets QrCodeForB to
        /// "B".
        /// </summary>
        async void NameB(string SchSNo)
        {
            try
            {
                App.QrCodeForB = "B";
                App.QrCodeTopText = "掃瞄點名";

                var scanner = DependencyService.Get<IQrCodeScanningService>();

                var result = await scanner.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    APIRESULT Model = GetAPIRESULT(App.AppWebURL, "11", App.AccessToken, result, SchSNo);

                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("success.wav");
                        audio.Play();

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("點名成功" + Model.NameStudentMSG);
                        });
                    }
                    else
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("failure.mp3");
                        audio.Play();

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("點名失敗,此條碼學生本日已完成到離班");
                        });
                    }

                    await Task.Delay(2000);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NameB(SchSNo);
                    });
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<Toast>().Show("點名失敗" + ex.Message);
            }
        }

        /// <summary>
        /// Pickup-notice scan loop: it posts with MenuType "13", waits 5 seconds between scans and
        /// ends on an empty scan or an exception. NoticeB is the same except that it sets
        /// QrCodeForB to "B".
        /// </summary>
        async void NoticeF(string SchSNo)
        {
            try
            {
                App.QrCodeForB = "F";
                App.QrCodeTopText = "接送通知";

                var scanner = DependencyService.Get<IQrCodeScanningService>();

                var result = await scanner.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    APIRESULT Model = GetAPIRESULT(App.AppWebURL, "13", App.AccessToken, result, SchSNo);

                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        // A non-empty message can still mean failure: this one exact server
                        // message plays failure.mp3, although the message itself is still shown as
                        // the toast.
                        if (Model.NameStudentMSG == "該學生本日已傳送過掃瞄接送通知")
                        {
                            var audio = CrossSimpleAudioPlayer.Current;
                            audio.Load("failure.mp3");
                            audio.Play();
                        }
                        else
                        {
                            var audio = CrossSimpleAudioPlayer.Current;
                            audio.Load("success.wav");
                            audio.Play();
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show(Model.NameStudentMSG);
                        });
                    }
                    else
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("failure.mp3");
                        audio.Play();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("接送通知掃瞄失敗");
                        });
                    }

                    // The pause between pickup-notice scans is 5 seconds, compared with 2 seconds
                    // in the Name scans.
                    await Task.Delay(5000);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NoticeF(SchSNo);
                    });
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<Toast>().Show("接送通知掃瞄失敗" + ex.Message);
            }
        }

        /// <summary>
        /// Same loop as NoticeF, with MenuType "13" and a 5-second pause, but it sets QrCodeForB to
        /// "B".
        /// </summary>
        async void NoticeB(string SchSNo)
        {
            try
            {
                App.QrCodeForB = "B";
                App.QrCodeTopText = "接送通知";

                var scanner = DependencyService.Get<IQrCodeScanningService>();

                var result = await scanner.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    APIRESULT Model = GetAPIRESULT(App.AppWebURL, "13", App.AccessToken, result, SchSNo);

                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        if (Model.NameStudentMSG == "該學生本日已傳送過掃瞄接送通知")
                        {
                            var audio = CrossSimpleAudioPlayer.Current;
                            audio.Load("failure.mp3");
                            audio.Play();
                        }
                        else
                        {
                            var audio = CrossSimpleAudioPlayer.Current;
                            audio.Load("success.wav");
                            audio.Play();
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show(Model.NameStudentMSG);
                        });
                    }
                    else
                    {
                        var audio = CrossSimpleAudioPlayer.Current;
                        audio.Load("failure.mp3");
                        audio.Play();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<Toast>().Show("接送通知掃瞄失敗");
                        });
                    }

                    await Task.Delay(5000);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NoticeB(SchSNo);
                    });
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<Toast>().Show("接送通知掃瞄失敗" + ex.Message);
            }
        }

        private void WebViewContent_Navigated(object sender, WebNavigatedEventArgs e)
        {
        }

        /// <summary>
        /// Moves to the next background in the current six-image set, saves it to Preferences, and
        /// reloads the menu through go2WebView. In the IsWoWch set the order is 07, 08, 09, 10, 11,
        /// 12 and back to 07.
        /// </summary>
        void changeBG()
        {
            if (App.IsWoWch == true)
            {
                // A value outside the set is first set to backgroundpic07.jpg, which the next
                // check then moves on to 08. Example: a stored backgroundpic03.jpg while IsWoWch
                // is true becomes 07 and then 08.
                if (App.BGIMAGE != "backgroundpic07.jpg" && App.BGIMAGE != "backgroundpic08.jpg" && App.BGIMAGE != "backgroundpic09.jpg" && App.BGIMAGE != "backgroundpic10.jpg" && App.BGIMAGE != "backgroundpic11.jpg" && App.BGIMAGE != "backgroundpic12.jpg")
                {
                    App.BGIMAGE = "backgroundpic07.jpg";
                }

                // Each branch returns at once. Without the returns, the checks below would keep
                // advancing, so one call would step through every remaining image.
                if (App.BGIMAGE == "backgroundpic07.jpg")
                {
                    App.BGIMAGE = "backgroundpic08.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic08.jpg")
                {
                    App.BGIMAGE = "backgroundpic09.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic09.jpg")
                {
                    App.BGIMAGE = "backgroundpic10.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic10.jpg")
                {
                    App.BGIMAGE = "backgroundpic11.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic11.jpg")
                {
                    App.BGIMAGE = "backgroundpic12.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic12.jpg")
                {
                    App.BGIMAGE = "backgroundpic07.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }
            }
            else
            {
                // The other set cycles 01, 02, 03, 04, 05, 06 and back to 01. An unknown value is
                // first set to 01, so it ends up at 02.
                if (App.BGIMAGE != "backgroundpic01.jpg" && App.BGIMAGE != "backgroundpic02.jpg" && App.BGIMAGE != "backgroundpic03.jpg" && App.BGIMAGE != "backgroundpic04.jpg" && App.BGIMAGE != "backgroundpic05.jpg" && App.BGIMAGE != "backgroundpic06.jpg")
                {
                    App.BGIMAGE = "backgroundpic01.jpg";
                }

                if (App.BGIMAGE == "backgroundpic01.jpg")
                {
                    App.BGIMAGE = "backgroundpic02.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic02.jpg")
                {
                    App.BGIMAGE = "backgroundpic03.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic03.jpg")
                {
                    App.BGIMAGE = "backgroundpic04.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic04.jpg")
                {
                    App.BGIMAGE = "backgroundpic05.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic05.jpg")
                {
                    App.BGIMAGE = "backgroundpic06.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }

                if (App.BGIMAGE == "backgroundpic06.jpg")
                {
                    App.BGIMAGE = "backgroundpic01.jpg";
                    Preferences.Set("BGIMAGE", App.BGIMAGE);
                    go2WebView();
                    return;
                }
            }
        }
    }
}
