/*
 * Handles taps on a row of function tiles. Each handler stores a code in App.FUNNOW, makes the
 * strip that holds its tile visible, calls CloseAllFUN, queues a scroll that brings the tile into
 * view, makes the tile's BG element visible, and points the shared web view at a server page
 * through ChangeWebViewURL. Every handler except Fifty6FUN_Clicked uses the text of the item
 * selected in schoolddl as a key into students. It passes the token it finds to GetReadICONNUM,
 * stores it in App.OtherstuActoken and, except for the MyQrCode page, adds it to the URL.
 * App.IsWoWch decides whether "&IsWoWch=1" goes into the query string, and any exception is caught
 * and thrown again.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {

        /// <summary>
        /// Opens the Audition page. Unlike the other handlers here, it uses the eighth strip
        /// (FunScroll8/FunContain8), hides strips one to seven itself, and looks up its token in
        /// schools rather than students.
        /// </summary>
        private void Fifty6FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "57";

                // Strips one to seven are hidden explicitly so that strip eight is the only one
                // left visible. The other handlers in this file only make strip one visible and do
                // not touch strips two to eight.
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


                FunScroll8.IsVisible = true;
                FunContain8.IsVisible = true;

                // CloseAllFUN runs after the strip visibility is set and before the tile's BG is
                // made visible; every handler in this file keeps this order.
                CloseAllFUN();

                // The scroll is queued on the main thread, so it runs after this handler returns
                // and reads Fifty6BG.X and Width as they are laid out at that time. If the tile's
                // left edge is past ScreenWidth - Width - 40, the strip scrolls so the tile ends
                // 40 units short of the right edge. With ScreenWidth 400, Width 80 and X 350, the
                // limit is 280 and the offset is 350 - 320 + 40 = 70, which puts the tile at
                // 280..360. Otherwise the strip goes back to its start.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Fifty6BG.X > App.ScreenWidth - Fifty6BG.Width - 40)
                    {
                        // The task from ScrollToAsync is not awaited, and this lambda runs after
                        // the try block has finished, so an error raised here does not reach the
                        // catch below.
                        FunScroll8.ScrollToAsync(Fifty6BG.X - (App.ScreenWidth - Fifty6BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll8.ScrollToAsync(0, 0, true);
                    }
                });

                Fifty6BG.IsVisible = true;


                // stuactoken stays an empty string when nothing is selected in schoolddl, so the
                // URL carries an empty SchSNo value and the handler does not fail.
                var stuactoken = "";
                if (schoolddl.SelectedItem != null)
                {
                    // The selected item's text is the key into schools, and the value found
                    // becomes SchSNo.
                    stuactoken = schools[schoolddl.SelectedItem.ToString()];

                }
                // This page gets the app-wide App.AccessToken, not a per-student token. This
                // handler does not call GetReadICONNUM and does not touch App.OtherstuActoken.
                ChangeWebViewURL(App.AppWebURL + "/Audition/index?SchSNo=" + stuactoken + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            catch (Exception ex)
            {
                // Throws again whatever the steps above raised, for example from the schools
                // lookup.
                throw ex;
            }
        }


        /// <summary>
        /// Opens the ParentContact page for the selected student, with strip one holding the tile.
        /// </summary>
        private void Sixtieth3FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "64";
                // Only strip one is made visible here; strips two to eight keep whatever
                // visibility they already had.
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued right-edge rule as Fifty6FUN_Clicked, applied to
                // Sixtieth3BG inside FunScroll. With X 100, Width 80 and ScreenWidth 400, the
                // limit is 280; 100 is not past it, so the strip scrolls back to 0.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth3BG.X > App.ScreenWidth - Sixtieth3BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Sixtieth3BG.X - (App.ScreenWidth - Sixtieth3BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Sixtieth3BG.IsVisible = true;


                // There is no null check on schoolddl.SelectedItem here. With nothing selected,
                // the ToString call throws and the catch throws it again. The selected text must
                // also be a key in students.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                // GetReadICONNUM receives the token before the token is stored in
                // App.OtherstuActoken; every handler that uses students keeps this order.
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                // When App.IsWoWch is true, the only change to the URL is the added IsWoWch=1
                // parameter. Mobile comes from Preferences and is an empty string if no value was
                // saved.
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/ParentContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/ParentContact/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                // The queued scroll is outside this try, because it runs only after the handler
                // has returned.
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same flow as Sixtieth3FUN_Clicked, but the web view goes to ParentContact1
        /// instead of ParentContact.
        /// </summary>
        private void Sixtieth8FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "69";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Queues the scroll for Sixtieth8BG in FunScroll. When the tile is past the limit,
                // the offset is X minus the screen space left after the tile's width, plus 40.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Sixtieth8BG.X > App.ScreenWidth - Sixtieth8BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Sixtieth8BG.X - (App.ScreenWidth - Sixtieth8BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Sixtieth8BG.IsVisible = true;


                // Throws through the catch when nothing is selected, as the other handlers that
                // use students do.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/ParentContact1/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/ParentContact1/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentCollectPoints for the selected student in strip one.
        /// </summary>
        private void Seventy1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "72";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();


                // Runs on the main thread after the handler finishes, so the visibility changes
                // made above are already in place when Seventy1BG.X is read.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy1BG.X > App.ScreenWidth - Seventy1BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Seventy1BG.X - (App.ScreenWidth - Seventy1BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Seventy1BG.IsVisible = true;

                // The students lookup comes after the strip, CloseAllFUN and BG steps. If it
                // fails, those visible changes stay and the queued scroll still runs, but
                // ChangeWebViewURL is never reached.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentCollectPoints/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentCollectPoints/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens ToothRecordS for the selected student in strip one.
        /// </summary>
        private void SeventyFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "71";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Applies the same right-edge test. With ScreenWidth 360, Width 100 and X 230, the
                // limit is 220 and the offset is 230 - 260 + 40 = 10, so the tile ends at 320, 40
                // short of the edge.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (SeventyBG.X > App.ScreenWidth - SeventyBG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(SeventyBG.X - (App.ScreenWidth - SeventyBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                SeventyBG.IsVisible = true;


                // The token found here is used for GetReadICONNUM, App.OtherstuActoken and the
                // AccessToken parameter.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/ToothRecordS/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/ToothRecordS/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentLife for the selected student in strip one.
        /// </summary>
        private void Seventy4FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "75";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();

                // Uses the same queued scroll as the other handlers, applied to Seventy4BG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy4BG.X > App.ScreenWidth - Seventy4BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Seventy4BG.X - (App.ScreenWidth - Seventy4BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Seventy4BG.IsVisible = true;

                // App.OtherstuActoken keeps this student's token after the handler ends, until
                // another handler that uses students overwrites it.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentLife/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentLife/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StuHTReply for the selected student in strip one.
        /// </summary>
        private void Seventy5FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "76";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // The comparison is strict: if X equals the limit exactly, the test is false and
                // the strip scrolls to 0.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy5BG.X > App.ScreenWidth - Seventy5BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Seventy5BG.X - (App.ScreenWidth - Seventy5BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Seventy5BG.IsVisible = true;

                // With nothing selected or an unknown key, the catch throws the error again and
                // the web view keeps its previous page.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuHTReply/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuHTReply/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StuFdRecord for the selected student in strip one.
        /// </summary>
        private void Seventy7FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "78";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to Seventy7BG inside FunScroll.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Seventy7BG.X > App.ScreenWidth - Seventy7BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Seventy7BG.X - (App.ScreenWidth - Seventy7BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Seventy7BG.IsVisible = true;

                // Looks up the token the same way as the other handlers that use students.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuFdRecord/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuFdRecord/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentEnroll for the selected student in strip one.
        /// </summary>
        private void Eighty1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "82";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // When the screen is narrower than the tile's width plus 40, the limit is
                // negative. With ScreenWidth 100 and Width 120, the limit is -60, so even X 0
                // passes, and the offset is 0 - (-20) + 40 = 60.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Eighty1BG.X > App.ScreenWidth - Eighty1BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Eighty1BG.X - (App.ScreenWidth - Eighty1BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Eighty1BG.IsVisible = true;

                // The token comes from the students entry for the selected item's text.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentEnroll/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentEnroll/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StuBabyForParent for the selected student in strip one.
        /// </summary>
        private void Ninetieth4FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "95";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued right-edge scroll, applied to Ninetieth4BG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Ninetieth4BG.X > App.ScreenWidth - Ninetieth4BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Ninetieth4BG.X - (App.ScreenWidth - Ninetieth4BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Ninetieth4BG.IsVisible = true;

                // The lookup, GetReadICONNUM and App.OtherstuActoken steps are the same as in the
                // other handlers that use students.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;


                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuBabyForParent/index?Mobile=" + Preferences.Get("Mobile", "") + "&IsWoWch=1&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StuBabyForParent/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens MyQrCode. The token is still looked up, passed to GetReadICONNUM and stored, but
        /// the URL carries only AppCallURL, the optional IsWoWch flag and Mobile, with no
        /// AccessToken.
        /// </summary>
        private void Ninetieth5FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "96";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to Ninetieth5BG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Ninetieth5BG.X > App.ScreenWidth - Ninetieth5BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Ninetieth5BG.X - (App.ScreenWidth - Ninetieth5BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Ninetieth5BG.IsVisible = true;


                // The lookup still has to succeed: with nothing selected, it throws before the web
                // view changes, even though this page's URL does not use the token.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;

                if (App.IsWoWch)
                {
                    // In this URL AppCallURL comes first, and IsWoWch=1 sits before Mobile.
                    ChangeWebViewURL(App.AppWebURL + "/MyQrCode/index?AppCallURL=" + App.AppCallURL + "&IsWoWch=1&Mobile=" + Preferences.Get("Mobile", ""));
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/MyQrCode/index?AppCallURL=" + App.AppCallURL + "&Mobile=" + Preferences.Get("Mobile", ""));
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens BabyCleanRecord for the selected student. From this handler on, IsWoWch=1 is
        /// placed between AppCallURL and AccessToken; the set of parameters is the same as before.
        /// </summary>
        private void Ninetieth7FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "98";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to Ninetieth7BG inside FunScroll.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Ninetieth7BG.X > App.ScreenWidth - Ninetieth7BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Ninetieth7BG.X - (App.ScreenWidth - Ninetieth7BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Ninetieth7BG.IsVisible = true;


                // Looks up the token the same way, and fails the same way when nothing is
                // selected.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/BabyCleanRecord/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/BabyCleanRecord/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens BabyCurveShow for the selected student in strip one.
        /// </summary>
        private void OnehundredFUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "101";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to OnehundredBG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (OnehundredBG.X > App.ScreenWidth - OnehundredBG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(OnehundredBG.X - (App.ScreenWidth - OnehundredBG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                OnehundredBG.IsVisible = true;


                // The token is used for GetReadICONNUM, App.OtherstuActoken and the AccessToken
                // parameter, in that order.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/BabyCurveShow/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/BabyCurveShow/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentPForTeacher for the selected student in strip one.
        /// </summary>
        private void Onehundred1FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "102";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued right-edge scroll, applied to Onehundred1BG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Onehundred1BG.X > App.ScreenWidth - Onehundred1BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Onehundred1BG.X - (App.ScreenWidth - Onehundred1BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Onehundred1BG.IsVisible = true;

                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentPForTeacher/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentPForTeacher/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentMeal for the selected student in strip one.
        /// </summary>
        private void Onehundred2FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "103";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to Onehundred2BG.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Onehundred2BG.X > App.ScreenWidth - Onehundred2BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Onehundred2BG.X - (App.ScreenWidth - Onehundred2BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Onehundred2BG.IsVisible = true;

                // Looks up the token the same way as the other handlers that use students.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentMeal/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentMeal/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens StudentStuPrePaidClass for the selected student in strip one.
        /// </summary>
        private void Onehundred4FUN_Clicked(object sender, EventArgs e)
        {
            try
            {
                App.FUNNOW = "105";
                FunScroll.IsVisible = true;
                FunContain.IsVisible = true;
                CloseAllFUN();
                // Uses the same queued scroll, applied to Onehundred4BG. If the tile is not past
                // the limit, the strip returns to offset 0.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Onehundred4BG.X > App.ScreenWidth - Onehundred4BG.Width - 40)
                    {
                        FunScroll.ScrollToAsync(Onehundred4BG.X - (App.ScreenWidth - Onehundred4BG.Width) + 40, 0, true);
                    }
                    else
                    {
                        FunScroll.ScrollToAsync(0, 0, true);
                    }
                });

                Onehundred4BG.IsVisible = true;

                // The last handler that uses students follows the same order: lookup,
                // GetReadICONNUM, App.OtherstuActoken, then the URL.
                var stuactoken = students[schoolddl.SelectedItem.ToString()];
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                if (App.IsWoWch)
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentStuPrePaidClass/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&IsWoWch=1&AccessToken=" + stuactoken);
                }
                else
                {
                    ChangeWebViewURL(App.AppWebURL + "/StudentStuPrePaidClass/index?Mobile=" + Preferences.Get("Mobile", "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
                }

            }
            catch (Exception ex)
            {
                // Throws again any failure from the steps above; the queued scroll lambda is not
                // covered by this catch.
                throw ex;
            }
        }
    }
}
