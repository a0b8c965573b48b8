/*
 * Handles taps on the student page's icon grids and shortcut buttons. Two QR-scan handlers send
 * the scanned text to the server through GetAPIRESULT and report the reply in a toast. A switch
 * stores the home-page preference, and two handlers load pages into the web view. The
 * ImageButton_Clicked handlers map the tapped icon's file name to the matching feature handler,
 * and three of them then save their grid's current icon order to Preferences. The LineT handlers
 * expand or collapse one four-column icon group by recomputing its height from the item count,
 * using page state such as the school picker, the students and schools dictionaries, and static
 * App settings.
 */
#pragma warning disable 1591
#pragma warning disable 0169
#pragma warning disable 0414
#pragma warning disable 0649

namespace SELDALIA.Views {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class StudentPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Runs a repeating pickup-notice scan. Each round scans one QR code, posts it to the
        /// server with request code "13", plays a sound and shows a toast. It then waits two
        /// seconds and calls itself again on the main thread. The loop ends only when a scan
        /// returns null or empty text, or when an exception reaches the catch block, because
        /// neither path schedules another round.
        /// </summary>
        private async void CMouseL06Right_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Both App values are assigned before ScanAsync is called, so any code reading
                // them while the scanner is open sees this mode's flag and top text.
                App.QrCodeForB = "B";
                App.QrCodeTopText = "接送通知";
                // The shared player is fetched once per round and then loaded with whichever sound
                // the reply selects.
                var player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;

                var scanner = DependencyService.Get<service.IQrCodeScanningService>();
                var result = await scanner.ScanAsync();

                // An empty result is the normal exit from the loop: nothing is sent, no sound
                // plays and no further round is scheduled.
                if (!string.IsNullOrEmpty(result))
                {
                    // GetAPIRESULT is called synchronously with the web URL, request code "13",
                    // the app token and the raw scanned text. A null Model would make the next
                    // line throw, and the catch turns that into a failure toast that also stops
                    // the loop.
                    ViewModels.APIRESULT Model = GetAPIRESULT(App.AppWebURL, "13", App.AccessToken, result);

                    // Any non-empty message counts as a server reply and is shown as-is. Only the
                    // choice of sound depends on what the message says.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        // This is an exact match against the server's already-notified-today
                        // message. That reply still shows its toast, but it plays the failure
                        // sound. Any other wording, even a slight change, falls to the success
                        // sound.
                        if(Model.NameStudentMSG == "該學生本日已傳送過掃瞄接送通知")
                        {
                            player.Load("failure.mp3");
                            player.Play();
                        }
                        else
                        {
                            player.Load("success.wav");
                            player.Play();
                        }
                    
                        DependencyService.Get<Infrastructure.Toast>().Show(Model.NameStudentMSG);
                    }
                    else
                    {
                        // A null or empty message plays the failure sound and shows the fixed
                        // failure text. The loop still continues to the next scan after the delay
                        // below.
                        player.Load("failure.mp3");
                        player.Play();
                        DependencyService.Get<Infrastructure.Toast>().Show("接送通知掃瞄失敗");
                    }
                    // Every non-empty scan, whether or not it succeeded, waits two seconds here,
                    // so the toast and sound come before the scanner reopens.
                    await Task.Delay(TimeSpan.FromMilliseconds(2000));
                    // The next round is posted to the main thread instead of awaited, so this call
                    // returns at once. The new round runs its own scan and its own try/catch with
                    // the same sender and args.
                    Device.BeginInvokeOnMainThread(
                        () => CMouseL06Right_Clicked(sender, e)
                     );
                }
            }
            catch (Exception exp)
            {
                // The exception message is appended directly after the fixed failure text. No new
                // round is posted, so an error ends the repeating scan.
                DependencyService.Get<Infrastructure.Toast>().Show("接送通知掃瞄失敗" + exp.Message);
            }
        }
        
        /// <summary>
        /// Single-shot attendance scan with request code "15". Unlike the pickup handler, it plays
        /// no sound, sends one request per tap and does not rescan afterwards.
        /// </summary>
        private async void CMouseL07Right_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.QrCodeForB = "B";
                App.QrCodeTopText = "老師 到離班考勤";
                var scanner = DependencyService.Get<service.IQrCodeScanningService>();
                var result = await scanner.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    // This call passes six arguments, unlike the four used by the pickup scan: the
                    // scanned text fills both slots after the token, and an empty string fills the
                    // last.
                    ViewModels.APIRESULT Model = GetAPIRESULT(App.AppWebURL, "15", App.AccessToken, result, result, "");

                    // Any non-empty server message is shown unchanged, with no check of its
                    // wording. A null or empty message shows the fixed failure text instead.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        DependencyService.Get<Infrastructure.Toast>().Show(Model.NameStudentMSG);
                    }
                    else
                    {
                        DependencyService.Get<Infrastructure.Toast>().Show("老師 到離班考勤失敗");
                    }
                }
            }
            catch (Exception exp)
            {
                DependencyService.Get<Infrastructure.Toast>().Show("老師 到離班考勤失敗" + exp.Message);
            }
        }
        
        /// <summary>
        /// Stores the switch state under "showHomePage" as the text "true" or "false" rather than a
        /// bool, so readers of that key must use the string overload. The thumb color update is
        /// posted to the main thread: white when on, gray when off.
        /// </summary>
        private void passHPage_Toggled(object sender, ToggledEventArgs e)
        {
            if (passHPage.IsToggled)
            {
                Preferences.Set("showHomePage", "true");
                Device.BeginInvokeOnMainThread(() => passHPage.ThumbColor = Color.White);
            }
            else
            {
                Preferences.Set("showHomePage", "false");
                Device.BeginInvokeOnMainThread(() => passHPage.ThumbColor = Color.Gray);
            }
        }
        
        private void CMouseL00Right_Clicked(object sender, EventArgs e)
        {
            CloseAllFUN();
            // The token stays empty when students has no entries, so the home page is still loaded
            // but with an empty AccessToken value.
            string stuactoken = "";

            if(students.Count() != 0)
            {
                // The picker's selected item text is the key into students. A selected school
                // missing from a non-empty dictionary throws KeyNotFoundException, and a null
                // SelectedItem throws on ToString.
                stuactoken = students[schoolddl.SelectedItem.ToString()];
            }

            // Both URLs carry the stored Mobile value (empty if it was never saved),
            // App.AppCallURL and the student token. They differ only in the leading IsWoWch=1
            // parameter, which is added when App.IsWoWch is set.
            if (App.IsWoWch)
                ChangeWebViewURL(App.AppWebURL + "/HomeNew/index?IsWoWch=1&Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
            else
                ChangeWebViewURL(App.AppWebURL + "/HomeNew/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
            // Hiding logout after navigation matches CMouseL99Right_Clicked, which does the same
            // after changing the web view.
            logout.IsVisible = false;

        }
        
        /// <summary>
        /// Opens the works page for the selected school by mapping the picker text through schools
        /// to a school number. Unlike the home-page handler, it sends the app-wide App.AccessToken
        /// rather than a per-student token. The same key rules as the students lookup apply here.
        /// </summary>
        private void CMouseL99Right_Clicked(object sender, EventArgs e)
        {
            string schSno = schools[schoolddl.SelectedItem.ToString()];
            ChangeWebViewURL(App.AppWebURL + "/MyWorks/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            logout.IsVisible = false;
        }
        
        /// <summary>
        /// Dispatches a tap in the renderedViews icon grid by the icon's file name, then saves that
        /// grid's current item order.
        /// </summary>
        private void ImageButton_Clicked_8(object sender, EventArgs e)
        {
            // For a file image source, ToString() yields "File: " followed by the file name, which
            // is the form every comparison below matches. A source set any other way matches none
            // of them, and only the order is saved.
            string clickedSource = ((ImageButton)sender).Source.ToString();
            // Each test is a separate if rather than an else-if, so all of them are evaluated.
            // Because the names are distinct, at most one handler runs per tap.
            if (clickedSource == "File: P01.png")
            {
                // Handlers are invoked directly with a null sender and null args, so none of them
                // may depend on either parameter.
                SecondFUN_Clicked(null, null);
            }
            // S01 goes to a different handler from P01, while most later P icons share their
            // handler with an S twin.
            if (clickedSource == "File: S01.png")
            {
                SecondFUNS_Clicked(null, null);
            }

            if (clickedSource == "File: P02.png" || clickedSource == "File: S02.png")
            {
                FirstFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P03.png" || clickedSource == "File: S03.png")
            {
                ThirdFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P04.png" || clickedSource == "File: S04.png")
            {
                TenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P05.png" || clickedSource == "File: S05.png")
            {
                EighteenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P06.png" || clickedSource == "File: S06.png")
            {
                NineteenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P07.png" || clickedSource == "File: S07.png")
            {
                NinthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P08.png" || clickedSource == "File: S08.png")
            {
                SixteenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P09.png" || clickedSource == "File: S09.png")
            {
                EleventhFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P10.png" || clickedSource == "File: S10.png")
            {
                Thirty2FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P11.png" || clickedSource == "File: S11.png")
            {
                FifthFUN_Clicked(null, null);
            }
            // P12 and P13 have no S counterpart. From P14 on, the S number trails the P number by
            // two; for example, P15 pairs with S13 and P33 with S31.
            if (clickedSource == "File: P12.png")
            {
                TwentyeighthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P13.png")
            {
                ThirtyFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P15.png" || clickedSource == "File: S13.png")
            {
                Fifty8FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P16.png" || clickedSource == "File: S14.png")
            {
                Sixtieth3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P17.png" || clickedSource == "File: S15.png")
            {
                Sixtieth8FUN_Clicked(null, null);
            }
             if (clickedSource == "File: P18.png" || clickedSource == "File: S16.png")
            {
                SeventyFUN_Clicked(null, null);
            }
            // P14/S12 is tested after P18/S16, but since only one name can match, the order of
            // these checks never changes which handler runs.
            if (clickedSource == "File: P14.png" || clickedSource == "File: S12.png")
            {
                Seventy1FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P19.png" || clickedSource == "File: S17.png")
            {
                Seventy4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P20.png" || clickedSource == "File: S18.png")
            {
                Seventy5FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P21.png" || clickedSource == "File: S19.png")
            {
                Seventy7FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P22.png" || clickedSource == "File: S20.png")
            {
                Seventy8FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P23.png" || clickedSource == "File: S21.png")
            {
                Eighty1FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P24.png" || clickedSource == "File: S22.png")
            {
                Eighty4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P25.png" || clickedSource == "File: S23.png")
            {
                Eighty7FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P26.png" || clickedSource == "File: S24.png")
            {
                Ninetieth4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P27.png" || clickedSource == "File: S25.png")
            {
                Ninetieth5FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P28.png" || clickedSource == "File: S26.png")
            {
                Ninetieth7FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P29.png" || clickedSource == "File: S27.png")
            {
                OnehundredFUN_Clicked(null, null);
            }
            if (clickedSource == "File: P30.png" || clickedSource == "File: S28.png")
            {
                Onehundred1FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P31.png" || clickedSource == "File: S29.png")
            {
                Onehundred2FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P32.png" || clickedSource == "File: S30.png")
            {
                Onehundred4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: P33.png" || clickedSource == "File: S31.png")
            {
                Onehundred7FUN_Clicked(null, null);
            }

            // The order is saved after every tap, even one that matched no icon. ItemsSource must
            // be a List<renderedViewsitem>, or this cast throws.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViews.ItemsSource;
            string SourceItem = "";
            foreach (renderedViewsitem item in items)
            {
                // Each item's Source text is followed by a comma. Two items A and B give "A,B,"
                // with a trailing comma, and an empty list stores an empty string.
                SourceItem = SourceItem + item.Source + ",";
            }
            //记录排序  Preferences為一個儲存
            Preferences.Set("SPSortStr", SourceItem);
        }
        
        /// <summary>
        /// English dispatch for two icons. T01_2 and T01_22, which ImageButton_Clicked_9 sends to
        /// SecondFUN_Clicked and Seventy9FUN_Clicked, go to the EN handlers here. This handler
        /// saves no order to Preferences.
        /// </summary>
        private void ImageButton_Clicked_17(object sender, EventArgs e)
        {
            string clickedSource = ((ImageButton)sender).Source.ToString();
            //English
            if (clickedSource == "File: T01_2.png")
            {
                SecondFUNEN_Clicked(null, null);
            }
            
            if (clickedSource == "File: T01_22.png")
            {
                Seventy9ENFUN_Clicked(null, null);
            }
        }
        
        /// <summary>
        /// Dispatches taps in the renderedViewsT_1 grid by the same "File: " name matching, then
        /// saves that grid's order under "TSortStr1".
        /// </summary>
        private void ImageButton_Clicked_9(object sender, EventArgs e)
        {
            string clickedSource = ((ImageButton)sender).Source.ToString();
            if (clickedSource == "File: T01_1.png")
            {
                FirstFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_2.png")
            {
                SecondFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_3.png")
            {
                ThirdFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_4.png")
            {
                EighthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_5.png")
            {
                Thirty4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_6.png")
            {
                SecondFUNS_Clicked(null, null);
            }
            if (clickedSource == "File: T01_7.png")
            {
                Fifty1FUN_Clicked(null, null);
            }

            if (clickedSource == "File: T01_8.png")
            {
                TwentyeighthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_9.png")
            {
                Fifty7FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_10.png")
            {
                Fifty9FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_11.png")
            {
                SixtiethFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_12.png")
            {
                Sixtieth1FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_13.png")
            {
                Sixtieth2FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_14.png")
            {
                Sixtieth4FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_15.png")
            {
                Sixtieth5FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_16.png")
            {
                Sixtieth6FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_17.png")
            {
                Sixtieth7FUN_Clicked(null, null);
            }
            // T01_18 and T01_19 are not tested here. ImageButton_Clicked_10 dispatches them, so
            // the file prefix does not decide which grid handler serves an icon.
            if (clickedSource == "File: T01_20.png")
            {
                Seventy3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_21.png")
            {
                Seventy6FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_22.png")
            {
                Seventy9FUN_Clicked(null, null);
            }
            // T02_3 is the only T02 icon handled in this grid. The other T02 icons are dispatched
            // by ImageButton_Clicked_10.
            if (clickedSource == "File: T02_3.png")
            {
                ThirtyFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_23.png")
            {
                Eighty3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_24.png")
            {
                Eighty6FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_25.png")
            {
                Eighty8FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_26.png")
            {
                Eighty9FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_27.png")
            {
                NinetiethFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_28.png")
            {
                Ninetieth1FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_29.png")
            {
                Ninetieth2FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_30.png")
            {
                Ninetieth3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_31.png")
            {
                Ninetieth6FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_32.png")
            {
                Ninetieth8FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_33.png")
            {
                Ninetieth9FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_34.png")
            {
                Onehundred5FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_35.png")
            {
                Onehundred6FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_36.png")
            {
                Onehundred8FUN_Clicked(null, null);
            }

            // The format is the same as "SPSortStr": each Source text followed by a comma, in the
            // grid's current list order.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_1.ItemsSource;
            string SourceItem = "";
            foreach (renderedViewsitem item in items)
            {
                SourceItem = SourceItem + item.Source + ",";
            }
            //记录排序  Preferences為一個儲存
            Preferences.Set("TSortStr1", SourceItem);
        }
        
        /// <summary>
        /// Toggles the T_0 group between one row and all of its rows. A row is ScreenWidth * 0.2 +
        /// 35 high, and the expanded height is whole rows of four plus another 35. With ScreenWidth
        /// 400 a row is 115, so 9 items give 3 rows and 3 * 115 + 35 = 380, while 8 items give 2
        /// rows and 265.
        /// </summary>
        private void LineT0_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                // The toggle state is found by exact double equality with the one-row height. Any
                // other height, including one left over after App.ScreenWidth changes, is treated
                // as expanded and collapses on the next tap.
                if (renderedViewsT_0.HeightRequest == (App.ScreenWidth * 0.2) + 35)
                {
                    List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_0.ItemsSource;
                    // Integer division plus one extra row when there is a remainder rounds up to
                    // whole rows. An empty list gives zero rows and a height of only 35.
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_0.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        // The grid row is set to the same value so the space around the list grows
                        // with it.
                        TGridT_0.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_0.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_0.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    // The line image is LineT1_1.png while a group is expanded and LineT1.png
                    // while it is collapsed; every LineT handler uses this pair.
                    LineT0.Source = "LineT1_1.png";
                }
                else
                {
                    // Collapsing ignores the item count and always returns to exactly one row
                    // height, which is the value the next tap compares against.
                    renderedViewsT_0.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_0.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT0.Source = "LineT1.png";
                }
            });
        }
        
        /// <summary>
        /// Same toggle as LineT0_Clicked, applied to renderedViewsT_1, TGridT_1 and LineT1. Here
        /// too, the state check runs inside the main-thread callback.
        /// </summary>
        private void LineT1_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                if (renderedViewsT_1.HeightRequest == (App.ScreenWidth * 0.2) + 35)
                {
                    List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_1.ItemsSource;
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_1.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_1.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_1.HeightRequest = (((items.Count / 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_1.Height = (((items.Count / 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT1.Source = "LineT1_1.png";
                }
                else
                {
                    renderedViewsT_1.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_1.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT1.Source = "LineT1.png";
                }
            });
        }
        
        /// <summary>
        /// Dispatches taps in the T_2 grid: seven T02 icons plus T01_18 and T01_19. It then saves
        /// the grid's order under "TSortStr2".
        /// </summary>
        private void ImageButton_Clicked_10(object sender, EventArgs e)
        {
            string clickedSource = ((ImageButton)sender).Source.ToString();

            if (clickedSource == "File: T02_1.png")
            {
                TwentyninthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_2.png")
            {
                SeventeenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_4.png")
            {
                Thirty3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_5.png")
            {
                TwentyseventeenthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_6.png")
            {
                TwentySexthFUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_7.png")
            {
                Fifty2FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T02_8.png")
            {
                Fifty3FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_18.png")
            {
                Sixtieth9FUN_Clicked(null, null);
            }
            if (clickedSource == "File: T01_19.png")
            {
                Seventy2FUN_Clicked(null, null);
            }

            // The order string is built the same way as in the other grids, with a comma after
            // each Source text.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_2.ItemsSource;
            string SourceItem = "";
            foreach (renderedViewsitem item in items)
            {
                SourceItem = SourceItem + item.Source + ",";
            }
            //记录排序  Preferences為一個儲存
            Preferences.Set("TSortStr2", SourceItem);

        }
        
        /// <summary>
        /// Same height rules as LineT0_Clicked for the T_2 group. Here ItemsSource is read and the
        /// state is tested before posting, and only the height and image updates run on the main
        /// thread.
        /// </summary>
        private void LineT2_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_2.ItemsSource;
            if (renderedViewsT_2.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_2.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_2.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_2.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_2.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT2.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    renderedViewsT_2.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_2.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT2.Source = "LineT1.png";
                });
            }
        }
        
        /// <summary>
        /// Same read-then-post toggle as LineT2_Clicked, applied to renderedViewsT_3, TGridT_3 and
        /// LineT3.
        /// </summary>
        private void LineT3_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_3.ItemsSource;
            if (renderedViewsT_3.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_3.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_3.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_3.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_3.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT3.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    renderedViewsT_3.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_3.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT3.Source = "LineT1.png";
                });
            }
        }
        
        /// <summary>
        /// Same read-then-post toggle as LineT2_Clicked, applied to renderedViewsT_4, TGridT_4 and
        /// LineT4.
        /// </summary>
        private void LineT4_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_4.ItemsSource;
            if (renderedViewsT_4.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_4.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_4.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_4.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_4.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT4.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    renderedViewsT_4.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_4.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT4.Source = "LineT1.png";
                });
            }
        }
        
        /// <summary>
        /// Same read-then-post toggle as LineT2_Clicked, applied to renderedViewsT_5, TGridT_5 and
        /// LineT5.
        /// </summary>
        private void LineT5_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_5.ItemsSource;
            if (renderedViewsT_5.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_5.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_5.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_5.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_5.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT5.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    renderedViewsT_5.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_5.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT5.Source = "LineT1.png";
                });
            }
        }
        /// <summary>
        /// Same read-then-post toggle as LineT2_Clicked, applied to renderedViewsT_6, TGridT_6 and
        /// LineT6.
        /// </summary>
        private void LineT6_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_6.ItemsSource;
            if (renderedViewsT_6.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_6.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_6.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_6.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_6.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                        LineT6.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    renderedViewsT_6.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_6.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT6.Source = "LineT1.png";
                });
            }
        }
        
        /// <summary>
        /// Same read-then-post toggle as LineT2_Clicked, applied to renderedViewsT_7, TGridT_7 and
        /// LineT7. A null ItemsSource throws when the list is read to expand.
        /// </summary>
        private void LineT7_Clicked(object sender, EventArgs e)
        {
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_7.ItemsSource;
            if (renderedViewsT_7.HeightRequest == (App.ScreenWidth * 0.2) + 35)
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (items.Count % 4 == 0)
                    {
                        renderedViewsT_7.HeightRequest = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_7.Height = ((items.Count / 4) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    else
                    {
                        renderedViewsT_7.HeightRequest = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                        TGridT_7.Height = (((items.Count/ 4) + 1) * ((App.ScreenWidth * 0.2) + 35)) + 35;
                    }
                    LineT7.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => {
                    renderedViewsT_7.HeightRequest = (App.ScreenWidth * 0.2) + 35;
                    TGridT_7.Height = (App.ScreenWidth * 0.2) + 35;
                    LineT7.Source = "LineT1.png";
                });
            }
        }
    }
}
