/*
 * Code-behind for the student page's vertical menu: each of the five section handlers hides the
 * vertical menu, shows one horizontal strip (a FunScroll/FunContain pair) and hides the other
 * seven, then opens one function in that strip. The first and third handlers first honour a
 * pending function code held in both Preferences and App.PushFun, clearing it after use.
 * Otherwise, and in the other three, the first child in the strip that matches a known function
 * button is opened. Function handlers set App.FUNNOW, highlight their button, scroll it into view
 * and load a web page through ChangeWebViewURL.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        #region 健康宣導\單功能點擊
        /// <summary>
        /// Opens the first strip (FunScroll/FunContain). All visibility changes and the follow-up
        /// function call run inside one main-thread callback, so the function handler sees the
        /// strip already made visible.
        /// </summary>
        public void FUNV1_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                // The scroll is started but not awaited, so the rest of the callback runs while
                // the reset to the left edge animates.
                FunScroll.ScrollToAsync(0, 0, true);
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;

                // A pending code is taken from Preferences or App.PushFun, whichever matches
                // first. Preferences is compared first in each test, so if it says "1" and
                // App.PushFun says "2", code 1 wins. Only codes 1, 2, 44, 3 and 28 are handled
                // here. Any other pending code falls through to the first-child search below and
                // stays stored.
                if (Preferences.Get("PushFun", "") == "1" || App.PushFun == "1")
                {
                    // The handler runs before the pending code is cleared, so it is still set in
                    // both places while that handler executes.
                    FirstFUN_Clicked(sender, e);
                    // Clearing both stores stops the same code from reopening this function the
                    // next time the section is shown.
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "2" || App.PushFun == "2")
                {
                    SecondFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "44" || App.PushFun == "44")
                {
                    SecondFUNS_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "3" || App.PushFun == "3")
                {
                    ThirdFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "28" || App.PushFun == "28")
                {
                    TwentyeighthFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else
                {
                    // With no pending code, the children are walked in layout order. The first
                    // child whose Id equals one of the listed buttons is opened, and the loop
                    // stops there. If no child matches, no function is opened and only the strip
                    // is shown.
                    if (FunContain.Children.Count > 0)
                    {
                        foreach (var item in FunContain.Children)
                        {
                            if (item.Id == FirstFUN.Id)
                            {
                                FirstFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == secondFUN.Id)
                            {
                                SecondFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == secondFUNS.Id)
                            {
                                SecondFUNS_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == thirdFUN.Id)
                            {
                                ThirdFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == fifthFUN.Id)
                            {
                                FifthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == eighthFUN.Id)
                            {
                                EighthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == ninthFUN.Id)
                            {
                                NinthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == tenthFUN.Id)
                            {
                                TenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == eleventhFUN.Id)
                            {
                                EleventhFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == sixteenthFUN.Id)
                            {
                                SixteenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == eighteenthFUN.Id)
                            {
                                EighteenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == nineteenthFUN.Id)
                            {
                                NineteenthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == TwentyeighthFUN.Id)
                            {
                                TwentyeighthFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == ThirtyFUN.Id)
                            {
                                ThirtyFUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == Thirty2FUN.Id)
                            {
                                Thirty2FUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == Thirty4FUN.Id)
                            {
                                Thirty4FUN_Clicked(sender, e);
                                break;
                            }
                            else if (item.Id == Fifty1FUN.Id)
                            {
                                Fifty1FUN_Clicked(sender, e);
                                break;
                            }
                        }
                    }
                }

                // The remaining strips are hidden after the function handler has run, so their
                // final state here does not depend on what that handler set.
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
            });
        }

        /// <summary>
        /// Opens the second strip. Unlike the first and third sections, there is no pending-code
        /// check: it always goes straight to the first matching child.
        /// </summary>
        private void FUNV2_Clicked(object sender, EventArgs e)
        {/// 安全衛生
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                // The reset scroll is started before the strip is made visible, and it is not
                // awaited.
                FunScroll2.ScrollToAsync(0, 0, true);

                FunScroll2.IsVisible = true;
                FunContain2.IsVisible = true;
                
                // This walks the second strip's children in order and opens the first one found
                // among the listed buttons. ThirtyFUN appears here as well as in the first
                // section's list, so the same handler can be reached from either section.
                if (FunContain2.Children.Count > 0)
                {
                    foreach (var item in FunContain2.Children)
                    {
                        if (item.Id == seventeenthFUN.Id)
                        {
                            SeventeenthFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == TwentyFUN.Id)
                        {
                            TwentyFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == TwentyninthFUN.Id)
                        {
                            TwentyninthFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == TwentyseventeenthFUN.Id)
                        {
                            TwentyseventeenthFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == TwentySexthFUN.Id)
                        {
                            TwentySexthFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == ThirtyFUN.Id)
                        {
                            ThirtyFUN_Clicked(sender, e);
                            break;
                        }
                        else if (item.Id == Thirty3FUN.Id)
                        {
                            Thirty3FUN_Clicked(sender, e);
                            break;
                        }
                    }
                }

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
            });
        }
        /// <summary>
        /// Opens the third strip. Unlike the other sections, it resets the scroll position only in
        /// the branch without a pending code.
        /// </summary>
        private void FUNV3_Clicked(object sender, EventArgs e)
        {/// 代理服務
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll3.IsVisible = true;
                FunContain3.IsVisible = true;

                
                // This honours the same pending-code mechanism as the first section, with its own
                // set of codes: 25, 10, 32, 47, 49 and 50. Preferences is again checked before
                // App.PushFun in each test, and both are cleared after the handler returns.
                if (Preferences.Get("PushFun", "") == "25" || App.PushFun == "25")
                {
                    TwentyfifthFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "10" || App.PushFun == "10")
                {
                    TenthFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "32" || App.PushFun == "32")
                {
                    Thirty2FUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "47" || App.PushFun == "47")
                {
                    Fortieth7FUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "49" || App.PushFun == "49")
                {
                    Fortieth9FUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else if (Preferences.Get("PushFun", "") == "50" || App.PushFun == "50")
                {
                    // Code 50 reaches fiftyFUN only through this pending-code branch; the
                    // first-child search below does not list that button.
                    fiftyFUN_Clicked(sender, e);
                    Preferences.Set("PushFun", "");
                    App.PushFun = "";
                }
                else
                {
                    // If no pending code matched, the first listed button found among the children
                    // is opened, in the children's layout order. The trailing number comments
                    // match the codes used in the pending-code branch above.
                    if (FunContain3.Children.Count > 0)
                    {
                        foreach (var item in FunContain3.Children)
                        {
                            // 10
                            if (item.Id == tenthFUN.Id)
                            {
                                TenthFUN_Clicked(sender, e);
                                break;

                            }// 16
                            else if (item.Id == sixteenthFUN.Id)
                            {
                                SixteenthFUN_Clicked(sender, e);
                                break;

                            }// 11
                            else if (item.Id == eleventhFUN.Id)
                            {
                                EleventhFUN_Clicked(sender, e);
                                break;

                            }// 22
                            else if (item.Id == TwentytwoFUN.Id)
                            {
                                TwentytwoFUN_Clicked(sender, e);
                                break;

                            }// 28
                            else if (item.Id == TwentyeighthFUN.Id)
                            {
                                TwentyeighthFUN_Clicked(sender, e);
                                break;

                            }// 25
                            else if (item.Id == TwentyfifthFUN.Id)
                            {
                                TwentyfifthFUN_Clicked(sender, e);
                                break;

                            }// 32
                            else if (item.Id == Thirty2FUN.Id)
                            {
                                Thirty2FUN_Clicked(sender, e);
                                break;

                            }// 37
                            else if (item.Id == Thirty7FUN.Id)
                            {
                                Thirty7FUN_Clicked(sender, e);
                                break;

                            }// 47
                            else if (item.Id == Fortieth7FUN.Id)
                            {
                                Fortieth7FUN_Clicked(sender, e);
                                break;

                            }// 49
                            else if (item.Id == Fortieth9FUN.Id)
                            {
                                Fortieth9FUN_Clicked(sender, e);
                                break;

                            }
                        }
                    }
                    // The reset scroll is started after a function has been chosen. It is not
                    // awaited, so it can overlap any scroll that the chosen handler queues.
                    FunScroll3.ScrollToAsync(0, 0, true);
                }

                // FunScroll and FunContain were already hidden at the top, so only strips 2 and 4
                // to 8 remain to hide here.
                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;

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
            });
        }

        /// <summary>
        /// Opens the fourth strip and opens whichever of its three listed buttons appears first
        /// among the children. There is no pending-code check in this section.
        /// </summary>
        private void FUNV4_Clicked(object sender, EventArgs e)
        {/// 樹人天地
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll4.ScrollToAsync(0, 0, true);
                FunScroll4.IsVisible = true;
                FunContain4.IsVisible = true;
                if (FunContain4.Children.Count > 0)
                {
                    foreach (var item in FunContain4.Children)
                    {
                        if (item.Id == fifteenthFUN.Id)
                        {
                            FifteenthFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == fourthFUN.Id)
                        {
                            FourthFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == Thirty6FUN.Id)
                        {
                            Thirty6FUN_Clicked(sender, e);
                            break;

                        }
                    }
                }

                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;

                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;

                FunScroll5.IsVisible = false;
                FunContain5.IsVisible = false;

                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;

                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;

                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
            });
        }

        /// <summary>
        /// Opens the fifth strip and opens the first child matching one of its eight listed
        /// buttons. If the strip has no children, or none of them match, only the strip is shown.
        /// </summary>
        private void FUNV5_Clicked(object sender, EventArgs e)
        { // 健康促進
            Device.BeginInvokeOnMainThread(() =>
            {
                VerticalMenu.IsVisible = false;
                FunScroll.IsVisible = false;
                FunContain.IsVisible = false;
                FunScroll5.ScrollToAsync(0, 0, true);
                FunScroll5.IsVisible = true;
                FunContain5.IsVisible = true;

                if (FunContain5.Children.Count > 0)
                {
                    foreach (var item in FunContain5.Children)
                    {
                        if (item.Id == TwentyfirstFUN.Id)
                        {
                            TwentyfirstFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == TwentythirdFUN.Id)
                        {
                            TwentythirdFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == twelfthFUN.Id)
                        {
                            TwelfthFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == seventhFUN.Id)
                        {
                            SeventhFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == sixthFUN.Id)
                        {
                            SixthFUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == Fortieth5FUN.Id)
                        {
                            Fortieth5FUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == Fortieth6FUN.Id)
                        {
                            Fortieth6FUN_Clicked(sender, e);
                            break;

                        }
                        else if (item.Id == Fortieth8FUN.Id)
                        {
                            Fortieth8FUN_Clicked(sender, e);
                            break;

                        }
                    }
                }

                FunScroll2.IsVisible = false;
                FunContain2.IsVisible = false;

                FunScroll3.IsVisible = false;
                FunContain3.IsVisible = false;

                FunScroll4.IsVisible = false;
                FunContain4.IsVisible = false;

                FunScroll6.IsVisible = false;
                FunContain6.IsVisible = false;

                FunScroll7.IsVisible = false;
                FunContain7.IsVisible = false;

                FunScroll8.IsVisible = false;
                FunContain8.IsVisible = false;
            });
        }

        #endregion 健康宣導\單功能點擊

        /// <summary>
        /// Opens function 30. It records "30" in App.FUNNOW, highlights ThirtyBG, and then loads
        /// either the staff page or the student page, depending on the stored RoleTypes.
        /// </summary>
        private void ThirtyFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "30";
                CloseAllFUN();
                ThirtyBG.IsVisible = true;
                // This scroll is queued to the main thread, so it is not finished when the handler
                // continues. The staff branch below queues the same scroll a second time.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // If the button's left edge is past ScreenWidth - Width - 40, the strip is
                    // scrolled so the button's right edge sits 40 units from the screen edge.
                    // Example: with ScreenWidth 400, Width 80 and X 350, the threshold is 280. The
                    // scroll goes to 350 - 320 + 40 = 70, which puts the button at 280 to 360 on
                    // screen. Otherwise the strip returns to 0.
                    if (ThirtyBG.X > App.ScreenWidth - ThirtyBG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(ThirtyBG.X - (App.ScreenWidth - ThirtyBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                // RoleTypes is read from Preferences on each call. Any value other than "1" or
                // "2", including an empty string, takes the student branch.
                if (Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2")
                {
                    // 校護、養護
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

                    // This queues the same scroll as above a second time, now after the strip
                    // visibilities have been set in this branch.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (ThirtyBG.X > App.ScreenWidth - ThirtyBG.Width - 40)
                        {
                            FunScroll.ScrollToAsync(ThirtyBG.X - (App.ScreenWidth - ThirtyBG.Width) + 40, 0, true);
                        }
                        else
                        {
                            FunScroll.ScrollToAsync(0, 0, true);
                        }
                    });

                    var schSno = "";
                    // With no picker selection, schSno stays empty and the page is requested with
                    // an empty SchSNo parameter. A selected text that is not a key in schools
                    // makes the dictionary indexer throw KeyNotFoundException.
                    if (schoolddl.SelectedItem != null)
                    {
                        schSno = schools[schoolddl.SelectedItem.ToString()];
                    }
                    // For staff, the icon count is requested with the app-wide App.AccessToken.
                    // The student branch uses the per-student token instead.
                    GetTReadICONNUM(App.AccessToken);

                    // The query values are concatenated as they are, without URL encoding.
                    ChangeWebViewURL(App.AppWebURL + "/Teacherhealth/index?SchSNo=" + schSno
                        + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }
                else
                {
                    // 學生
                    var stuactoken = students[schoolddl.SelectedItem.ToString()];
                    // The token comes from the line above, which looks up students by the picker's
                    // selected text. That lookup has no null check, so it needs a selection whose
                    // text is a key in students; otherwise it throws.
                    GetReadICONNUM(stuactoken);
                    // The chosen student's token is kept in App.OtherstuActoken, and the same
                    // token is passed to the icon count request and to the page URL.
                    App.OtherstuActoken = stuactoken;

                    // The two URLs differ only in the extra IsWoWch=1 parameter. Mobile is read
                    // from Preferences and defaults to an empty string.
                    if (App.IsWoWch)
                    {
                        ChangeWebViewURL(App.AppWebURL + "/Studenthealth/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                    }
                    else
                    {
                        ChangeWebViewURL(App.AppWebURL + "/Studenthealth/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens function 29 in the second strip. It records "29" in App.FUNNOW, highlights
        /// TwentyninthBG, removes the "全選" entry from the school picker and its dictionary, and
        /// then loads the student data page for the selected school.
        /// </summary>
        private void TwentyninthFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "29";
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

                // CloseAllFUN runs after the strip visibilities are set and before TwentyninthBG
                // is shown.
                CloseAllFUN();
                // This uses the same right-edge rule as ThirtyFUN: if X is past ScreenWidth -
                // Width - 40, FunScroll2 is scrolled to X - (ScreenWidth - Width) + 40. Otherwise
                // it returns to 0. The scroll is queued, not awaited.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (TwentyninthBG.X > App.ScreenWidth - TwentyninthBG.Width - 40)
                    {
                        FunScroll2.ScrollToAsync(TwentyninthBG.X - (App.ScreenWidth - TwentyninthBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll2.ScrollToAsync(0, 0, true);
                    }
                });
                TwentyninthBG.IsVisible = true;

                // The "全選" entry is removed from both the picker items and the schools dictionary,
                // so that it cannot be chosen for this page. Both Remove calls return false rather
                // than throw when the entry is already gone, so calling this handler repeatedly is
                // harmless.
                schoolddl.Items.Remove("全選");
                schools.Remove("全選");
                // This lookup needs a selected item whose text is still a key in schools. A null
                // selection throws on ToString, and a missing key throws KeyNotFoundException.
                var schSno = schools[schoolddl.SelectedItem.ToString()];

                // The two URLs differ only in the IsWoWch=1 parameter. Both use the app-wide
                // App.AccessToken rather than a per-student token.
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentData/index?IsWoWch=1&SchSNo=" + schSno
                        + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentData/index?SchSNo=" + schSno
                        + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
