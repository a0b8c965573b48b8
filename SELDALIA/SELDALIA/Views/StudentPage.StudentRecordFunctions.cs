/*
 * Tap handlers for StudentPage's function icons, each switching the page to one web-served
 * feature. Every handler follows the same path: it stores a code string in App.FUNNOW, makes one
 * horizontal icon strip visible, calls CloseAllFUN, scrolls that strip so the tapped icon's
 * background comes into view, shows that background, and then passes a built URL to
 * ChangeWebViewURL. The first five handlers work per student: they look up the text of schoolddl's
 * selected item in the students dictionary to get a token, pass it to GetReadICONNUM and keep it
 * in App.OtherstuActoken. The other handlers look up the same text in the schools dictionary
 * instead and send the shared App.AccessToken.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        // 學習表現 Clicked
        private void Onehundred7FUN_Clicked(object sender, EventArgs e)
        {
            // Opens feature "108" for the student picked in schoolddl. The four handlers below it
            // repeat these steps and differ only in code, background element and web path.
            try
            {
                // App.FUNNOW is set first, so the shared field already names this feature before
                // CloseAllFUN runs and before the web view is pointed at the new URL.
                App.FUNNOW = "108";
                // Only the first strip and its container are switched on here. This per-student
                // group leaves FunScroll2 to FunScroll8 as they were, while the school-scoped
                // handlers further down hide them explicitly.
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;

                //關閉其他的FUN
                CloseAllFUN();



                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Scrolls only when the background's left edge is too far right for the whole
                    // background to fit with a 40-unit right margin. Example: with ScreenWidth
                    // 400, Width 80 and X 350, the threshold is 400 - 80 - 40 = 280. Because 350 >
                    // 280, the strip scrolls to 350 - 320 + 40 = 70, which puts the background at
                    // 280..360 on screen, 40 short of the right edge.
                    if (Onehundred7BG.X > App.ScreenWidth - Onehundred7BG.Width - 40)
                        FunScroll.ScrollToAsync(Onehundred7BG.X - (App.ScreenWidth - Onehundred7BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Onehundred7BG.IsVisible = true;

                // A selection is required. If SelectedItem is null, ToString throws, and a name
                // that is not a key in students throws KeyNotFoundException. Either exception goes
                // to the catch below, and nothing after this line runs.
                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                // The same token goes to GetReadICONNUM and then into App.OtherstuActoken, so both
                // refer to the student chosen at the time of the tap.
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                // When App.IsWoWch is set, the only change to the URL is the extra IsWoWch=1
                // parameter. Path, stored Mobile preference, AppCallURL and token are the same in
                // both branches.
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuHomeWorks/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuHomeWorks/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                // The handler does no recovery of its own. Any failure above, including a failed
                // dictionary lookup, is thrown again to whatever raised the Clicked event.
                throw ex;
            }
            ;
        }
        //校內個管聯絡簿 Clicked
        private void Eighty7FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "108" handler, with code "88", background Eighty7BG and web path
            // StuMContact. The URL carries only the per-student token.
            try
            {
                App.FUNNOW = "88";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;

                //關閉其他的FUN
                CloseAllFUN();



                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The lambda is queued to the main thread, so it reads Eighty7BG's X and Width
                    // when it runs, not when the handler queued it. ScrollToAsync is not awaited,
                    // so the handler goes on to show the background and load the URL while
                    // scrolling.
                    if (Eighty7BG.X > App.ScreenWidth - Eighty7BG.Width - 40)
                        FunScroll.ScrollToAsync(Eighty7BG.X - (App.ScreenWidth - Eighty7BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Eighty7BG.IsVisible = true;

                // The key is the display text of the selected item, so the token depends on that
                // text matching a key in students exactly.
                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    // In this URL IsWoWch=1 comes before AppCallURL rather than after it. The
                    // parameters sent are the same as in the "108" handler.
                    ChangeWebViewURL(App.AppWebURL + "/StuMContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuMContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //校內個管內容檢視 Clicked
        private void Eighty4FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "108" handler, with code "85", background Eighty4BG and web path
            // StuAContact.
            try
            {
                App.FUNNOW = "85";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;

                //關閉其他的FUN
                CloseAllFUN();



                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A background at or left of the threshold resets the strip to offset 0, even
                    // if the user had scrolled it. Example: X 100 with ScreenWidth 400 and Width
                    // 80 is under 280, so the strip returns to its start.
                    if (Eighty4BG.X > App.ScreenWidth - Eighty4BG.Width - 40)
                        FunScroll.ScrollToAsync(Eighty4BG.X - (App.ScreenWidth - Eighty4BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Eighty4BG.IsVisible = true;

                // As in the other per-student handlers, there is no null check before this lookup,
                // unlike the school-scoped handlers below.
                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuAContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuAContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //家長聯絡簿 Clicked
        private void Seventy8FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "108" handler, with code "79", background Seventy8BG and web path
            // StuContact.
            try
            {
                App.FUNNOW = "79";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;

                //關閉其他的FUN
                CloseAllFUN();



                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy8BG.X > App.ScreenWidth - Seventy8BG.Width - 40)
                        FunScroll.ScrollToAsync(Seventy8BG.X - (App.ScreenWidth - Seventy8BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Seventy8BG.IsVisible = true;

                // The token is looked up again on every tap, so changing the schoolddl selection
                // between taps sends a different student's token.
                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //健康評估照片上傳 Clicked
        private void Fifty8FUN_Clicked(object sender, EventArgs e)
        {
            // Last of the per-student handlers: code "59", background Fifty8BG, web path
            // SPhotoUpload, and the same IsWoWch branching as the others.
            try
            {
                App.FUNNOW = "59";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;

                //關閉其他的FUN
                CloseAllFUN();



                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The same 40-unit margin rule applies. If Fifty8BG is wider than ScreenWidth
                    // - 40, the threshold is negative, so any non-negative X takes the scrolling
                    // branch.
                    if (Fifty8BG.X > App.ScreenWidth - Fifty8BG.Width - 40)
                        FunScroll.ScrollToAsync(Fifty8BG.X - (App.ScreenWidth - Fifty8BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Fifty8BG.IsVisible = true;

                string stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/SPhotoUpload/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/SPhotoUpload/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //健康三寶填寫 Clicked
        private void Sixtieth4FUN_Clicked(object sender, EventArgs e)
        {
            // First of the school-scoped handlers, with code "65" and web path DietSleep1. It sets
            // every strip's visibility itself and sends the school number with App.AccessToken. It
            // does not call GetReadICONNUM or touch App.OtherstuActoken, so that field keeps
            // whatever an earlier per-student handler stored.
            try
            {
                App.FUNNOW = "65";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                // Each numbered strip and its container are switched together, so after this block
                // only FunScroll and FunContain are visible among the eight pairs set here.
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth4BG.X > App.ScreenWidth - Sixtieth4BG.Width - 40)
                        FunScroll.ScrollToAsync(Sixtieth4BG.X - (App.ScreenWidth - Sixtieth4BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Sixtieth4BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                // A null selection is allowed here. schSno keeps its initial value and the page is
                // still loaded, whereas the per-student handlers throw in that case.
                if (schoolddl.SelectedItem != null)
                {
                    // A selected name that is not a key in schools still throws
                    // KeyNotFoundException, which the catch passes on.
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }


                // There is no IsWoWch branch here. The URL always has the same form, with the
                // shared App.AccessToken instead of a per-student token.
                ChangeWebViewURL(App.AppWebURL + "/DietSleep1/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //健康三寶檢視 Clicked
        private void Sixtieth5FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "65" handler, with code "66", background Sixtieth5BG and web path
            // Physiological1.
            try
            {
                App.FUNNOW = "66";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Positioning uses FunScroll, the strip this handler made visible, so the
                    // offset applies to the strip on screen.
                    if (Sixtieth5BG.X > App.ScreenWidth - Sixtieth5BG.Width - 40)
                        FunScroll.ScrollToAsync(Sixtieth5BG.X - (App.ScreenWidth - Sixtieth5BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Sixtieth5BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                // School number and shared token are sent together. Changing the schoolddl
                // selection changes only SchSNo, not the token.
                ChangeWebViewURL(App.AppWebURL + "/Physiological1/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //學習適應紀錄 Clicked
        private void Sixtieth6FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "65" handler, with code "67", background Sixtieth6BG and web path
            // LearningAC.
            try
            {
                App.FUNNOW = "67";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();

                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth6BG.X > App.ScreenWidth - Sixtieth6BG.Width - 40)
                        FunScroll.ScrollToAsync(Sixtieth6BG.X - (App.ScreenWidth - Sixtieth6BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Sixtieth6BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                // The selection is read after the strips are switched and CloseAllFUN has run, so
                // a failure here leaves the new strip visible without loading the new page.
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                ChangeWebViewURL(App.AppWebURL + "/LearningAC/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //學生檢視 Clicked
        private void Sixtieth7FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "65" handler, with code "68", background Sixtieth7BG and web path
            // Contact1.
            try
            {
                App.FUNNOW = "68";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();

                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Example of the non-scrolling case: with ScreenWidth 360, Width 60 and X 250,
                    // the threshold is 260, so the strip goes back to 0 and the background stays
                    // fully in view.
                    if (Sixtieth7BG.X > App.ScreenWidth - Sixtieth7BG.Width - 40)
                        FunScroll.ScrollToAsync(Sixtieth7BG.X - (App.ScreenWidth - Sixtieth7BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Sixtieth7BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                // The page is chosen only by path. SchSNo and AccessToken are the same values the
                // other school-scoped handlers send.
                ChangeWebViewURL(App.AppWebURL + "/Contact1/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //預防接種紀錄 Clicked
        private void Seventy2FUN_Clicked(object sender, EventArgs e)
        {
            // Code "73", web path VaccineRecord. This handler differs from the others in this file
            // because it turns FunScroll off and FunScroll2 on.
            try
            {
                App.FUNNOW = "73";
                // Hiding the first strip here means a background shown on it by an earlier tap is
                // no longer on screen, whatever CloseAllFUN does.
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                //Function2
                FunScroll2.IsVisible = true;
                FunContain2.IsVisible = true;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Both scroll calls target FunScroll2, matching the strip made visible above.
                    // Scrolling FunScroll would move a hidden strip.
                    if (Seventy2BG.X > App.ScreenWidth - Seventy2BG.Width - 40)
                        FunScroll2.ScrollToAsync(Seventy2BG.X - (App.ScreenWidth - Seventy2BG.Width) + 40, 0, true);
                    else
                        FunScroll2.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Seventy2BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                ChangeWebViewURL(App.AppWebURL + "/VaccineRecord/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //生活輔導紀錄 Clicked
        private void Seventy3FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "65" handler, with code "74", background Seventy3BG and web path
            // Lifeprofile. The first strip is shown again.
            try
            {
                App.FUNNOW = "74";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Same threshold rule as elsewhere: scroll to X - (ScreenWidth - Width) + 40
                    // when X exceeds ScreenWidth - Width - 40, otherwise to 0.
                    if (Seventy3BG.X > App.ScreenWidth - Seventy3BG.Width - 40)
                        FunScroll.ScrollToAsync(Seventy3BG.X - (App.ScreenWidth - Seventy3BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Seventy3BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                ChangeWebViewURL(App.AppWebURL + "/Lifeprofile/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //老師每日紀錄 Clicked
        private void Seventy6FUN_Clicked(object sender, EventArgs e)
        {
            // Same steps as the "65" handler, with code "77", background Seventy6BG and web path
            // TeacherFdRecord.
            try
            {
                App.FUNNOW = "77";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy6BG.X > App.ScreenWidth - Seventy6BG.Width - 40)
                        FunScroll.ScrollToAsync(Seventy6BG.X - (App.ScreenWidth - Seventy6BG.Width) + 40, 0, true);
                    else
                        FunScroll.ScrollToAsync(0, 0, true);
                });
                //設置BG
                Seventy6BG.IsVisible = true;
                //家長端連結

                string schSno = "";
                // The school lookup repeats in every school-scoped handler, so a change to how
                // schools is keyed must be made in each one.
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                ChangeWebViewURL(App.AppWebURL + "/TeacherFdRecord/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            ;
        }
        //// 扣儲值金 Clicked
        private void EightyFUN_Clicked(object sender, EventArgs e)
        {
            // Code "81", web path ConvStore_Pay. This is the only handler here that shows the
            // fifth strip, FunScroll5, and hides all the others.
            try
            {
                App.FUNNOW = "81";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                //Function2
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                //Function3
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                //Function4
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                //Function5
                FunScroll5.IsVisible = true;
                FunContain5.IsVisible = true;
                //Function6
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                //Function7
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                //Function8
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                //關閉其他的FUN
                CloseAllFUN();


                //設置 FUN widdth
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Scrolling targets FunScroll5, the strip made visible above, so the offset
                    // for EightyBG is applied to the strip on screen.
                    if (EightyBG.X > App.ScreenWidth - EightyBG.Width - 40)
                        FunScroll5.ScrollToAsync(EightyBG.X - (App.ScreenWidth - EightyBG.Width) + 40, 0, true);
                    else
                        FunScroll5.ScrollToAsync(0, 0, true);
                });
                //設置BG
                EightyBG.IsVisible = true;
                //家長端連結
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }

                // Like the other school-scoped handlers, this sends App.AccessToken with the
                // school number and has no IsWoWch variant.
                ChangeWebViewURL(App.AppWebURL + "/ConvStore_Pay/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception ex)
            {
                // As in every handler here, exceptions are passed on to the caller of the Clicked
                // event.
                throw ex;


            }
            ;
        }
    }
}
