/*
 * Handles taps on the page's function buttons. Each handler stores its function number in
 * App.FUNNOW, shows one strip of buttons, calls CloseAllFUN to hide the highlight backgrounds and
 * then shows its own, and scrolls the strip so the tapped entry is on screen. It then points the
 * web view, through ChangeWebViewURL, at a server page built from App.AppWebURL. School-wide pages
 * take a school number from the schools map by the dropdown's selected text and send
 * App.AccessToken; student pages take a per-student token from the students map and send that
 * instead. Two further buttons open App.HomeURL outside the app and load the change-password page.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Plugin.SimpleAudioPlayer;
using SELDALIA.Controls;
using Xamarin.Forms.Internals;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage

    {
        /// <summary>
        /// Function 17. Shows the second strip (FunScroll2/FunContain2), highlights seventeenthBG
        /// and loads the Mealdetails page for the school picked in schoolddl.
        /// </summary>
        void SeventeenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // App.FUNNOW holds the current function number as a string, so other code can tell
                // which panel is open.
                App.FUNNOW = "17";
                // Exactly one FunScroll/FunContain pair is left visible. Here it is pair 2, and
                // the other seven pairs are hidden.
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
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
                // This must come before seventeenthBG is made visible below. CloseAllFUN hides
                // every background, including this one.
                CloseAllFUN();
                // The scroll is queued on the main thread rather than run inline. By the time it
                // runs, the visibility changes above have been applied. ScrollToAsync is not
                // awaited, so the handler goes on without waiting for the animation.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The test checks whether the highlight's left edge lies past the last
                    // position that still leaves a 40-unit margin on the right. For example, with
                    // ScreenWidth 400, Width 80 and X 500, the limit is 280, so the strip must
                    // scroll.
                    if (seventeenthBG.X > App.ScreenWidth - seventeenthBG.Width - 40)
                    {
                        // This scrolls so the item's right edge ends 40 units short of the screen
                        // edge. With ScreenWidth 400, Width 80 and X 500, the offset is 500 - 320
                        // + 40 = 220. The item then spans 280 to 360 on screen.
                        FunScroll2.ScrollToAsync(seventeenthBG.X - (App.ScreenWidth - seventeenthBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        // The item already fits within the margin, so the strip returns to its
                        // start.
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                // The highlight is shown only after CloseAllFUN has hidden all of them.
                seventeenthBG.IsVisible = true;
                // The entry is removed from both the dropdown items and the schools map before the
                // lookup, so the map and the list stay in step.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // The dropdown's selected text is the key into schools, so every dropdown item
                // must have a matching key. A null SelectedItem fails here and lands in the catch.
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                // Called with the app-wide token, not a per-student token, because this page is
                // school-wide.
                GetTReadICONNUM(App.AccessToken);
                // The school number, callback URL and token are appended as query parameters
                // exactly as they stand.
                ChangeWebViewURL(App.AppWebURL + "/Mealdetails/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                // Any failure above, such as a missing dropdown selection or key, is passed on to
                // the caller rather than handled here.
                throw ex;
            }
        }
        /// <summary>
        /// Resets the selection state: it closes the vertical menu and hides every function
        /// highlight background. Callers then make their own background visible. It also strips the
        /// "全選" entry from the dropdown and the schools map, so every handler that calls it loses
        /// that entry.
        /// </summary>
        void CloseAllFUN()
        {
            // Closing the vertical menu here means choosing any function also dismisses the menu.
            VerticalMenu.IsVisible = false;
            // Both branches hide FirstBG, so the result does not depend on RoleTypes.
            if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
            {
                FirstBG.IsVisible = false;
            }
            else
            {
                FirstBG.IsVisible = false;
            }
            // Both secondBGS and secondBG are hidden, so neither variant of the second highlight
            // survives a reset.
            secondBGS.IsVisible = false;
            secondBG.IsVisible = false;
            thirdBG.IsVisible = false;
            fourthBG.IsVisible = false;
            fifthBG.IsVisible = false;
            sixthBG.IsVisible = false;
            seventhBG.IsVisible = false;
            eighthBG.IsVisible = false;
            ninthBG.IsVisible = false;
            tenthBG.IsVisible = false;
            eleventhBG.IsVisible = false;
            twelfthBG.IsVisible = false;
            thirteenthBG.IsVisible = false;
            fourteenthBG.IsVisible = false;
            fifteenthBG.IsVisible = false;
            sixteenthBG.IsVisible = false;
            seventeenthBG.IsVisible = false;
            eighteenthBG.IsVisible = false;
            nineteenthBG.IsVisible = false;
            TwentyBG.IsVisible = false;
            TwentyfirstBG.IsVisible = false;
            TwentytwoBG.IsVisible = false;
            TwentythirdBG.IsVisible = false;
            TwentyfourBG.IsVisible = false;
            TwentyfifthBG.IsVisible = false;
            TwentySexthBG.IsVisible = false;
            TwentyseventeenthBG.IsVisible = false;
            TwentyeighthBG.IsVisible = false;
            TwentyninthBG.IsVisible = false;
            ThirtyBG.IsVisible = false;
            Thirty1BG.IsVisible = false;
            Thirty2BG.IsVisible = false;
            Thirty3BG.IsVisible = false;
            Thirty4BG.IsVisible = false;
            Thirty5BG.IsVisible = false;
            Thirty6BG.IsVisible = false;
            Thirty7BG.IsVisible = false;
            Thirty8BG.IsVisible = false;
            Thirty9BG.IsVisible = false;
            FortiethBG.IsVisible = false;
            Fortieth1BG.IsVisible = false;
            Fortieth2BG.IsVisible = false;
            Fortieth3BG.IsVisible = false;
            Fortieth4BG.IsVisible = false;
            Fortieth5BG.IsVisible = false;
            Fortieth6BG.IsVisible = false;
            Fortieth7BG.IsVisible = false;
            Fortieth8BG.IsVisible = false;
            Fortieth9BG.IsVisible = false;
            FiftyBG.IsVisible = false;
            Fifty1BG.IsVisible = false;
            Fifty2BG.IsVisible = false;
            Fifty3BG.IsVisible = false;
            Fifty4BG.IsVisible = false;
            Fifty5BG.IsVisible = false;
            Fifty6BG.IsVisible = false;
            Fifty7BG.IsVisible = false;
            Fifty8BG.IsVisible = false;
            Fifty9BG.IsVisible = false;
            SixtiethBG.IsVisible = false;
            Sixtieth1BG.IsVisible = false;
            Sixtieth2BG.IsVisible = false;
            Sixtieth3BG.IsVisible = false;
            Sixtieth4BG.IsVisible = false;
            Sixtieth5BG.IsVisible = false;
            Sixtieth6BG.IsVisible = false;
            Sixtieth7BG.IsVisible = false;
            Sixtieth8BG.IsVisible = false;
            Sixtieth9BG.IsVisible = false;
            SeventyBG.IsVisible = false;
            Seventy1BG.IsVisible = false;
            Seventy2BG.IsVisible = false;
            Seventy3BG.IsVisible = false;
            Seventy4BG.IsVisible = false;
            Seventy5BG.IsVisible = false;
            Seventy6BG.IsVisible = false;
            Seventy7BG.IsVisible = false;
            Seventy8BG.IsVisible = false;
            Seventy9BG.IsVisible = false;
            EightyBG.IsVisible = false;
            Eighty1BG.IsVisible = false;
            Eighty2BG.IsVisible = false;
            Eighty3BG.IsVisible = false;
            Eighty4BG.IsVisible = false;
            Eighty5BG.IsVisible = false;
            Eighty6BG.IsVisible = false;
            Eighty7BG.IsVisible = false;
            Eighty8BG.IsVisible = false;
            Eighty9BG.IsVisible = false;
            NinetiethBG.IsVisible = false;
            Ninetieth1BG.IsVisible = false;
            Ninetieth2BG.IsVisible = false;
            Ninetieth3BG.IsVisible = false;
            Ninetieth4BG.IsVisible = false;
            Ninetieth5BG.IsVisible = false;
            Ninetieth6BG.IsVisible = false;
            Ninetieth7BG.IsVisible = false;
            Ninetieth8BG.IsVisible = false;
            Ninetieth9BG.IsVisible = false;
            OnehundredBG.IsVisible = false;
            Onehundred1BG.IsVisible = false;
            Onehundred2BG.IsVisible = false;
            Onehundred3BG.IsVisible = false;
            Onehundred4BG.IsVisible = false;
            Onehundred5BG.IsVisible = false;
            Onehundred6BG.IsVisible = false;
            Onehundred7BG.IsVisible = false;
            Onehundred8BG.IsVisible = false;
            Onehundred9BG.IsVisible = false;




            //移除select all
            schoolddl.Items.Remove("全選");
            // The removal is repeated in the map so that lookups by dropdown text cannot resolve
            // the removed entry.
            schools.Remove("全選");

        }
        /// <summary>
        /// Opens App.HomeURL in the system's default handler, outside the app. The returned task is
        /// not awaited.
        /// </summary>
        void ImageButton_Clicked_4(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri(App.HomeURL));
        }
        /// <summary>
        /// Loads the change-password page. There are six URL variants: Type=Employee for RoleTypes
        /// "1" or "2", otherwise Type=Student. Mobile is added only for students with a stored
        /// non-empty Mobile preference, and IsWoWch=1 is added when App.IsWoWch is set. All
        /// variants send App.AccessToken.
        /// </summary>
        void ImageButton_Clicked_5(System.Object sender, System.EventArgs e)
        {
            // RoleTypes "1" or "2" choose the Employee form. Any other value, including a missing
            // one (read as ""), is treated as a student.
            if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
            {

                // When App.IsWoWch is set, the IsWoWch=1 flag is placed ahead of the other
                // parameters.
                if (App.IsWoWch == true)
                {

                    ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?IsWoWch=1&Type=Employee&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

                }
                else
                {

                    ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?Type=Employee&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }


            }
            else
            {
                //是否為啟用Mobile
                if (Preferences.Get("Mobile", "") != null && Preferences.Get("Mobile", "") != "")
                {
                    // This path sends the stored Mobile value along with Type=Student.
                    if (App.IsWoWch == true)
                    {

                        ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?IsWoWch=1&Type=Student&Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

                    }
                    else
                    {
                        ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?Type=Student&Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                    }
                }
                else
                {
                    // No stored Mobile value, so the student URL omits the Mobile parameter
                    // entirely.
                    if (App.IsWoWch == true)
                    {

                        ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?IsWoWch=1&Type=Student&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

                    }
                    else
                    {

                        ChangeWebViewURL(App.AppWebURL + "/ChangePwd/index?Type=Student&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                    }

                }
            }
            // After the page loads, both the logout control and the vertical menu are hidden,
            // whichever URL was chosen.
            logout.IsVisible = false;
            VerticalMenu.IsVisible = false;
        }
        /// <summary>
        /// Function 18. Highlights eighteenthBG on the first strip and loads the leave page.
        /// RoleTypes "1" or "2" get the school-wide TeacherLeave page; everyone else gets
        /// StudentLeave for the student picked in schoolddl. Unlike functions 17, 20 and 21, it
        /// does not change which strip is visible.
        /// </summary>
        void EighteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                App.FUNNOW = "18";
                // The reset runs first so that only eighteenthBG ends up shown.
                CloseAllFUN();
                eighteenthBG.IsVisible = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // menuCount counts how many of the listed buttons sit in FunContain before
                    // nineteenthFUN. It decides whether the first strip needs scrolling.
                    int menuCount = 0;
                    // Views are matched by their element Id, so each check is an identity test
                    // against one named button. Children not listed are skipped.
                    foreach (var view in FunContain.Children)
                    {
                        if (view.Id == FirstFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == secondFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == thirdFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == fifthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eighthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == ninthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == tenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eleventhFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == sixteenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eighteenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        // The loop stops at nineteenthFUN, so listed buttons after it are not
                        // counted. If nineteenthFUN is not among the children, the whole list is
                        // counted.
                        if (view.Id == nineteenthFUN.Id)
                        {
                            break;
                        }
                        // These four buttons add to the count only if they appear before
                        // nineteenthFUN in FunContain.
                        if (view.Id == TwentyeighthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == ThirtyFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == Thirty2FUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == Thirty4FUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }

                    }
                    // With three or more counted buttons ahead, the target is assumed to lie off
                    // screen. For example, FirstFUN, secondFUN and thirdFUN before nineteenthFUN
                    // give 3, so the strip scrolls; with only two it snaps back to the start.
                    if (menuCount >= 3)
                    {
                        if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                        {
                            // This uses the eighteenthFUN button's own position and width, with
                            // the same 40-unit right margin as the other handlers. Both role
                            // branches compute the same offset.
                            FunScroll.ScrollToAsync(eighteenthFUN.X - (App.ScreenWidth - eighteenthFUN.Width) + 40, 0, true);
                        }
                        else
                        {
                            FunScroll.ScrollToAsync(eighteenthFUN.X - (App.ScreenWidth - eighteenthFUN.Width) + 40, 0, true);
                        }
                    }
                    else
                    {
                        // Fewer than three counted buttons ahead, so the strip returns to its
                        // start.
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
               
                // RoleTypes "1" or "2" take the school-wide path, keyed by school number and
                // sending App.AccessToken.
                if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                {
                    schoolddl.Items.Remove("全選");
                    schools.Remove("全選");
                    // The selected dropdown text must exist as a key in schools, or the lookup
                    // fails into the catch.
                    string schSno = schools[schoolddl.SelectedItem.ToString()];
                    ChangeWebViewURL(App.AppWebURL + "/TeacherLeave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }
                else
                {
                    // On the student path the dropdown text is a key into students. That map
                    // yields a token that replaces App.AccessToken in the URL.
                    string stuactoken = students[schoolddl.SelectedItem.ToString()];
                    // This is called with the selected student's token rather than the app-wide
                    // one.
                    GetReadICONNUM(stuactoken);
                    // The token is kept in App.OtherstuActoken so that code outside this handler
                    // can reuse the student now in view.
                    App.OtherstuActoken = stuactoken;
                    // Both variants send the stored Mobile preference; only the IsWoWch=1 flag
                    // differs.
                    if (App.IsWoWch == true)
                    {

                        ChangeWebViewURL(App.AppWebURL + "/StudentLeave/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                    }
                    else
                    {

                        ChangeWebViewURL(App.AppWebURL + "/StudentLeave/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //第19個家長觀察成績
        void NineteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Function 19 runs only the student path: there is no RoleTypes branch for the
                // lookup. It always reads a token from students using the dropdown's selected
                // text.
                App.FUNNOW = "19";
                // As in function 18, only the highlight is reset and the visible strip is left
                // unchanged.
                CloseAllFUN();
                nineteenthBG.IsVisible = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    int menuCount = 0;
                    // This is the same counting rule as in function 18. The loop stops at
                    // nineteenthFUN, so here it counts the listed buttons ahead of the tapped one.
                    foreach (var view in FunContain.Children)
                    {
                        if (view.Id == FirstFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == secondFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == thirdFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == fifthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eighthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == ninthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == tenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eleventhFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == sixteenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == eighteenthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == nineteenthFUN.Id)
                        {
                            break;
                        }
                        if (view.Id == TwentyeighthFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == ThirtyFUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == Thirty2FUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }
                        if (view.Id == Thirty4FUN.Id)
                        {
                            menuCount = menuCount + 1;
                        }

                    }
                    // The threshold of three counted buttons decides between scrolling to the item
                    // and returning to the start.
                    if (menuCount >= 3)
                    {
                        if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                        {
                            // Unlike function 18, the offset is taken from the nineteenthBG
                            // highlight's position and width, not the button's.
                            FunScroll.ScrollToAsync(nineteenthBG.X - (App.ScreenWidth - nineteenthBG.Width) + 40, 0, true);
                        }
                        else
                        {
                            FunScroll.ScrollToAsync(nineteenthBG.X - (App.ScreenWidth - nineteenthBG.Width) + 40, 0, true);
                        }
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                // The selected student's token drives the badge refresh, App.OtherstuActoken and
                // the AccessToken parameter, in that order.
                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                // The two URLs differ only by the IsWoWch=1 flag. Both carry the stored Mobile
                // value.
                if (App.IsWoWch == true)
                {

                    ChangeWebViewURL(App.AppWebURL + "/StudentScore/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentScore/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //第20個AskClass
        void TwentyFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Function 20 uses the eighth strip. It loads the AskClass_track_new page for the
                // selected school.
                App.FUNNOW = "20";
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
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                // Pair 8 is the only strip left visible; the seven others are hidden above.
                FunScroll8.IsVisible = true;
                FunContain8.IsVisible = true;
                // CloseAllFUN runs before the scroll is queued and before TwentyBG is shown, so
                // the new highlight is not hidden again.
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // This uses the same 40-unit right-margin test as function 17, applied to
                    // TwentyBG in FunScroll8.
                    if (TwentyBG.X > App.ScreenWidth - TwentyBG.Width - 40)
                    {
                        FunScroll8.ScrollToAsync(TwentyBG.X - (App.ScreenWidth - TwentyBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll8.ScrollToAsync(0, 0, true);
                    }
                });
                // The highlight is made visible after the reset, so it is the only background
                // showing.
                TwentyBG.IsVisible = true;
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // The school number comes from the dropdown's selected text, as in function 17.
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                // The refresh uses the app-wide token because this page is keyed by school, not
                // student.
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + "/AskClass_track_new/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //第21個
        void TwentyfirstFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Function 21 uses the fifth strip. It loads the ManPettycash page for the
                // selected school.
                App.FUNNOW = "21";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                // Pair 5 is left visible and all other FunScroll/FunContain pairs are hidden.
                FunScroll5.IsVisible = true;
                FunContain5.IsVisible = true;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                // The scroll is queued before CloseAllFUN runs, but it reads TwentyfirstBG's
                // position only when it executes later on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentyfirstBG.X > App.ScreenWidth - TwentyfirstBG.Width - 40)
                    {
                        FunScroll5.ScrollToAsync(TwentyfirstBG.X - (App.ScreenWidth - TwentyfirstBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll5.ScrollToAsync(0, 0, true);
                    }
                });
                // The reset must come before the next line; otherwise TwentyfirstBG would be
                // hidden again.
                CloseAllFUN();
                TwentyfirstBG.IsVisible = true;
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // Both the dropdown and the schools map have lost the "全選" entry by now, both here
                // and inside CloseAllFUN.
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                GetTReadICONNUM(App.AccessToken);
                // Like the other school-wide pages, this sends the school number with
                // App.AccessToken.
                ChangeWebViewURL(App.AppWebURL + "/ManPettycash/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
