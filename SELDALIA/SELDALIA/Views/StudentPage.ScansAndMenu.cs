/*
 * Drives this part of the student page: function-menu buttons, repeating QR-code scans, background
 * switching, the vertical menu and the home link. Each function handler records its number in
 * App.FUNNOW, leaves one horizontal function row visible, scrolls that row so the pressed button
 * shows, highlights the button's background, resolves a school number from the schoolddl picker
 * through the schools map and loads a page into the web view with ChangeWebViewURL. The picker
 * items and the schools map are edited together, so a name that is in one is in the other. The
 * scan handlers call themselves after each read and stop only on an empty result or an exception.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELDALIA.service;
using System.Threading.Tasks;
using SELDALIA.Infrastructure;
using Plugin.SimpleAudioPlayer;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// Shows function 22 in the third row (FunScroll3/FunContain3), highlights TwentytwoBG and
        /// opens the Pettycash page for the school chosen in the picker. Exceptions from any step
        /// are rethrown to the caller.
        /// </summary>
        private void TwentytwoFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "22";
                // Each pair is set explicitly, so whatever row was open before is hidden and only
                // the third row stays visible.
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = true;
                FunContain3.IsVisible = true;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                // Queued on the main thread, so the scroll uses the X and Width of TwentytwoBG as
                // they are when the block runs. If the button's right edge would fall within 40
                // units of the screen's right edge, the row scrolls just far enough to leave a
                // 40-unit margin. Example: ScreenWidth 400, Width 80, X 350; the limit is 400 - 80
                // - 40 = 280, and 350 > 280, so the offset is 350 - (400 - 80) + 40 = 70. The
                // button then starts at 280 and ends at 360. Otherwise the row scrolls back to 0.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentytwoBG.X > (App.ScreenWidth - TwentytwoBG.Width - 40))
                    {
                        FunScroll3.ScrollToAsync((TwentytwoBG.X - (App.ScreenWidth - TwentytwoBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                // Set after CloseAllFUN has run, so this button is the one highlighted.
                TwentytwoBG.IsVisible = true;
                // The "全選" entry is removed from both the picker and the schools map together.
                // This page then works only with a real school, and the two collections keep
                // matching keys.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // The picker shows school names and schools maps a name to the number sent as
                // SchSNo.
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                // The query string carries the school number, the callback address and the access
                // token.
                ChangeWebViewURL(App.AppWebURL + "/Pettycash/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike its neighbours, this handler does not change which row is visible or scroll
        /// anything. It highlights TwentythirdBG, refreshes the icon count and opens ManQueryLeave
        /// for the selected school.
        /// </summary>
        private void TwentythirdFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "23";
                CloseAllFUN();
                TwentythirdBG.IsVisible = true;
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                // Refreshes the icon count before navigating. The access token is the only input
                // passed.
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + "/ManQueryLeave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Shows function 24 in the seventh row and opens ClassAnalysis. It is the only handler
        /// here that puts the "全選" entry back, so this page can be asked for every school at once.
        /// </summary>
        private void TwentyfourFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "24";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = true;
                FunContain7.IsVisible = true;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                // Uses the same 40-unit margin rule as the other handlers, applied to TwentyfourBG
                // inside FunScroll7.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentyfourBG.X > (App.ScreenWidth - TwentyfourBG.Width - 40))
                    {
                        FunScroll7.ScrollToAsync((TwentyfourBG.X - (App.ScreenWidth - TwentyfourBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll7.ScrollToAsync(0, 0, true);
                    }
                });
                CloseAllFUN();
                TwentyfourBG.IsVisible = true;
                // Removing before inserting leaves at most one "全選" entry in the picker. It also
                // means the schools map does not already hold that key when Add runs.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                // "全選" maps to "0", and that value is sent as SchSNo.
                schools.Add("全選", "0");
                // Selecting index 0 picks the "全選" entry that was just inserted. The lookup below
                // therefore gives "0" whatever school was chosen before.
                schoolddl.SelectedIndex = 0;

                var schSno = schools[schoolddl.SelectedItem.ToString()];
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + "/ClassAnalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Shows function 25 in the third row, highlights TwentyfifthBG and opens SchoolGroup. The
        /// order here differs from handler 22: CloseAllFUN and the highlight come first, and the
        /// row and scroll changes follow.
        /// </summary>
        private void TwentyfifthFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "25";
                CloseAllFUN();
                TwentyfifthBG.IsVisible = true;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                // The same row as function 22, so both buttons sit in FunScroll3.
                FunScroll3.IsVisible = true;
                FunContain3.IsVisible = true;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentyfifthBG.X > (App.ScreenWidth - TwentyfifthBG.Width - 40))
                    {
                        FunScroll3.ScrollToAsync((TwentyfifthBG.X - (App.ScreenWidth - TwentyfifthBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                // As in handler 22, "全選" is dropped so that only a real school number is sent.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                ChangeWebViewURL(App.AppWebURL + "/SchoolGroup/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Shows function 26 in the second row, highlights TwentySexthBG, refreshes the icon count
        /// and opens TeacherACpayment for the selected school.
        /// </summary>
        private void TwentySexthFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "26";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                // Only the second row stays visible.
                FunScroll2.IsVisible = true;
                FunContain2.IsVisible = true;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                // Runs after the rows are set and before the scroll and highlight.
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentySexthBG.X > (App.ScreenWidth - TwentySexthBG.Width - 40))
                    {
                        FunScroll2.ScrollToAsync((TwentySexthBG.X - (App.ScreenWidth - TwentySexthBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                TwentySexthBG.IsVisible = true;
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + "/TeacherACpayment/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Shows function 27 in the second row next to function 26, highlights TwentyseventeenthBG,
        /// refreshes the icon count and opens FastPayment.
        /// </summary>
        private void TwentyseventeenthFUN_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "27";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                // Row 2 is the row that contains this button.
                FunScroll2.IsVisible = true;
                FunContain2.IsVisible = true;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentyseventeenthBG.X > (App.ScreenWidth - TwentyseventeenthBG.Width - 40))
                    {
                        FunScroll2.ScrollToAsync((TwentyseventeenthBG.X - (App.ScreenWidth - TwentyseventeenthBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                TwentyseventeenthBG.IsVisible = true;
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + "/FastPayment/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Scans one code, posts it with request code "11", reports the outcome with a sound and a
        /// toast, then scans again after two seconds. The loop ends when the scanner returns null
        /// or an empty string, or when an exception is caught and shown as a toast.
        /// </summary>
        private async void QrCodebtton_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // The scanner is resolved through DependencyService, so the platform registers the
                // implementation.
                var scanner = DependencyService.Get<IQrCodeScanningService>();
                var result = await scanner.ScanAsync();
                // An empty result ends the chain, because no further call is made.
                if (!string.IsNullOrEmpty(result))
                {
                    // Called without await; the returned model decides between success and
                    // failure.
                    var Model = GetAPIRESULT(App.AppWebURL, "11", App.AccessToken, result);

                    // A non-empty NameStudentMSG counts as success and is appended to the toast. A
                    // null or empty value falls to the failure branch.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        var player = CrossSimpleAudioPlayer.Current;
                        player.Load("success.wav");
                        player.Play();

                        DependencyService.Get<Toast>().Show("點名成功" + Model.NameStudentMSG);

                        // Only the success branch here refreshes the icon count and moves the web
                        // view.
                        GetTReadICONNUM(App.AccessToken);
                        var schSno = "";
                        // The school comes from the server's DefaultSchSNo when one is given.
                        // schoolNames maps that number to a picker name, and schools maps the name
                        // back to the number.
                        if (Model.DefaultSchSNo != null)
                        {
                            // The picker selection follows the scanned student's school, so the
                            // page and the URL agree.
                            schoolddl.SelectedItem = schoolNames[Model.DefaultSchSNo];
                            if (schoolddl.SelectedItem != null)
                            {
                                schSno = schools[schoolddl.SelectedItem.ToString()];
                            }
                        }
                        else
                        {
                            // With no default school, the first picker entry is used. schSno stays
                            // empty if the picker has no selection.
                            schoolddl.SelectedIndex = 0;
                            if (schoolddl.SelectedItem != null)
                            {
                                schSno = schools[schoolddl.SelectedItem.ToString()];
                            }
                        }

                        // Shows the TeacherName page for the chosen school after each successful
                        // scan.
                        ChangeWebViewURL(App.AppWebURL + "/TeacherName/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                    }
                    else
                    {
                        var player = CrossSimpleAudioPlayer.Current;
                        player.Load("failure.mp3");
                        player.Play();
                        DependencyService.Get<Toast>().Show("點名失敗,此條碼學生本日已完成到離班");
                    }
                    // The two-second pause leaves the toast and the sound time to finish before
                    // the scanner opens again.
                    await Task.Delay(2000);
                    // The handler calls itself directly with the same sender and arguments. The
                    // CMouse handlers below do this through BeginInvokeOnMainThread instead.
                    QrCodebtton_Clicked(sender, e);
                }
            }
            catch (Exception exp)
            {
                // The exception message is appended to the failure toast, and the scan loop stops.
                DependencyService.Get<Toast>().Show("點名失敗" + exp.Message);
            }
        }
        /// <summary>
        /// Moves the background to the next picture in a fixed cycle and saves the choice under the
        /// "BGIMAGE" preference. If App.BGIMAGE is not in the current set, nothing changes.
        /// </summary>
        private void ImageButton_Clicked_6(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // App.IsValreVex selects one of two picture sets: 08 to 12, or 01 to 07.
                if (App.IsValreVex)
                {
                    // In this set 08 goes to 09, 09 to 10, 10 to 11, 11 to 12, and 12 back to 08.
                    if (App.BGIMAGE == "backgroundpic08.jpg")
                    {
                        backimage1.Source = "backgroundpic09.jpg";
                        App.BGIMAGE = "backgroundpic09.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic09.jpg")
                    {
                        backimage1.Source = "backgroundpic10.jpg";
                        App.BGIMAGE = "backgroundpic10.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic10.jpg")
                    {
                        backimage1.Source = "backgroundpic11.jpg";
                        App.BGIMAGE = "backgroundpic11.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic11.jpg")
                    {
                        backimage1.Source = "backgroundpic12.jpg";
                        App.BGIMAGE = "backgroundpic12.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic12.jpg")
                    {
                        // The last picture of the set wraps to the first, so pressing five times
                        // returns to the start.
                        backimage1.Source = "backgroundpic08.jpg";
                        App.BGIMAGE = "backgroundpic08.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                }
                else
                {
                    // The other set has seven pictures, 01 to 07, stepped through the same way.
                    if (App.BGIMAGE == "backgroundpic01.jpg")
                    {
                        backimage1.Source = "backgroundpic02.jpg";
                        App.BGIMAGE = "backgroundpic02.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic02.jpg")
                    {
                        backimage1.Source = "backgroundpic03.jpg";
                        App.BGIMAGE = "backgroundpic03.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic03.jpg")
                    {
                        backimage1.Source = "backgroundpic04.jpg";
                        App.BGIMAGE = "backgroundpic04.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic04.jpg")
                    {
                        backimage1.Source = "backgroundpic05.jpg";
                        App.BGIMAGE = "backgroundpic05.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic05.jpg")
                    {
                        backimage1.Source = "backgroundpic06.jpg";
                        App.BGIMAGE = "backgroundpic06.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic06.jpg")
                    {
                        backimage1.Source = "backgroundpic07.jpg";
                        App.BGIMAGE = "backgroundpic07.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                    else if (App.BGIMAGE == "backgroundpic07.jpg")
                    {
                        // 07 wraps back to 01.
                        backimage1.Source = "backgroundpic01.jpg";
                        App.BGIMAGE = "backgroundpic01.jpg";
                        Preferences.Set("BGIMAGE", App.BGIMAGE);
                    }
                }
            });
        }

        private void FAB_Clicked(object sender, EventArgs e)
        {
        }

        private void MenuIcon_Clicked(object sender, System.EventArgs e)
        {
        }
        private void menu_Clicked(object sender, EventArgs e)
        {
            // Each press toggles the vertical menu between shown and hidden.
            if (VerticalMenu.IsVisible == false)
            {
                VerticalMenu.IsVisible = true;
            }
            else
            {
                VerticalMenu.IsVisible = false;
            }

            // A horizontal row with no buttons is hidden and its height set to 0. The spacer above
            // it is also collapsed, so no gap stays in the menu. These checks only hide rows;
            // nothing here shows them again.
            if (FunContain2.Children.Count == 0)
            {
                //如果第二橫向區塊沒有功能可以選擇
                FUNV2.IsVisible = false;
                // The height is set to 0 as well as IsVisible, so the row takes no space.
                FUNV2.HeightRequest = 0;
                Between12FUNV.HeightRequest = 0;
            }
            // The same collapse is applied to rows 3 to 6, each with the spacer that sits before
            // it.
            if (FunContain3.Children.Count == 0)
            {
                FUNV3.IsVisible = false;
                FUNV3.HeightRequest = 0;
                Between23FUNV.HeightRequest = 0;
            }
            if(FunContain4.Children.Count == 0)
            {
                FUNV4.IsVisible = false;
                FUNV4.HeightRequest = 0;
                Between34FUNV.HeightRequest = 0;
            }
            if(FunContain5.Children.Count == 0)
            {
                FUNV5.IsVisible = false;
                FUNV5.HeightRequest = 0;
                Between45FUNV.HeightRequest = 0;
            }
            if (FunContain6.Children.Count == 0)
            {
                FUNV6.IsVisible = false;
                FUNV6.HeightRequest = 0;
                Between56FUNV.HeightRequest = 0;
            }
        }

        
        /// <summary>
        /// Goes back to the home page for the selected school. It also hides the logout control and
        /// closes the vertical menu if it is open.
        /// </summary>
        private void ImageButton_Clicked_7(object sender, EventArgs e)
        {
            // Stays empty when the picker has no selection. The URL then carries an empty SchSNo.
            var schSno = "";
            if (schoolddl.SelectedItem != null)
            {
                schSno = schools[schoolddl.SelectedItem.ToString()];
            }
            // When App.IsValreVex is set, IsValreVex=1 is added as the first query parameter.
            if (App.IsValreVex)
            {
                ChangeWebViewURL(App.AppWebURL + "/Home/index?IsValreVex=1&SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            else
            {
                ChangeWebViewURL(App.AppWebURL + "/Home/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }

            // Hidden on every home navigation, whether or not the menu was open.
            logout.IsVisible = false;
            if (VerticalMenu.IsVisible)
            {
                VerticalMenu.IsVisible = false;
            }
        }
        /// <summary>
        /// A repeating student scan using request code "11". Compared with QrCodebtton_Clicked, it
        /// does not refresh the icon count, change the school or navigate the web view. It only
        /// reports each result with a sound and a toast.
        /// </summary>
        private async void CMouseL02Right_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The two CMouse student handlers differ only in the QrCodeForB value set before
                // scanning: "F" here, "B" in CMouseL03Right_Clicked.
                App.QrCodeForB = "F";
                App.QrCodeTopText = "學生 到離班點名";

                var player = CrossSimpleAudioPlayer.Current;
                var scanner = DependencyService.Get<IQrCodeScanningService>();
                // The player is taken before the scan, and the same instance loads either the
                // success or the failure sound.
                var result = await scanner.ScanAsync();
                if (!string.IsNullOrEmpty(result))
                {
                    // Called without await, as in the other scan handlers.
                    var Model = GetAPIRESULT(App.AppWebURL, "11", App.AccessToken, result);

                    // Success means the response has a non-empty NameStudentMSG. Anything else
                    // plays the failure sound and shows the fixed failure toast.
                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        player.Load("success.wav");
                        player.Play();

                        DependencyService.Get<Toast>().Show("點名成功" + Model.NameStudentMSG);
                    }
                    else
                    {
                        player.Load("failure.mp3");
                        player.Play();
                        DependencyService.Get<Toast>().Show("點名失敗,此條碼學生本日已完成到離班");
                    }
                    // The pause gives the toast and sound time to finish before the next scan
                    // opens.
                    await Task.Delay(2000);
                    // The next scan starts through the main-thread queue and keeps the same sender
                    // and arguments. The loop ends only on an empty scan or a caught exception.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CMouseL02Right_Clicked(sender, e);
                    });
                }
            }
            catch (Exception exp)
            {
                DependencyService.Get<Toast>().Show("點名失敗" + exp.Message);
            }
        }
        /// <summary>
        /// Same scan loop as CMouseL02Right_Clicked, but QrCodeForB is set to "B".
        /// </summary>
        private async void CMouseL03Right_Clicked(object sender, EventArgs e)
        {
          
                try
                {
                    // Both values are written before ScanAsync is called.
                    App.QrCodeForB = "B";
                    App.QrCodeTopText = "學生 到離班點名";

                    var player = CrossSimpleAudioPlayer.Current;
                    var scanner = DependencyService.Get<IQrCodeScanningService>();
                    var result = await scanner.ScanAsync();
                    if (!string.IsNullOrEmpty(result))
                    {
                      
                var Model = GetAPIRESULT(App.AppWebURL, "11", App.AccessToken, result);
                        if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                        {
                            player.Load("success.wav");
                            player.Play();

                            DependencyService.Get<Toast>().Show("點名成功" + Model.NameStudentMSG);
                        }
                        else
                        {
                            player.Load("failure.mp3");
                            player.Play();
                            DependencyService.Get<Toast>().Show("點名失敗,此條碼學生本日已完成到離班");
                        }
                        await Task.Delay(2000);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            CMouseL03Right_Clicked(sender, e);
                        });
                    }
                }
                catch(Exception exp)
                {
                    DependencyService.Get<Toast>().Show("點名失敗"+exp.Message);
                }

            
        }

        /// <summary>
        /// A repeating scan for pick-up notices using request code "13". The server's message is
        /// shown as the toast text.
        /// </summary>
        private async void CMouseL05Right_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Same QrCodeForB value as CMouseL02Right_Clicked, with a different QrCodeTopText.
                App.QrCodeForB = "F";
                App.QrCodeTopText = "接送通知";

                var player = CrossSimpleAudioPlayer.Current;
                var scanner = DependencyService.Get<IQrCodeScanningService>();
                var result = await scanner.ScanAsync();
                if (!string.IsNullOrEmpty(result))
                {
                    // Request code "13" here, against "11" in the student scans.
                    var Model = GetAPIRESULT(App.AppWebURL, "13", App.AccessToken, result);

                    if (Model.NameStudentMSG != null && Model.NameStudentMSG != "")
                    {
                        // A non-empty message can still mean failure. When it equals this exact
                        // text, the failure sound plays, though the message is still shown as is.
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

                        // The toast shows the server message unchanged for both outcomes in this
                        // branch.
                        DependencyService.Get<Toast>().Show(Model.NameStudentMSG);
                    }
                    else
                    {
                        player.Load("failure.mp3");
                        player.Play();
                        // A null or empty message gets a fixed failure toast with no server text.
                        DependencyService.Get<Toast>().Show("接送通知掃瞄失敗");
                    }
                    // Same two-second pause and main-thread re-entry as the other scan loops,
                    // ending on an empty scan or a caught exception.
                    await Task.Delay(2000);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CMouseL05Right_Clicked(sender, e);
                    });
                }
            }
            catch (Exception exp)
            {
                DependencyService.Get<Toast>().Show("接送通知掃瞄失敗" + exp.Message);
            }
        }
    }
}
