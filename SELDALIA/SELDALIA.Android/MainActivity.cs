using System;
using System.Threading;
using Android.App;
using Android.OS;
using ConsoleScreen;

namespace SELDALIA.Droid
{
    [Activity(Label = "SELDALIA", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /* 推播的 token，有的話放進 App.AndroidToken */
        public static string PushToken = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            var metrics = Resources.DisplayMetrics;
            App.ScreenWidth = metrics.WidthPixels / metrics.Density;
            App.ScreenHeight = metrics.HeightPixels / metrics.Density;
            if (PushToken != "")
            {
                App.AndroidToken = PushToken;
            }

            LoadApplication(new App());
        }

        /* 這次執行的設定：portal=網址 NewWeb=true|false IsWoWch= Isobreren= IsValreVex= IsForEn= IsLabor= IsEvaluationTest= PushFun=功能編號 PushToken= */
        public static void Main(string[] args)
        {
            foreach (var arg in args)
            {
                var pair = arg.Split(new[] { '=' }, 2);
                var value = pair.Length > 1 ? pair[1] : "true";
                switch (pair[0])
                {
                    case "portal":
                        App.AppWebURL = value.TrimEnd('/');
                        App.AppCallURL = App.AppWebURL + "/AppCall";
                        break;
                    case "PushFun":
                        /* 點選推播通知時帶入的功能編號 */
                        Xamarin.Essentials.Preferences.Set("PushFun", value);
                        break;
                    case "PushToken":
                        PushToken = value;
                        break;
                    default:
                        var flag = typeof(App).GetField(pair[0]);
                        if (flag == null || flag.FieldType != typeof(bool))
                        {
                            Console.Error.WriteLine("unknown setting: " + arg);
                            return;
                        }
                        flag.SetValue(null, bool.Parse(value));
                        break;
                }
            }

            var activity = new MainActivity();
            Screen.Post(activity.Start);
            new Thread(() => Screen.ReadCommands(Console.In)) { IsBackground = true }.Start();
            Screen.RunLoop();
        }
    }
}
