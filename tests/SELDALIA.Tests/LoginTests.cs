/*
 * Drives the login screen through the console screen against the shared portal fixture. The tests
 * check what a login saves in Preferences, which page it opens, and which message each failure
 * shows. Most tests start the app, log in with an account whose outcome differs from the others,
 * and then compare what the screen shows from a recorded position in Screen.Shown onward.
 */
using System.Linq;
using ConsoleScreen;
using SELDALIA.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SELDALIA.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection share the one Portal fixture and never run in parallel,
    /// so the App and Preferences statics they change are not touched by two tests at once.
    /// </summary>
    [Collection("portal")]
    public class LoginTests
    {
        readonly Portal portal;

        public LoginTests(Portal portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void Login_saves_the_login_and_opens_the_web_menu()
        {
            portal.Start();
            var from = portal.Login("0912345678", "p1234");
            Portal.Expect("[page] StudentPageWeb", from);
            Assert.Equal("true", Preferences.Get("ISLOGIN", ""));
            Assert.Equal("3", Preferences.Get("RoleTypes", ""));
            Assert.Equal("父親", Preferences.Get("Relatives", ""));
            Assert.Equal(App.AccessToken, Preferences.Get("AccessToken", ""));
            Portal.Shows("[web WebViewContent] " + portal.Url + "/home/MenuPages?PushFun=&RoleTypes=3&BGIMAGE=backgroundpic01.jpg");
            Assert.Equal(0, portal.OpenConnections());
        }

        [Fact]
        public void A_pushed_function_goes_to_the_menu_page_once()
        {
            // PushFun is set before the app starts. The login puts it into the menu URL and then
            // empties it, so a pushed function is used only once.
            portal.Start(() => Preferences.Set("PushFun", "28"));
            Portal.Expect("[page] StudentPageWeb", portal.Login("teacher01", "t1234"));
            Portal.Shows("/home/MenuPages?PushFun=28&RoleTypes=1");
            Assert.Equal("", Preferences.Get("PushFun", ""));
        }

        [Fact]
        public void Login_mistakes_are_told_and_close_the_loading_overlay()
        {
            portal.Start();
            Portal.Expect("帳號密碼為空", portal.Login("teacher01", ""));
            Portal.Expect("帳號不存在或是已失效", portal.Login("0922000111", "old"));
            Portal.Expect("帳號或密碼不正確，請重新輸入", portal.Login("teacher01", "wrong"));
            // The portal maps /Maintenance only through its GET catch-all, so the login's POST
            // gets 405. The status reason is then appended to the retry message.
            App.AppCallURL = portal.Url + "/Maintenance";
            Portal.Expect("請稍後再試!!Method Not Allowed", portal.Login("teacher01", "t1234"));
            // Port 1 on loopback is expected to refuse the connection, which gives the
            // network-failure message instead of a status text.
            App.AppCallURL = "http://127.0.0.1:1/AppCall";
            Portal.Expect("系統發生錯誤，也許是網路未連線，請稍後再試!!", portal.Login("teacher01", "t1234"));
            // These checks run after all five failures, so no failed path may leave the overlay
            // showing or leave MainPage.
            Assert.False(Application.Current.MainPage.FindByName<ContentView>("popupLoadingView").IsVisible);
            Assert.IsType<MainPage>(Application.Current.MainPage);
        }

        [Fact]
        public void Forgotten_password_opens_the_portal_page()
        {
            var from = portal.Start();
            Screen.Do("tap ForgetPass");
            Portal.Expect("[open] " + portal.Url + "/Forgetpwd/index?AppCallURL=" + portal.Url + "/AppCall", from);
        }

        [Fact]
        public void A_saved_login_starts_on_the_home_page_until_cleared()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("0912345678", "p1234"));
            // A fresh MainActivity start with the saved login must go straight to the home page
            // without showing an alert.
            portal.Restart();
            var again = Screen.Shown.Length;
            Screen.Invoke(() => new SELDALIA.Droid.MainActivity().Start());
            Portal.Expect("[page] StudentPageWeb", again);
            Portal.Shows("/home/MenuPages?PushFun=&RoleTypes=3");
            Assert.DoesNotContain(Screen.Shown.Skip(again), l => l.Contains("[alert]"));
            // With an unreachable web URL, the saved-login start shows the network toast instead
            // of opening the page.
            App.AppWebURL = "http://127.0.0.1:1";
            again = Screen.Shown.Length;
            Screen.Invoke(() => new SELDALIA.Droid.MainActivity().Start());
            Portal.Expect("[toast] 偵測不到網路,請檢查網路環境", again);
            // Once clearPF has run, the same start falls back to the login page.
            Screen.Invoke(App.clearPF);
            again = Screen.Shown.Length;
            Screen.Invoke(() => new SELDALIA.Droid.MainActivity().Start());
            Portal.Expect("[page] MainPage", again);
        }

        [Fact]
        public void Logout_ends_the_token_and_clears_the_login()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("0912345678", "p1234"));
            var token = App.AccessToken;
            // This imitates the web menu sending its logout message through the page's script
            // bridge.
            Screen.Do("js #logoutSystem#");
            Assert.Equal("", Preferences.Get("ISLOGIN", ""));
            Assert.IsType<MainPage>(Application.Current.MainPage);
            var from = Screen.Shown.Length;
            // A new web page built after logout no longer has the ended token, so it reports no
            // functions.
            Screen.Invoke(() => Application.Current.MainPage = new StudentPageWeb());
            Portal.Expect("此帳號無任何功能權限", from);
        }

        [Fact]
        public void An_account_without_functions_is_told_and_logged_out_on_accepting()
        {
            portal.Start();
            var from = portal.Login("0933000222", "n1234");
            Portal.Expect("此帳號無任何功能權限", from);
            // "1" accepts the alert. The empty Invoke that follows lets the handling of that
            // answer run before ISLOGIN is checked.
            Screen.Do("1");
            Screen.Invoke(() => { });
            Assert.Equal("", Preferences.Get("ISLOGIN", ""));
        }
    }
}
