using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace SELDALIA
{
    public partial class App : Application
    {
        public static string APPLoginTitle = "SELDALIA";
        public static double ScreenWidth;
        public static double ScreenHeight;

        /* 各版本開關 */
        public static bool NewWeb = true;
        public static bool IsWoWch = false;
        public static bool Isobreren = false;
        public static bool IsValreVex = false;
        public static bool IsForEn = false;
        public static bool IsLabor = false;
        public static bool IsEvaluationTest = false;

        public static string AppWebURL = "https://portal.example:2183/jretcx/app";
        public static string AppCallURL = AppWebURL + "/AppCall";
        public static string PCODE1 = "SELDALIA-PCODE1";

        public static List<object> DataItems = new List<object>();
        public static int schoolddl = 0;
        public static string iosToken = "";
        public static string AndroidToken = "";
        public static string AccessToken = "";
        public static string BGIMAGE = "";
        public static string HomeURL = "";
        public static string PushFun = "";
        public static string NowURL = "";
        public static string QrCodeForB = "";
        public static string QrCodeTopText = "";
        public static string Unum = "";
        public static string FUNNOW = "";
        public static string OtherstuActoken = "";

        public App()
        {
            InitializeComponent();

            if (IsEvaluationTest == true)
            {
                MainPage = new Views.EvaluationPage_test();
            }
            else if (Preferences.Get("ISLOGIN", "") == "true")
            {
                AccessToken = Preferences.Get("AccessToken", "");
                MainPage = HomePage();
            }
            else
            {
                MainPage = new MainPage();
            }
        }

        /* 登入後的首頁 */
        public static Page HomePage()
        {
            if (IsLabor == true)
            {
                return new Views.LaborSPage();
            }
            if (NewWeb == true)
            {
                return new Views.StudentPageWeb();
            }
            return new Views.StudentPage();
        }

        /* 清除登入時儲存的資料 */
        public static void clearPF()
        {
            Current.Properties.Remove("ISLOGIN");
            foreach (var key in new[] { "ISLOGIN", "Mobile", "RoleTypes", "AccessToken", "Relatives", "showHomePage" })
            {
                Preferences.Remove(key);
            }
        }
    }
}
