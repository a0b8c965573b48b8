/*
 * Click handlers for a row of function buttons on the student page. Each one stores a distinct
 * code in the shared App.FUNNOW string, shows exactly one of the eight FunScroll/FunContain strip
 * pairs and hides the other seven, then calls CloseAllFUN before making its own background element
 * visible. It also queues a scroll on the UI thread so that background element lies within the
 * screen width of its strip. Finally it builds a server URL from App.AppWebURL, a page path, the
 * selected school's number, App.AppCallURL and App.AccessToken, and hands it to ChangeWebViewURL.
 * The handlers differ only in the FUNNOW code, the strip pair they show, the background element
 * they use and the page path; the strip controls, schoolddl and schools are page state shared with
 * the rest of the partial StudentPage class.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;

namespace SELDALIA.Views
{
	public partial class StudentPage : ContentPage
	{

		/// <summary>
		/// The only handler in this file that shows the fourth strip pair and scrolls FunScroll4;
		/// every other handler here shows and scrolls FunScroll, so Eighty2BG's position is
		/// measured against FunScroll4's content.
		/// </summary>
		private void Eighty2FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                // FUNNOW is written before any UI change, so it already holds this handler's code
                // even if a later step throws. The codes in this file are 83, 84, 89, 90, 91, 92,
                // 93, 94, 97, 99 and 100, one per handler with no repeats.
                App.FUNNOW = "83";
                // All sixteen flags are set explicitly rather than only hiding the previously
                // shown pair, so the result is the same whichever strip was visible before the
                // click. A new strip pair has to be added to this block in every handler, or it
                // stays visible alongside the chosen one.
                this.FunScroll.IsVisible = false;
                this.FunContain.IsVisible = false;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = true;
                this.FunContain4.IsVisible = true;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                // Runs after the strip switch and before Eighty2BG is shown, so the visibility set
                // on the next background line is the last one written to that element by this
                // handler.
                CloseAllFUN();
                // Click handlers run on the UI thread, so this action is queued and runs after the
                // rest of the handler, including the URL change. Its exceptions therefore never
                // reach the surrounding try/catch.
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Eighty2BG.X > (App.ScreenWidth - this.Eighty2BG.Width - 40))
                    {
                        // Scrolls so the element's right edge ends 40 units short of the screen's
                        // right edge. Example: ScreenWidth 400, Width 80, X 350 passes the 280
                        // threshold; the offset is 350 - 320 + 40 = 70, leaving the element at
                        // 280..360 on screen. The returned Task is not awaited.
                        this.FunScroll4.ScrollToAsync(this.Eighty2BG.X - (App.ScreenWidth - this.Eighty2BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        // When X is at most ScreenWidth - Width - 40 (280 in the example above),
                        // the element with its 40-unit margin already fits at scroll position 0,
                        // so the strip is reset to its start.
                        this.FunScroll4.ScrollToAsync(0, 0, true);
                    }
                });
                // Shows this button's background element; a later handler's call to CloseAllFUN
                // runs before its own background is shown.
                this.Eighty2BG.IsVisible = true;
                // With no school selected, SchSNo stays empty and the URL still gets the parameter
                // name, as "SchSNo=&AppCallURL=...".
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    // The selected item's text is the lookup key into schools, so the displayed
                    // school names and the schools keys have to match exactly.
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // The values are joined into the query string as they stand, with no escaping
                // applied in this method, in the fixed order SchSNo, AppCallURL, AccessToken.
                ChangeWebViewURL(App.AppWebURL + "/EmpAuditAuthority/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                // The exception is passed on unchanged to whoever raised the click, so the try
                // adds no recovery; any step after the failing one in this handler is skipped.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the handler above but on the first strip: it shows FunScroll/FunContain,
        /// scrolls FunScroll around Eighty3BG and loads the TeacherAContact page.
        /// </summary>
        private void Eighty3FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                // Code 84 for this button; any logic elsewhere that branches on FUNNOW sees this
                // value once the handler starts.
                App.FUNNOW = "84";
                // The first strip pair is the one made visible here; pairs two to eight are
                // hidden.
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                // Called once per click after the strip switch and before Eighty3BG is shown, the
                // same order as in every other handler in this file.
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Eighty3BG.X > (App.ScreenWidth - this.Eighty3BG.Width - 40))
                    {
                        // Example on this strip: ScreenWidth 360, Width 100, X 300 exceeds 360 -
                        // 100 - 40 = 220, so the offset is 300 - 260 + 40 = 80 and the element
                        // sits at 220..320 after the scroll.
                        this.FunScroll.ScrollToAsync(this.Eighty3BG.X - (App.ScreenWidth - this.Eighty3BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Eighty3BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // Page path TeacherAContact; the three query parameters are the same as in every
                // handler.
                ChangeWebViewURL(App.AppWebURL + "/TeacherAContact/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the first strip with Eighty8BG and loads the TeacherPoint page; FUNNOW becomes 89.
        /// </summary>
        private void Eighty8FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "89";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                // Must stay before the Eighty8BG visibility line so this button's background is
                // the one left visible.
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Eighty8BG.X > (App.ScreenWidth - this.Eighty8BG.Width - 40))
                    {
                        // Only the horizontal offset changes; the vertical scroll position is
                        // always 0 in these calls.
                        this.FunScroll.ScrollToAsync(this.Eighty8BG.X - (App.ScreenWidth - this.Eighty8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                // Shown synchronously, before the queued scroll runs, so the element may appear
                // briefly before the strip finishes moving.
                this.Eighty8BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // TeacherPoint page; an empty SchSNo is sent when schoolddl has no selection.
                ChangeWebViewURL(App.AppWebURL + "/TeacherPoint/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, NinetiethBG, BabyForParent page, FUNNOW 91.
        /// </summary>
        private void NinetiethFUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "91";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                // Clears the other button states before NinetiethBG is shown below.
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.NinetiethBG.X > (App.ScreenWidth - this.NinetiethBG.Width - 40))
                    {
                        // An element at exactly the threshold X = ScreenWidth - Width - 40 takes
                        // the else branch, because the comparison is strict.
                        this.FunScroll.ScrollToAsync(this.NinetiethBG.X - (App.ScreenWidth - this.NinetiethBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.NinetiethBG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyForParent page with the selected school's number and the app's callback URL
                // and access token.
                ChangeWebViewURL(App.AppWebURL + "/BabyForParent/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth1BG, BabyAction page, FUNNOW 92.
        /// </summary>
        private void Ninetieth1FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "92";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth1BG.X > (App.ScreenWidth - this.Ninetieth1BG.Width - 40))
                    {
                        // The offset grows one for one with X beyond the threshold: moving the
                        // element 10 units further right adds 10 to the scroll offset.
                        this.FunScroll.ScrollToAsync(this.Ninetieth1BG.X - (App.ScreenWidth - this.Ninetieth1BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth1BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyAction page; only the path differs from the neighbouring handlers.
                ChangeWebViewURL(App.AppWebURL + "/BabyAction/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth3BG, BabyTmpAndObserve page, FUNNOW 94.
        /// </summary>
        private void Ninetieth3FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "94";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth3BG.X > (App.ScreenWidth - this.Ninetieth3BG.Width - 40))
                    {
                        // X and Width are read when the queued action runs, not when the button is
                        // clicked, so a layout change in between is taken into account.
                        this.FunScroll.ScrollToAsync(this.Ninetieth3BG.X - (App.ScreenWidth - this.Ninetieth3BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth3BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyTmpAndObserve page, built in the same parameter order as the others.
                ChangeWebViewURL(App.AppWebURL + "/BabyTmpAndObserve/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth6BG, BabyContact page, FUNNOW 97.
        /// </summary>
        private void Ninetieth6FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "97";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth6BG.X > (App.ScreenWidth - this.Ninetieth6BG.Width - 40))
                    {
                        // The scroll is animated (last argument true); the call returns at once
                        // and the animation proceeds on the UI thread.
                        this.FunScroll.ScrollToAsync(this.Ninetieth6BG.X - (App.ScreenWidth - this.Ninetieth6BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth6BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyContact page; AccessToken is appended last in the query string.
                ChangeWebViewURL(App.AppWebURL + "/BabyContact/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth8BG, Babycurve page, FUNNOW 99.
        /// </summary>
        private void Ninetieth8FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "99";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth8BG.X > (App.ScreenWidth - this.Ninetieth8BG.Width - 40))
                    {
                        // Same right-edge rule as the other handlers: the 40-unit margin appears
                        // both in the threshold test and in the offset.
                        this.FunScroll.ScrollToAsync(this.Ninetieth8BG.X - (App.ScreenWidth - this.Ninetieth8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth8BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // Babycurve page, with the lower-case letters kept exactly as written in the path.
                ChangeWebViewURL(App.AppWebURL + "/Babycurve/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth9BG, BabyClean page, FUNNOW 100, the only three-digit code in this
        /// file.
        /// </summary>
        private void Ninetieth9FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "100";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth9BG.X > (App.ScreenWidth - this.Ninetieth9BG.Width - 40))
                    {
                        // If the element is wider than ScreenWidth - 40, the threshold is negative
                        // and any X of 0 or more takes this branch.
                        this.FunScroll.ScrollToAsync(this.Ninetieth9BG.X - (App.ScreenWidth - this.Ninetieth9BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth9BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyClean page; ChangeWebViewURL receives the full URL string.
                ChangeWebViewURL(App.AppWebURL + "/BabyClean/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Ninetieth2BG, BabyForTeacher page, FUNNOW 93.
        /// </summary>
        private void Ninetieth2FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "93";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Ninetieth2BG.X > (App.ScreenWidth - this.Ninetieth2BG.Width - 40))
                    {
                        // Scrolls FunScroll, the strip made visible above, so the scroll applies
                        // to the strip the user is looking at.
                        this.FunScroll.ScrollToAsync(this.Ninetieth2BG.X - (App.ScreenWidth - this.Ninetieth2BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Ninetieth2BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // BabyForTeacher page, with the same SchSNo lookup as the other handlers.
                ChangeWebViewURL(App.AppWebURL + "/BabyForTeacher/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// First strip, Eighty9BG, Babycare page, FUNNOW 90.
        /// </summary>
        private void Eighty9FUN_Clicked(object sender, EventArgs e)
		{
            try
            {
                App.FUNNOW = "90";
                this.FunScroll.IsVisible = true;
                this.FunContain.IsVisible = true;
                this.FunScroll2.IsVisible = false;
                this.FunContain2.IsVisible = false;
                this.FunScroll3.IsVisible = false;
                this.FunContain3.IsVisible = false;
                this.FunScroll4.IsVisible = false;
                this.FunContain4.IsVisible = false;
                this.FunScroll5.IsVisible = false;
                this.FunContain5.IsVisible = false;
                this.FunScroll6.IsVisible = false;
                this.FunContain6.IsVisible = false;
                this.FunScroll7.IsVisible = false;
                this.FunContain7.IsVisible = false;
                this.FunScroll8.IsVisible = false;
                this.FunContain8.IsVisible = false;
                CloseAllFUN();
                Device.BeginInvokeOnMainThread(() =>
                {
                    //主线程上更新UI
                    if (this.Eighty9BG.X > (App.ScreenWidth - this.Eighty9BG.Width - 40))
                    {
                        // A worked case with no scroll: ScreenWidth 400, Width 80, X 250 is below
                        // 280, so the else branch resets the strip to offset 0.
                        this.FunScroll.ScrollToAsync(this.Eighty9BG.X - (App.ScreenWidth - this.Eighty9BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        this.FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                this.Eighty9BG.IsVisible = true;
                var schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // Babycare page; a missing school selection still yields a complete URL with an
                // empty SchSNo.
                ChangeWebViewURL(App.AppWebURL + "/Babycare/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                // Rethrown as in every handler here; the queued scroll action is not covered,
                // because it runs after this try has finished.
                throw ex;
            }
        }

    }
}
