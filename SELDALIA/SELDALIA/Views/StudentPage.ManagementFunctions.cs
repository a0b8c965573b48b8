/*
 * Click handlers for one group of function buttons on the student page, and every handler runs the
 * same sequence. A handler stores its function code in App.FUNNOW, makes exactly one of the eight
 * FunScroll/FunContain row pairs visible, calls CloseAllFUN and shows its own BG image. It then
 * posts a horizontal scroll of that row to the main thread so the image comes into view. Next it
 * looks up a school serial from schoolddl through the schools map and passes ChangeWebViewURL a
 * URL built from App.AppWebURL, a route, that serial, App.AppCallURL and App.AccessToken. Five
 * handlers first move the "全選" entry to the top of schoolddl with serial "0" and select it, while
 * the other five use the current selection, or an empty serial when nothing is selected.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELDALIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// Maps each schoolddl entry's text to the serial sent as SchSNo. Handlers read it with the
        /// indexer, so a selected entry that has no key throws KeyNotFoundException. Five handlers
        /// remove the "全選" key and add it again with value "0".
        /// </summary>
        Dictionary<string, string> schools;
        /// <summary>
        /// thirteenthFUN, fourteenthFUN and Thirty5FUN are used only in Fortieth8FUN_Clicked, where
        /// they are compared by Id to count how many of them are inside FunContain6. If any of them
        /// is null when that check runs, reading its Id throws.
        /// </summary>
        Button thirteenthFUN;
        Button fourteenthFUN;
        Button Thirty5FUN;
        /// <summary>
        /// Each BG image is shown by its own handler after CloseAllFUN runs. Its X and Width decide
        /// how far the row that holds it is scrolled.
        /// </summary>
        Image Thirty9BG;
        Image Fortieth3BG;
        Image Fortieth4BG;
        Image Fortieth5BG;
        Image Fortieth6BG;
        Image Fortieth7BG;
        Image Fortieth8BG;
        Image Fortieth9BG;
        Image FiftyBG;
        Image Fifty1BG;
        /// <summary>
        /// Shows the first row, FunScroll/FunContain, which no other handler here does, and opens
        /// the CollectPoints page for the school currently selected.
        /// </summary>
        void Fifty1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Writes this button's code into the shared App.FUNNOW, and each handler here
                // writes a different literal.
                App.FUNNOW = "52";
                // One scroll/container pair stays visible and the other seven are hidden, so only
                // this button's row is on screen.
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
                // CloseAllFUN runs before the image is shown, so the IsVisible = true on the next
                // line sets this image's final state, whatever CloseAllFUN does.
                CloseAllFUN();
                Fifty1BG.IsVisible = true;
                // The scroll is posted to the main thread and ScrollToAsync is not awaited, so the
                // handler carries on and loads the page while the row animates.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The row scrolls only when the image's right edge plus a 40-unit margin would
                    // pass the screen edge. Example: ScreenWidth 400, Width 80, X 350 gives a
                    // threshold of 400 - 80 - 40 = 280. Because 350 > 280, the row scrolls to 350
                    // - 320 + 40 = 70, which puts the image's right edge at 430 - 70 = 360, 40
                    // short of the edge.
                    if (Fifty1BG.X > App.ScreenWidth - Fifty1BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Fifty1BG.X - (App.ScreenWidth - Fifty1BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        // Otherwise the row goes back to its start, so a scroll left from an
                        // earlier button does not stay.
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                // The serial stays empty when schoolddl has no selection, and the URL then carries
                // SchSNo= with no value.
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    // The displayed text of the selected entry is the dictionary key, and an entry
                    // missing from schools throws KeyNotFoundException here.
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // Builds the CollectPoints URL. Every handler here appends the same three query
                // parameters, SchSNo, AppCallURL and AccessToken, in this order.
                ChangeWebViewURL(App.AppWebURL + "/CollectPoints/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                // Any exception from the steps above goes on to the caller and is not handled
                // here.
                throw e1;
            }
        }
        /// <summary>
        /// Same steps as Fifty1FUN_Clicked but on the third row, FunScroll3, with the Dailyleave
        /// route. This handler calls CloseAllFUN and shows the image before it sets the row
        /// visibility.
        /// </summary>
        void fiftyFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "51";
                CloseAllFUN();
                FiftyBG.IsVisible = true;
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The same 40-unit margin test, applied to FunScroll3, the row just made
                    // visible.
                    if (FiftyBG.X > App.ScreenWidth - FiftyBG.Width - 40)
                    {
                        FunScroll3.ScrollToAsync(FiftyBG.X - (App.ScreenWidth - FiftyBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                // The school is taken from the current selection, with an empty serial when none
                // is selected.
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/Dailyleave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Third-row handler for the Agencywork route. Its steps match fiftyFUN_Clicked apart from
        /// its code, image and route.
        /// </summary>
        void Fortieth9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "50";
                CloseAllFUN();
                Fortieth9BG.IsVisible = true;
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Fortieth9BG sits in FunScroll3, so that row is scrolled and not the first
                    // one.
                    if (Fortieth9BG.X > App.ScreenWidth - Fortieth9BG.Width - 40)
                    {
                        FunScroll3.ScrollToAsync(Fortieth9BG.X - (App.ScreenWidth - Fortieth9BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/Agencywork/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Shows the sixth row and opens LeaveReview for the selected school. It posts two scrolls
        /// of FunScroll6 to the main thread. The first uses the margin test. The second is queued
        /// after it, decides by counting three buttons in FunContain6, and so issues the later
        /// ScrollToAsync call.
        /// </summary>
        void Fortieth8FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "49";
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
                FunScroll6.IsVisible = true;
                FunContain6.IsVisible = true;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Same margin test as the other handlers, measured against FunScroll6.
                    if (Fortieth8BG.X > App.ScreenWidth - Fortieth8BG.Width - 40)
                    {
                        FunScroll6.ScrollToAsync(Fortieth8BG.X - (App.ScreenWidth - Fortieth8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll6.ScrollToAsync(0, 0, true);
                    }
                });
                // Unlike the third-row handlers, CloseAllFUN is called only after the first scroll
                // is queued, and the image is shown straight after it.
                CloseAllFUN();
                Fortieth8BG.IsVisible = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // x counts the children of FunContain6 whose Id equals that of thirteenthFUN,
                    // fourteenthFUN or Thirty5FUN. The count runs when the posted action executes,
                    // against the children at that moment.
                    int x = 0;
                    foreach (View v in FunContain6.Children)
                    {
                        if (v.Id == thirteenthFUN.Id)
                        {
                            x++;
                        }
                        if (v.Id == fourteenthFUN.Id)
                        {
                            x++;
                        }
                        if (v.Id == Thirty5FUN.Id)
                        {
                            x++;
                        }
                    }
                    // When x reaches 3, the row scrolls to the image offset without the margin
                    // test. For example X 350, Width 80 and ScreenWidth 400 give 350 - 320 + 40 =
                    // 70. When x is below 3, the row goes back to 0.
                    if (x >= 3)
                    {
                        FunScroll6.ScrollToAsync(Fortieth8BG.X - (App.ScreenWidth - Fortieth8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll6.ScrollToAsync(0, 0, true);
                    }
                });
                // Unlike the handlers below, this one keeps the user's current school and does not
                // force "全選".
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // LeaveReview route, with the same query parameters as every other handler.
                ChangeWebViewURL(App.AppWebURL + "/LeaveReview/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Third-row handler for the Timetableleave route, with the same steps as fiftyFUN_Clicked.
        /// </summary>
        void Fortieth7FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "48";
                CloseAllFUN();
                Fortieth7BG.IsVisible = true;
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Fortieth7BG sits in FunScroll3, which was made visible just above.
                    if (Fortieth7BG.X > App.ScreenWidth - Fortieth7BG.Width - 40)
                    {
                        FunScroll3.ScrollToAsync(Fortieth7BG.X - (App.ScreenWidth - Fortieth7BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/Timetableleave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Shows the fifth row, resets the school selection to "全選" and opens Baddebtlist with that
        /// entry's serial "0".
        /// </summary>
        void Fortieth6FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "47";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = true;
                FunContain5.IsVisible = true;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Margin test against FunScroll5, the row that holds Fortieth6BG.
                    if (Fortieth6BG.X > App.ScreenWidth - Fortieth6BG.Width - 40)
                    {
                        FunScroll5.ScrollToAsync(Fortieth6BG.X - (App.ScreenWidth - Fortieth6BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll5.ScrollToAsync(0, 0, true);
                    }
                });
                // CloseAllFUN runs after the scroll is queued, and the image is shown after
                // CloseAllFUN.
                CloseAllFUN();
                Fortieth6BG.IsVisible = true;
                // Removing and then inserting at 0 keeps "全選" as the first item whether or not it
                // was there before. Removing the dictionary key first lets Add succeed on every
                // click instead of throwing ArgumentException on a duplicate key.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");
                // Selecting index 0 picks "全選", so SelectedItem is not null and the lookup below
                // always returns "0".
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                // Baddebtlist therefore always loads with SchSNo=0, whatever school was selected
                // before the click.
                ChangeWebViewURL(App.AppWebURL + "/Baddebtlist/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Fifth-row handler with the same steps and "全選" reset as Fortieth6FUN_Clicked, but for
        /// the DueDateInquiry route.
        /// </summary>
        void Fortieth5FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "46";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = true;
                FunContain5.IsVisible = true;
                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Fortieth5BG.X > App.ScreenWidth - Fortieth5BG.Width - 40)
                    {
                        FunScroll5.ScrollToAsync(Fortieth5BG.X - (App.ScreenWidth - Fortieth5BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll5.ScrollToAsync(0, 0, true);
                    }
                });
                CloseAllFUN();
                Fortieth5BG.IsVisible = true;
                // Same reset of the "全選" entry and its "0" serial as in Fortieth6FUN_Clicked.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                // DueDateInquiry also loads with SchSNo=0.
                ChangeWebViewURL(App.AppWebURL + "/DueDateInquiry/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Seventh-row handler that resets the selection to "全選" and opens Incomestatement.
        /// </summary>
        void Fortieth4FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "45";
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Margin test against FunScroll7, the row shared by this handler,
                    // Fortieth3FUN_Clicked and Thirty9FUN_Clicked.
                    if (Fortieth4BG.X > App.ScreenWidth - Fortieth4BG.Width - 40)
                    {
                        FunScroll7.ScrollToAsync(Fortieth4BG.X - (App.ScreenWidth - Fortieth4BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll7.ScrollToAsync(0, 0, true);
                    }
                });
                CloseAllFUN();
                Fortieth4BG.IsVisible = true;
                // Same reset of "全選"; it is moved to index 0 and mapped to "0" before it is
                // selected.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                // Incomestatement loads with SchSNo=0.
                ChangeWebViewURL(App.AppWebURL + "/Incomestatement/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Seventh-row handler for CeoDailyanalysis, with the same reset and steps as
        /// Fortieth4FUN_Clicked and its own FUNNOW code.
        /// </summary>
        void Fortieth3FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "43";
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Fortieth3BG sits in FunScroll7, so that row is scrolled.
                    if (Fortieth3BG.X > App.ScreenWidth - Fortieth3BG.Width - 40)
                    {
                        FunScroll7.ScrollToAsync(Fortieth3BG.X - (App.ScreenWidth - Fortieth3BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll7.ScrollToAsync(0, 0, true);
                    }
                });
                CloseAllFUN();
                Fortieth3BG.IsVisible = true;
                // Same reset of "全選", which leaves the entry and its "0" serial in place on every
                // click.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                ChangeWebViewURL(App.AppWebURL + "/CeoDailyanalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        /// <summary>
        /// Seventh-row handler for GoldmedalTeacher, with the same reset and steps as
        /// Fortieth4FUN_Clicked.
        /// </summary>
        void Thirty9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "39";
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Thirty9BG's position in FunScroll7 decides the scroll offset, using the same
                    // 40-unit margin.
                    if (Thirty9BG.X > App.ScreenWidth - Thirty9BG.Width - 40)
                    {
                        FunScroll7.ScrollToAsync(Thirty9BG.X - (App.ScreenWidth - Thirty9BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll7.ScrollToAsync(0, 0, true);
                    }
                });
                CloseAllFUN();
                Thirty9BG.IsVisible = true;
                // Same reset as in Fortieth6FUN_Clicked, so GoldmedalTeacher always loads with
                // SchSNo=0.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                ChangeWebViewURL(App.AppWebURL + "/GoldmedalTeacher/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception e1)
            {
                // Errors go on to the caller unchanged in type, as in every handler here.
                throw e1;
            }
        }
    }
}
