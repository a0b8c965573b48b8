/*
 * Exercises the native menu, the labor menu and the evaluation test page against the portal
 * fixture. Each test sets an App flavor flag before start, logs in, and then acts through Screen
 * commands (tap, pick, item, js, nav, show). It checks the resulting URLs, toasts, Preferences and
 * view sizes or positions. Several steps point AppWebURL at loopback port 1, where nothing is
 * expected to answer, so the failure path is tested on the same page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ConsoleScreen;
using SELDALIA.Views;
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Forms;
using Xunit;

namespace SELDALIA.Tests
{
    [Collection("portal")]
    public class PageTests
    {
        readonly Portal portal;

        public PageTests(Portal portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void Native_menu_lists_the_schools_and_keeps_the_allowed_functions()
        {
            // NewWeb false selects the native StudentPage instead of the web menu page.
            portal.Start(() => App.NewWeb = false);
            Portal.Expect("[page] StudentPage", portal.Login("teacher01", "t1234"));
            var page = (StudentPage)Application.Current.MainPage;
            var schools = page.FindByName<Picker>("schoolddl");
            Assert.Equal(new[] { "陽光國小", "星光國中" }, schools.Items);
            var first = page.FindByName<StackLayout>("FunContain").Children.OfType<Button>().Select(b => b.AutomationId);
            // AutomationIds of the function buttons in the first row, in the order the page lays
            // them out.
            Assert.Equal(new[] { "1", "2", "3", "8", "16", "34" }, first);
            var icons = (List<renderedViewsitem>)page.FindByName<HorizontalListView>("renderedViewsT_1").ItemsSource;
            // The 2 is the unread count the portal returns for this teacher's function.
            Assert.Equal("2", icons.Single(i => i.Source == "T01_1.png").UnRead);
            Screen.Do("tap thirdFUN");
            Assert.Equal("3", App.FUNNOW);
            Portal.Shows("[web WebViewContent] " + portal.Url + "/Score/index?SchSNo=101");
            // Choosing the second school changes SchSNo in the open function's URL from 101 to
            // 102.
            Screen.Do("pick schoolddl 1");
            Portal.Shows("/Score/index?SchSNo=102");
            Assert.Equal(0, portal.OpenConnections());
            var twenty = page.FindByName<Frame>("TwentyBG");
            // Placing the frame at the right edge forces a scroll. The expected offset is X -
            // (ScreenWidth - Width) + 40: with ScreenWidth 400, X 400 and Width 100, that is 400 -
            // 300 + 40 = 140.
            twenty.X = App.ScreenWidth;
            Screen.Do("tap menuButton");
            Screen.Do("item renderedViewsT_3 0");
            // The empty Invoke lets the scroll that the item queued run before ScrollX is read.
            Screen.Invoke(() => { });
            Assert.Equal(twenty.X - (App.ScreenWidth - twenty.Width) + 40, page.FindByName<ScrollView>("FunScroll8").ScrollX);
        }

        [Fact]
        public void Native_menu_of_a_parent_opens_functions_with_the_childs_token()
        {
            portal.Start(() => App.NewWeb = false);
            Portal.Expect("[page] StudentPage", portal.Login("0912345678", "p1234"));
            var page = (StudentPage)Application.Current.MainPage;
            Assert.Equal(new[] { "林小明", "林小華" }, page.FindByName<Picker>("schoolddl").Items);
            Screen.Do("tap menuButton");
            Screen.Do("item renderedViews 0");
            // Listing a parent's children issues each child its own token, so the function URL
            // carries that token and not the parent's.
            Portal.Shows("AccessToken=" + App.OtherstuActoken);
            Assert.NotEqual(App.AccessToken, App.OtherstuActoken);
            Assert.Equal(0, portal.OpenConnections());
            var thirty = page.FindByName<Frame>("ThirtyBG");
            thirty.X = App.ScreenWidth;
            var icons = (List<renderedViewsitem>)page.FindByName<HorizontalListView>("renderedViews").ItemsSource;
            Screen.Do("tap menuButton");
            Screen.Do("item renderedViews " + icons.FindIndex(i => i.Source == "P13.png"));
            Screen.Invoke(() => { });
            // The same offset rule as the teacher test, applied to the parent's scroll view.
            Assert.Equal(thirty.X - (App.ScreenWidth - thirty.Width) + 40, page.FindByName<ScrollView>("FunScroll").ScrollX);
        }

        [Fact]
        public void Native_menu_hides_empty_categories_expands_grids_and_saves_the_icon_order()
        {
            portal.Start(() => App.NewWeb = false);
            Portal.Expect("[page] StudentPage", portal.Login("teacher01", "t1234"));
            var page = (StudentPage)Application.Current.MainPage;
            Screen.Do("tap menuButton");
            // Only the first three category buttons show, because this teacher's categories 4 to 6
            // have no functions.
            Assert.Equal(new[] { true, true, true, false, false, false }, new[] { 1, 2, 3, 4, 5, 6 }.Select(i => page.FindByName<Button>("FUNV" + i).IsVisible));
            var grid = page.FindByName<HorizontalListView>("renderedViewsT_1");
            var collapsed = grid.HeightRequest;
            Screen.Do("tap LineT1");
            Screen.Invoke(() => { });
            // Tapping the category line expands its grid, so the height must grow past the
            // collapsed height read before the tap.
            Assert.True(grid.HeightRequest > collapsed);
            Screen.Do("item renderedViewsT_1 2");
            Assert.Equal("3", App.FUNNOW);
            // The icon order is saved per category as names followed by commas, including a
            // trailing one.
            Assert.Equal("T01_1.png,T01_2.png,T01_3.png,T01_4.png,T01_5.png,", Xamarin.Essentials.Preferences.Get("TSortStr1", ""));
            // Choosing an item also closes the vertical menu.
            Assert.False(page.FindByName<ContentView>("VerticalMenu").IsVisible);
        }

        [Fact]
        public void English_native_menu_shows_the_chosen_row_and_sizes_each_grid_to_its_rows()
        {
            portal.Start(() => { App.NewWeb = false; App.IsForEn = true; });
            Portal.Expect("[page] StudentPage", portal.Login("teacher02", "t5678"));
            var page = (StudentPage)Application.Current.MainPage;
            Screen.Do("tap Seventy9ENFUN");
            Assert.True(page.FindByName<ScrollView>("FunScroll").IsVisible);
            Portal.Shows("/TeacherContact/index?SchSNo=101&languageType=EN");
            Screen.Do("tap menuButton");
            // Each English grid is checked after it is expanded: its height request must equal its
            // row definition's height.
            foreach (var i in new[] { 2, 3, 7, 8 })
            {
                Screen.Do("tap LineT" + i);
                Screen.Invoke(() => { });
                Assert.Equal(page.FindByName<RowDefinition>("TGridT_" + i).Height.Value, page.FindByName<HorizontalListView>("renderedViewsT_" + i).HeightRequest);
            }
        }

        [Fact]
        public void Native_menu_roll_call_button_opens_the_students_school()
        {
            portal.Start(() => App.NewWeb = false);
            Portal.Expect("[page] StudentPage", portal.Login("teacher01", "t1234"));
            var from = Screen.Shown.Length;
            Screen.Do("tap QrCodebtton");
            // The scanned card code goes to the roll-call call. The portal answers with that
            // student's name and school, and the page then switches its picker to that school.
            from = Portal.Scan("CARD-S002", from);
            Portal.Expect("[toast] 點名成功林小華", from);
            Assert.Equal("星光國中", Application.Current.MainPage.FindByName<Picker>("schoolddl").SelectedItem);
            Portal.Shows("/TeacherName/index?SchSNo=102");
            // With the web URL unreachable, the same card scan reports failure. The portal never
            // sees this scan, so it adds no roll-call mark for it.
            App.AppWebURL = "http://127.0.0.1:1";
            from = Portal.Scan("CARD-S002", from);
            Portal.Expect("[toast] 點名失敗", from);
        }

        [Fact]
        public void Native_menu_logout_confirmation_ends_the_token()
        {
            portal.Start(() => App.NewWeb = false);
            Portal.Expect("[page] StudentPage", portal.Login("0912345678", "p1234"));
            Screen.Do("tap moreButton");
            Screen.Do("tap logOutButton");
            Screen.Do("tap logOutOK");
            Assert.Equal("", Xamarin.Essentials.Preferences.Get("ISLOGIN", ""));
            Assert.Equal(0, portal.OpenConnections());
            var from = Screen.Shown.Length;
            // The confirmed logout ended the token, so a new web page finds no functions.
            Screen.Invoke(() => Application.Current.MainPage = new StudentPageWeb());
            Portal.Expect("此帳號無任何功能權限", from);
        }

        [Fact]
        public void Labor_flavor_opens_the_labor_menu()
        {
            portal.Start(() => App.IsLabor = true);
            var from = portal.Login("labor01", "l1234");
            Portal.Expect("[page] LaborSPage", from);
            // The labor flavor opens its home page with the session token.
            Portal.Shows("/labor/FrontPage.aspx?AccessToken=" + App.AccessToken);
            var menu = (List<renderedViewsitem>)Application.Current.MainPage.FindByName<HorizontalListView>("renderedViews").ItemsSource;
            Assert.Equal(new[] { "勞工首頁", "公告通知", "薪資查詢" }, menu.Select(i => i.Value));
            Screen.Do("tap menu");
            Portal.Shows("[list renderedViews]");
            Screen.Do("item renderedViews 1");
            Portal.Shows("[web WebViewContent] " + portal.Url + "/LaborNotice/index?AccessToken=" + App.AccessToken);
            Screen.Do("tap menu");
            Portal.Shows("[list renderedViews]");
            Screen.Do("item renderedViews 2");
            // The third menu item has no page yet and only shows a toast.
            Portal.Expect("[toast] 功能開發中，尚無法點選", from);
            // The notice item's unread count is set from the portal's unread table when the labor
            // menu loads.
            Assert.Equal("2", menu[1].UnRead);
            var web = Application.Current.MainPage.FindByName<WebView>("WebViewContent");
            var loads = web.EvaluatedScripts.Count;
            Screen.Invoke(() => Application.Current.MainPage.FindByName<RefreshView>("WebViewRefreshView").Command.Execute(null));
            // A refresh evaluates exactly one more script in the web view.
            Assert.Equal(loads + 1, web.EvaluatedScripts.Count);
            Screen.Do("tap more");
            Screen.Do("tap SetALLRead");
            Screen.Do("tap ALLReadBtn2");
            // This waits at most 50 × 100 ms, 5 s, for mark-all-read to hide the vertical menu.
            for (var i = 0; i < 50 && Application.Current.MainPage.FindByName<View>("VerticalMenu").IsVisible; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Screen.Do("tap menu");
            Portal.Shows("[list renderedViews] 0:勞工首頁  1:公告通知  2:薪資查詢");
            // mark-all-read hid the panel but left showlogout "true": the first tap only resets it
            Screen.Do("tap more");
            Screen.Do("tap more");
            // With the web URL unreachable, marking all read fails and shows the network toast.
            App.AppWebURL = "http://127.0.0.1:1";
            from = Screen.Shown.Length;
            Screen.Do("tap SetALLRead");
            Screen.Do("tap ALLReadBtn2");
            Portal.Expect("[toast] 偵測不到網路,請檢查網路環境", from);
            App.AppWebURL = portal.Url;
            Screen.Do("tap more");
            Screen.Do("tap more");
            Screen.Do("tap logOutButton");
            Screen.Do("tap logOutOK");
            Assert.Equal("", Xamarin.Essentials.Preferences.Get("ISLOGIN", ""));
            Assert.IsType<MainPage>(Application.Current.MainPage);
            Assert.Equal(0, portal.OpenConnections());
        }

        [Fact]
        public void Labor_menu_loads_without_holding_the_screen_and_warns_when_the_portal_fails()
        {
            portal.Start(() => App.IsLabor = true);
            Portal.Expect("[page] LaborSPage", portal.Login("labor01", "l1234"));
            // The listener is never accepted from and never answers, so a request to it hangs
            // until it is stopped. Each 5 s Wait shows that neither the menu tap nor a later
            // screen command is held up by that request.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            App.AppWebURL = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
            var from = Screen.Shown.Length;
            Assert.True(Task.Run(() => Screen.Do("tap menu")).Wait(5000));
            Assert.True(Task.Run(() => Screen.Do("show")).Wait(5000));
            // Stopping the listener ends the hanging request, which must then surface as the
            // network toast.
            silent.Stop();
            Portal.Expect("[toast] 偵測不到網路,請檢查網路環境", from);
        }

        [Fact]
        public void Labor_page_downloads_photos_only_from_the_portal_host()
        {
            portal.Start(() => App.IsLabor = true);
            Portal.Expect("[page] LaborSPage", portal.Login("labor01", "l1234"));
            var refused = Screen.Shown.Length;
            // A download naming another host must be refused. Only the portal-host download below
            // may add an [open] line after this point.
            Screen.Do("js #downOGFILE#@elsewhere.example/photos/class01.jpg");
            var from = Screen.Shown.Length;
            Screen.Do("js #downOGFILE#/photos/class01.jpg");
            // The size is that of the stored photo, and its type is the portal's image/jpeg.
            Portal.Expect("class01.jpg (image/jpeg, 134 bytes)", from);
            Assert.Single(Screen.Shown.Skip(refused), l => l.StartsWith("[open]"));
            // The portal answers a photo it does not have with 404, which shows the open-failure
            // toast.
            Screen.Do("js #downOGFILE#/photos/missing.jpg");
            Portal.Expect("[toast] 開啟失敗", from);
            var page = (LaborSPage)Application.Current.MainPage;
            Screen.Do("nav WebViewContent " + portal.Url + "/Notice/index");
            // Loading a notice page evaluates a script containing target=blank as the last one.
            Assert.Contains("target=blank", page.FindByName<WebView>("WebViewContent").EvaluatedScripts.Last());
        }

        [Fact]
        public void Evaluation_test_page_shows_its_grid_and_answers_a_tap()
        {
            var from = portal.Start(() => App.IsEvaluationTest = true);
            var grid = Application.Current.MainPage.FindByName<HorizontalListView>("renderedViews");
            // The evaluation page builds its grid with 37 item views.
            Assert.Equal(37, grid.ItemViews.Count);
            Assert.Equal(80, grid.HeightRequest);
            Screen.Do("tap #0");
            // Tapping the first view toggles the grid height between 80 and 800.
            Assert.Equal(800, grid.HeightRequest);
            Screen.Do("tap #0");
            Assert.Equal(80, grid.HeightRequest);
            Screen.Do("item renderedViews 0");
            Portal.Expect("[alert] 測試點擊按鈕", from);
            Portal.Shows("[web WebViewContent] https://www.google.com/");
        }
    }
}
