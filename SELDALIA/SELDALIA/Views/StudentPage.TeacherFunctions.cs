/*
 * Partial handlers for StudentPage's teacher-side function buttons and three vertical-menu
 * entries. Each button handler follows the same pattern. It records a function code in App.FUNNOW
 * and shows one FunScroll/FunContain strip while hiding the other seven. It calls CloseAllFUN,
 * shows the button's background highlight, and scrolls the strip so the highlight is in view.
 * Finally it passes a web page URL, built from App.AppWebURL, the selected school and an access
 * token, to ChangeWebViewURL. The FUNV handlers open a strip from the vertical menu and then
 * trigger the first known button found in that strip.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// Opens a questionnaire whose kind depends on the stored "RoleTypes" preference: "1" or
        /// "2" gets the teacher questionnaire on strip 3, and any other value gets the student
        /// questionnaire on strip 1.
        /// </summary>
        private void Thirty2FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other handlers here, CloseAllFUN runs before any strip visibility
                // changes, and only the role-1/2 branch changes strip visibility at all. The other
                // branch leaves whichever strip was already showing.
                App.FUNNOW = "32";
                CloseAllFUN();
                Thirty2BG.IsVisible = true;
                // Preferences.Get returns "" when the key is absent, so a missing role falls into
                // the student branch.
                if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                {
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
                        // Keeps the highlighted button inside the visible width with a 40-unit
                        // right margin. Example: ScreenWidth 400, Width 80, X 350 gives a
                        // threshold of 400-80-40 = 280; 350 > 280, so the scroll goes to
                        // 350-320+40 = 70, putting the button at 280..360 on screen. Otherwise the
                        // strip returns to its start.
                        if (Thirty2BG.X > (App.ScreenWidth - Thirty2BG.Width) - 40)
                        {
                            // ScrollToAsync is not awaited, so the handler carries on while the
                            // scroll animates.
                            FunScroll3.ScrollToAsync((Thirty2BG.X) - (App.ScreenWidth - Thirty2BG.Width) + 40, 0, true);
                        }
                        else
                        {
                            FunScroll3.ScrollToAsync(0, 0, true);
                        }
                    });
                    // Stays empty when no school is picked, so the URL is then sent with an empty
                    // SchSNo value.
                    string schSno = "";
                    if (schoolddl.SelectedItem != null)
                    {
                        // The picker's display text is the key into the schools map, whose value
                        // is the school number sent as SchSNo.
                        schSno = schools[schoolddl.SelectedItem.ToString()];
                    }
                    ChangeWebViewURL(App.AppWebURL + "/TeacherQuestionnaire/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }
                else
                {

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (Thirty2BG.X > (App.ScreenWidth - Thirty2BG.Width) - 40)
                        {
                            FunScroll.ScrollToAsync((Thirty2BG.X) - (App.ScreenWidth - Thirty2BG.Width) + 40, 0, true);
                        }
                        else
                        {
                            FunScroll.ScrollToAsync(0, 0, true);
                        }
                    });
                    // In this branch the picker's selected text is looked up in the students map
                    // instead of schools. The resulting token replaces App.AccessToken in the URL
                    // and is also kept in App.OtherstuActoken for other code to read.
                    string stuactoken = students[schoolddl.SelectedItem.ToString()];
                    App.OtherstuActoken = stuactoken;
                    // The only difference between the two URLs is the extra IsWoWch=1 parameter.
                    // Both send the stored "Mobile" preference, which is "" when unset.
                    if (App.IsWoWch==true)
                    {
                        ChangeWebViewURL(App.AppWebURL + "/StudentQuestionnaire/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                    }
                    else
                    {
                        ChangeWebViewURL(App.AppWebURL + "/StudentQuestionnaire/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                    }
                }
            }
            catch (Exception ex)
            {
              // Any exception from lookups or view updates is rethrown to the caller.
              throw ex;
            }
        }

        /// <summary>
        /// Opens the teacher attendance page on strip 3 with function code "31".
        /// </summary>
        private void Thirty1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "31";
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
                // Here CloseAllFUN is called after the strips are set. The highlight is shown
                // after it, so the highlight stays visible.
                CloseAllFUN();
                // Same scroll rule as the questionnaire handler, measured against this button's
                // highlight on FunScroll3.
                Device.BeginInvokeOnMainThread(() =>
                 {
                     if (Thirty1BG.X > (App.ScreenWidth - Thirty1BG.Width) - 40)
                     {
                         FunScroll3.ScrollToAsync((Thirty1BG.X) - (App.ScreenWidth - Thirty1BG.Width) + 40, 0, true);
                     }
                     else
                     {
                         FunScroll3.ScrollToAsync(0, 0, true);
                     }
                 });
                Thirty1BG.IsVisible = true;
                // An empty school number is sent when the picker has no selection.
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                // The teacher pages here all use the app-wide App.AccessToken rather than a
                // per-student token.
                ChangeWebViewURL(App.AppWebURL + "/TeacherAttendance/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the employee pay slip page on strip 3. The function code stored is "104", which
        /// differs from the number in the handler's name.
        /// </summary>
        private void Onehundred3FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // App.FUNNOW holds the code of the function currently open. The string is only
                // assigned here; its readers are elsewhere in the app.
                App.FUNNOW = "104";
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
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Onehundred3BG.X > (App.ScreenWidth - Onehundred3BG.Width) - 40)
                    {
                        FunScroll3.ScrollToAsync((Onehundred3BG.X) - (App.ScreenWidth - Onehundred3BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll3.ScrollToAsync(0, 0, true);
                    }
                });
                Onehundred3BG.IsVisible = true;
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/EmployeePaySlip/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the TeacherALLFill page on strip 1 (FunScroll) with function code "106".
        /// </summary>
        private void Onehundred5FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "106";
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
                    // Strip 1 is the scroll view adjusted here, because that is the strip this
                    // handler makes visible.
                    if (Onehundred5BG.X > (App.ScreenWidth - Onehundred5BG.Width) - 40)
                    {
                        FunScroll.ScrollToAsync((Onehundred5BG.X) - (App.ScreenWidth - Onehundred5BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Onehundred5BG.IsVisible = true;
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/TeacherALLFill/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the TeacherALLFill2 page on strip 1 with function code "109"; it otherwise mirrors
        /// the handler above.
        /// </summary>
        private void Onehundred8FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "109";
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
                    if (Onehundred8BG.X > (App.ScreenWidth - Onehundred8BG.Width) - 40)
                    {
                        FunScroll.ScrollToAsync((Onehundred8BG.X) - (App.ScreenWidth - Onehundred8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Onehundred8BG.IsVisible = true;
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/TeacherALLFill2/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the Workanalysis page on strip 4 with function code "110". It is the only handler
        /// here that forces an "all schools" choice into the picker.
        /// </summary>
        private void Onehundred9FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "110";
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = true;
                FunContain4.IsVisible = true;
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
                    if (Onehundred9BG.X > (App.ScreenWidth - Onehundred9BG.Width) - 40)
                    {
                        FunScroll4.ScrollToAsync((Onehundred9BG.X) - (App.ScreenWidth - Onehundred9BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll4.ScrollToAsync(0, 0, true);
                    }
                });
                Onehundred9BG.IsVisible = true;
                // Removing the literal entry from both the picker and the map before adding it
                // again keeps repeated clicks from creating a duplicate picker item. The map's Add
                // call is made only after the old key is removed.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // The entry is inserted at index 0 and mapped to "0", so the selection below
                // always resolves to school number "0".
                schoolddl.Items.Insert(0, "全選");
                schools.Add("全選", "0");

                // Selecting index 0 ensures SelectedItem is non-null, which is why this handler
                // skips the null check the others use.
                schoolddl.SelectedIndex = 0;
                string schSno = schools[schoolddl.SelectedItem.ToString()];
                ChangeWebViewURL(App.AppWebURL + "/Workanalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the Homeworks page on strip 1 with function code "107".
        /// </summary>
        private void Onehundred6FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "107";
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
                    // As in the other handlers, if the highlight's X is at or below ScreenWidth -
                    // Width - 40, the strip scrolls back to 0.
                    if (Onehundred6BG.X > (App.ScreenWidth - Onehundred6BG.Width) - 40)
                    {
                        FunScroll.ScrollToAsync((Onehundred6BG.X) - (App.ScreenWidth - Onehundred6BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });
                Onehundred6BG.IsVisible = true;
                string schSno = "";
                if (schoolddl.SelectedItem != null)
                {
                    schSno = schools[schoolddl.SelectedItem.ToString()];
                }
                ChangeWebViewURL(App.AppWebURL + "/Homeworks/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Vertical-menu entry for strip 6. It hides the vertical menu, shows and rewinds strip 6,
        /// then opens one function automatically. All of this runs inside a single main-thread
        /// callback.
        /// </summary>
        private void FUNV6_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                // The strip is scrolled to its start before being made visible, so it opens at the
                // left end.
                FunScroll6.ScrollToAsync(0, 0, true);
                FunScroll6.IsVisible = true;
                FunContain6.IsVisible = true;
                // A pending push for function "48" takes priority over the default choice. The
                // push can be recorded either in the "PushFun" preference or in App.PushFun.
                if (Preferences.Get("PushFun", "") == "48" || App.PushFun == "48")
                {
                    Fortieth8FUN_Clicked(sender, e);
                    // Both stores are cleared after handling, so the push opens its function only
                    // once and later menu clicks fall back to the default.
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else
                {
                    // With no children nothing is opened and only the visibility changes apply.
                    if (FunContain6.Children.Count > 0)
                    {
                        // Children are scanned in layout order, and the first one that matches a
                        // known button wins. Example: if fourteenthFUN sits before thirteenthFUN,
                        // FourteenthFUN_Clicked runs. Children matching none of the four buttons
                        // are skipped.
                        foreach (var item in FunContain6.Children)
                        {
                            // Matching is by the element's Id, so only these exact button
                            // instances count, whatever their position.
                            if (item.Id == this.thirteenthFUN.Id)
                            {
                                ThirteenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == this.fourteenthFUN.Id)
                            {
                                FourteenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == this.Thirty5FUN.Id)
                            {
                                Thirty5FUN_Clicked(sender, e);
                                break;
                            }
                            else if(item.Id == this.Fortieth8FUN.Id)
                            {
                                Fortieth8FUN_Clicked(sender, e);
                                break;
                            }
                        }
                    }
                }
                // These hides run after the chosen handler, so they have the final say on strips
                // 2, 3, 4, 5, 7 and 8. Strip 1 was hidden earlier in this callback.
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;
                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;
                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;
                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;
                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
            });
        }

        /// <summary>
        /// Vertical-menu entry for strip 8. It only knows one button, TwentyFUN, and triggers it if
        /// that button is among the strip's children.
        /// </summary>
        private void FUNV8_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll8.ScrollToAsync(0, 0, true);
                FunScroll8.IsVisible = true;
                FunContain8.IsVisible = true;
                if (FunContain8.Children.Count > 0)
                {
                    foreach (var item in FunContain8.Children)
                    {
                        // If TwentyFUN is not in the strip, the loop ends without opening
                        // anything.
                        if (item.Id == this.TwentyFUN.Id)
                        {
                            TwentyFUN_Clicked(sender, e);
                            break;
                        }
                    }
                }
                // Hides every other strip except 8. These hides run after any handler triggered
                // above.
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
            });
        }

        /// <summary>
        /// Vertical-menu entry for strip 7. It checks for eight known buttons and triggers
        /// whichever one appears first in the strip's child order.
        /// </summary>
        private void FUNV7_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll7.ScrollToAsync(0, 0, true);
                FunScroll7.IsVisible = true;
                FunContain7.IsVisible = true;
                if (FunContain7.Children.Count > 0)
                {
                    foreach (var item in FunContain7.Children)
                    {
                        // The else-if order only matters within a single child. The outer loop
                        // order decides which button wins when several are present.
                        if (item.Id == this.TwentyfourFUN.Id)
                        {
                            TwentyfourFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Thirty8FUN.Id)
                        {
                            Thirty8FUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Thirty9FUN.Id)
                        {
                            Thirty9FUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.FortiethFUN.Id)
                        {
                            FortiethFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Fortieth1FUN.Id)
                        {
                            Fortieth1FUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Fortieth2FUN.Id)
                        {
                            Fortieth2FUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Fortieth3FUN.Id)
                        {
                            Fortieth3FUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == this.Fortieth4FUN.Id)
                        {
                            Fortieth4FUN_Clicked(sender, e);
                            break;
                        }
                    }
                }
                // The trailing hides cover all strips except 7. Strip 1 was already hidden at the
                // top, so strip 7 ends up as the only one made visible.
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
                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
            });
        }
    }
}
