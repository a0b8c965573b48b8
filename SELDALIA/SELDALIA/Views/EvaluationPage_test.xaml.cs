using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.IO;
using System.Reflection;

namespace SELDALIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EvaluationPage_test : ContentPage
    {
        static public double ExpandedHeight;
        public EvaluationPage_test()
        {
            InitializeComponent();

            

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    break;
                case Device.Android:
                    if (App.AndroidToken == "" && Preferences.Get("AndroidToken","") != "")
                    {
                        App.AndroidToken = Preferences.Get("AndroidToken","");
                    }
                    break;
                case Device.UWP:
                    break;
            }
            List<renderedViewsitem> data = new List<renderedViewsitem> { };
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "學生點名", Clicked= "ImageButton_Clicked" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "親師聯絡" });
            data.Add(new renderedViewsitem { Source = "Icon.png", Value = "接送通知" });
            renderedViews.ItemsSource = data;
            renderedViews.HeightRequest = 80;
            ExpandedHeight = 800;
            ChangeWebViewURL("https://www.google.com/");
        }
        private void ChangeWebViewURL(String URL) {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    var assembly = typeof(LoadResourceText).GetTypeInfo().Assembly;
                    Stream stream = assembly.GetManifestResourceStream("SELDALIA.LoadingBefore.html");
                    string text = "";
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }
                    WebViewContent.Source = new HtmlWebViewSource()
                    {
                        Html = text
                    };
                    WebViewContent.Source = URL;
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await DisplayAlert("測試點擊按鈕","點到學生點名", "確定");
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            if (renderedViews.HeightRequest == ExpandedHeight)
            {
                renderedViews.HeightRequest = 80;
            }
            else {
                renderedViews.HeightRequest = ExpandedHeight;
            }
        }
    }
}
