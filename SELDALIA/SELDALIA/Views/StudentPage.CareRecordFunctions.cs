/*
 * Handles taps on the page's function buttons. Each handler stores a function code in the shared
 * App.FUNNOW, leaves one of eight scroll and container pairs visible, calls CloseAllFUN, then
 * shows the tapped button's background. It also queues a scroll of the visible pair on the main
 * thread so that background is brought into view near the right edge. Finally it passes
 * ChangeWebViewURL an address built from App.AppWebURL, a per-function path, the selected school's
 * number from schools, App.AppCallURL and App.AccessToken. The handlers differ only in the code,
 * the pair, the background element and the path and query.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// Picks the function with code "87": shows the first pair, scrolls FunScroll to Eighty6BG
        /// and loads the TeacherMContact page for the selected school.
        /// </summary>
        private void Eighty6FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // App.FUNNOW is static, shared app state that each handler here overwrites with
                // its own code, so it holds the code of the last button tapped.
                App.FUNNOW = "87";
                // Only one of the eight scroll and container pairs is left visible. Here it is the
                // first pair, and the scroll step below must target that same FunScroll.
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                // CloseAllFUN runs after the pairs are set and before this button's background is
                // made visible, so the background's visibility is the last thing set.
                CloseAllFUN();
                // The lambda is queued on the main thread and runs after this handler has
                // returned, so it reads Eighty6BG.X and Width at that later time.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Tests whether the background's right edge plus a 40-unit margin would pass
                    // the screen's right edge. With ScreenWidth 400 and Width 80 the limit is 400
                    // - 80 - 40 = 280. X = 350 is past it, so the scroll goes to 350 - (400 - 80)
                    // + 40 = 70. That puts the right edge (350 + 80 = 430) at 430 - 70 = 360 on
                    // screen, 40 units from the edge.
                    if (Eighty6BG.X > App.ScreenWidth - Eighty6BG.Width - 40)
                    {
                        // ScrollToAsync returns a task that is not awaited, so the animated scroll
                        // carries on by itself after the lambda ends.
                        FunScroll.ScrollToAsync((Eighty6BG.X - (App.ScreenWidth - Eighty6BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        // If the background already fits with its margin (for example X = 200 in
                        // the case above), the pair is scrolled back to its start instead of
                        // staying at an earlier offset.
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Eighty6BG.IsVisible = true;

                // SchSNo stays empty when the picker has no selection, so the page is still
                // requested, with an empty SchSNo value.
                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    // The selected item is turned into text and used as the key into schools, so
                    // the keys must match the text the picker items give.
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // The address is joined by plain concatenation: base URL, the function's path,
                // then SchSNo, AppCallURL and AccessToken as query values in that order.
                ChangeWebViewURL("" + App.AppWebURL + "/TeacherMContact/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                // Any exception from the steps above is thrown again to the caller, so no failure
                // is hidden here. Visibility changes made before the failure stay in place.
                throw t;
            }
        }

        /// <summary>
        /// Same steps as above, but with code "86": it shows the third pair, scrolls FunScroll3 to
        /// Eighty5BG and loads the Audit page.
        /// </summary>
        private void Eighty5FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "86";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                // The third pair is the visible one here, so the queued scroll below targets
                // FunScroll3 rather than FunScroll, which this handler hides.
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Same margin test with this button's sizes. With ScreenWidth 360 and Width
                    // 100 the limit is 220, so X = 250 scrolls to 250 - 260 + 40 = 30, and X = 150
                    // scrolls to 0.
                    if (Eighty5BG.X > App.ScreenWidth - Eighty5BG.Width - 40)
                    {
                        FunScroll3.ScrollToAsync((Eighty5BG.X - (App.ScreenWidth - Eighty5BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                Eighty5BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // Audit is the only path in this file paired with the third scroll and container
                // pair.
                ChangeWebViewURL("" + App.AppWebURL + "/Audit/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                // Passes the failure on to the caller unchanged in type, like every handler in
                // this file.
                throw t;
            }
        }

        /// <summary>
        /// English variant of the handler below. It has the same code "80", first pair, Seventy9BG
        /// background and TeacherContact path, with languageType=EN added to the query.
        /// </summary>
        private void Seventy9ENFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Both this handler and Seventy9FUN_Clicked store "80", so FUNNOW alone does not
                // tell the English and default pages apart.
                App.FUNNOW = "80";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Uses Seventy9BG, the same background as the non-English handler, so both
                    // buttons bring the same element into view.
                    if (Seventy9BG.X > App.ScreenWidth - Seventy9BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync((Seventy9BG.X - (App.ScreenWidth - Seventy9BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Seventy9BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // languageType=EN sits after SchSNo and before AppCallURL. This is the only
                // difference in the address from Seventy9FUN_Clicked.
                ChangeWebViewURL("" + App.AppWebURL + "/TeacherContact/index?SchSNo=" + SchSNo + "&languageType=EN&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken );

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Default-language TeacherContact handler: code "80", first pair, Seventy9BG background,
        /// and no languageType in the query.
        /// </summary>
        private void Seventy9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "80";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy9BG.X > App.ScreenWidth - Seventy9BG.Width - 40)
                    {
                        // With ScreenWidth 400, Width 80 and X 300, the limit is 280 and the
                        // scroll target is 300 - 320 + 40 = 20.
                        FunScroll.ScrollToAsync((Seventy9BG.X - (App.ScreenWidth - Seventy9BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Seventy9BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // Same address as the English variant but without languageType, so the page gets
                // no language value from here.
                ChangeWebViewURL("" + App.AppWebURL + "/TeacherContact/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "70": shows the second pair, scrolls FunScroll2 to Sixtieth9BG and loads the
        /// ToothRecord page.
        /// </summary>
        private void Sixtieth9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "70";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                // The second pair is left visible, so FunScroll2 must be the one scrolled below.
                // Fifty2FUN_Clicked is the only other handler here that uses this pair.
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
                    if (Sixtieth9BG.X > App.ScreenWidth - Sixtieth9BG.Width - 40)
                    {
                        // The offset formula is unchanged. Only the scroll view and the measured
                        // background differ from the first-pair handlers.
                        FunScroll2.ScrollToAsync((Sixtieth9BG.X - (App.ScreenWidth - Sixtieth9BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                Sixtieth9BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // ToothRecord page, with the same three query values in the same order as the
                // other handlers.
                ChangeWebViewURL("" + App.AppWebURL + "/ToothRecord/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "63": first pair, Sixtieth2BG background, Contact page.
        /// </summary>
        private void Sixtieth2FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "63";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth2BG.X > App.ScreenWidth - Sixtieth2BG.Width - 40)
                    {
                        // Scrolls only when Sixtieth2BG's right edge plus 40 units passes the
                        // screen width. Otherwise the branch below resets the pair to offset 0.
                        FunScroll.ScrollToAsync((Sixtieth2BG.X - (App.ScreenWidth - Sixtieth2BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Sixtieth2BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // Contact page for the school chosen in schoolddl, or with an empty SchSNo if none
                // is chosen.
                ChangeWebViewURL("" + App.AppWebURL + "/Contact/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "62": first pair, Sixtieth1BG background, HealthyFood page.
        /// </summary>
        private void Sixtieth1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "62";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth1BG.X > App.ScreenWidth - Sixtieth1BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync((Sixtieth1BG.X - (App.ScreenWidth - Sixtieth1BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                // Made visible after CloseAllFUN, matching the order in every other handler.
                Sixtieth1BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // HealthyFood page, with the query built the same way as in the other handlers.
                ChangeWebViewURL("" + App.AppWebURL + "/HealthyFood/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "61": first pair, SixtiethBG background, Physiological page.
        /// </summary>
        private void SixtiethFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "61";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // With X equal to the limit (ScreenWidth - Width - 40), the strict > test
                    // fails and the pair scrolls to 0. Exactly at the margin, no offset is
                    // applied.
                    if (SixtiethBG.X > App.ScreenWidth - SixtiethBG.Width - 40)
                    {
                        FunScroll.ScrollToAsync((SixtiethBG.X - (App.ScreenWidth - SixtiethBG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                SixtiethBG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // Physiological page for the selected school.
                ChangeWebViewURL("" + App.AppWebURL + "/Physiological/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "60": first pair, Fifty9BG background, DietSleep page.
        /// </summary>
        private void Fifty9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "60";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Fifty9BG.X > App.ScreenWidth - Fifty9BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync((Fifty9BG.X - (App.ScreenWidth - Fifty9BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Fifty9BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // DietSleep page, with the query values in the usual order: SchSNo, AppCallURL,
                // AccessToken.
                ChangeWebViewURL("" + App.AppWebURL + "/DietSleep/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "58": first pair, Fifty7BG background, PhotoUpload page.
        /// </summary>
        private void Fifty7FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "58";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Fifty7BG.X > App.ScreenWidth - Fifty7BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync((Fifty7BG.X - (App.ScreenWidth - Fifty7BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Fifty7BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // PhotoUpload page, loaded through the same ChangeWebViewURL call as the other
                // functions.
                ChangeWebViewURL("" + App.AppWebURL + "/PhotoUpload/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                throw t;
            }
        }

        /// <summary>
        /// Code "53": second pair, FunScroll2 scrolled to Fifty2BG, AppEnabled page.
        /// </summary>
        private void Fifty2FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "53";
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
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Fifty2BG.X > App.ScreenWidth - Fifty2BG.Width - 40)
                    {
                        // Scroll target for FunScroll2. For example, ScreenWidth 400, Width 60 and
                        // X 340 give 340 - 340 + 40 = 40.
                        FunScroll2.ScrollToAsync((Fifty2BG.X - (App.ScreenWidth - Fifty2BG.Width)) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                Fifty2BG.IsVisible = true;

                String SchSNo = "";
                if (schoolddl.SelectedItem != null)
                {
                    SchSNo = schools[schoolddl.SelectedItem.ToString()];
                }
                // AppEnabled page, the second of the two paths in this file tied to the second
                // pair.
                ChangeWebViewURL("" + App.AppWebURL + "/AppEnabled/index?SchSNo=" + SchSNo + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

            }
            catch (Exception t)
            {
                // Rethrows to the caller, so a missing school key or failed call surfaces outside
                // this handler.
                throw t;
            }
        }
    }
}
