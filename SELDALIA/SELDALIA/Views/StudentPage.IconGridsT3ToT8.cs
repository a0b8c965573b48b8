/*
 * Drives the student page's icon rows T3 to T8. One handler expands or collapses row T8 by
 * resizing both its view and its grid row. Six tap handlers, one per row, run the feature matching
 * the tapped button's image file, then write that row's current item order to Preferences under a
 * key for that row, so the order is saved on every tap. Two helpers append an item to a row list
 * and set a button's text and font size by text length.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    /// <summary>
    /// 整體背景頁面
    /// </summary>
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// 展開關閉各列功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LineT8_Clicked(object sender, EventArgs e)
        {
            // The cast expects row T8 to be bound to a List of renderedViewsitem. Its Count
            // decides how many rows of four icons the expanded height needs.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_8.ItemsSource;
            // A height equal to exactly one row (a fifth of the screen width plus 35) marks the
            // collapsed state. So this branch expands the row and the else branch collapses it.
            if (renderedViewsT_8.HeightRequest == App.ScreenWidth * 0.2 + 35)
            {
                // Sizes are changed on the main thread. The view height and the TGridT_8 row
                // height get the same value, so the grid row matches the list.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // An exact multiple of four fills every row. Otherwise integer division drops
                    // the partial last row, so one row is added back below.
                    if (items.Count % 4 == 0)
                    {
                        // Example: with a screen width of 400, one row is 400*0.2+35 = 115, so
                        // eight items give 8/4*115+35 = 265.
                        renderedViewsT_8.HeightRequest = (items.Count / 4 * (App.ScreenWidth * 0.2 + 35)) + 35;
                        TGridT_8.Height = (items.Count / 4) * (App.ScreenWidth * 0.2 + 35) + (35);
                    }
                    else
                    {

                        // Example: ten items at the same width give (10/4+1)*115+35 = 3*115+35 =
                        // 380.
                        renderedViewsT_8.HeightRequest = ((items.Count / 4) + 1) * (App.ScreenWidth * 0.2 + 35) + (35);
                        TGridT_8.Height = ((items.Count / 4) + 1) * (App.ScreenWidth * 0.2 + 35) + (35);
                    }
                    // Only the icon changes here. The open or closed state is always read back
                    // from HeightRequest, not from this image.
                    LineT8.Source = "LineT1_1.png";
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Collapsing restores the exact single-row value that the test above compares
                    // against, so the next tap expands the row again.
                    renderedViewsT_8.HeightRequest = App.ScreenWidth*0.2 + 35;
                    TGridT_8.Height = (App.ScreenWidth * 0.2 + 35);
                    LineT8.Source = "LineT1.png";
                });
            }
            
            
        }
        //功能點擊區域
        #region
        private void ImageButton_Clicked_11(object sender, EventArgs e)
        {

           
            // The comparisons below expect the source's string form to be "File: " followed by the
            // image file name. A tap on any other image runs no feature but still saves the row
            // order.
            string clickedSource = ((ImageButton)sender).Source.ToString();
            //20X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T03_1.png")
            {
                // Feature handlers are called directly with a null sender and null arguments, so
                // they must not rely on either.
                TwentyFUN_Clicked(null, null);
            }

            //56X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T03_2.png"){
                // These are separate ifs, not else-ifs. Since every file name differs, at most one
                // of them matches per tap.
                Fifty6FUN_Clicked(null, null);
            }

            // This runs after the feature call, so the row order is saved on every tap, whichever
            // icon was hit.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_3.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                // Each Source is followed by a comma. Items A and B give "A,B," with a trailing
                // comma, and an empty row gives an empty string.
                TSortStr = TSortStr + item.Source + ",";
            }
            // The key ends in the row number, so each row's order is kept apart. A later tap on
            // the same row overwrites it.
            Preferences.Set("TSortStr3", TSortStr);
        }

        /// <summary>
        /// 第四列功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_Clicked_12(object sender, EventArgs e)
        {
            
            // Row four uses the same dispatch as row three: the tapped file name picks one feature
            // handler, then the row order is saved.
            string clickedSource = ((ImageButton)sender).Source.ToString();

            //22X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_1.png")
            {
                TwentytwoFUN_Clicked(null, null);
            }

            //31X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_2.png")
            {
                Thirty1FUN_Clicked(null, null);
            }

            //16X3 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_3.png")
            {
                SixteenthFUN_Clicked(null, null);
            }

            //11X4 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_4.png")
            {
                EleventhFUN_Clicked(null, null);
            }
            
            //25X5 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_5.png")
            {
                TwentyfifthFUN_Clicked(null, null);
            }
            // 10X6 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_6.png")
            {
                TenthFUN_Clicked(null, null);
            }
            
            // 32X7 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_7.png")
            {
                Thirty2FUN_Clicked(null, null);
            }
            
            // 37X8 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_8.png")
            {
                Thirty7FUN_Clicked(null, null);
            }
            
            // 47X9 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_9.png")
            {
                Fortieth7FUN_Clicked(null, null);
            }
            
            // 50X10 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_10.png")
            {
                fiftyFUN_Clicked(null, null);
            }
            
            // 49X11 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_11.png")
            {
                Fortieth9FUN_Clicked(null, null);
            }
            
            // 54X13 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_13.png")
            {
                Fifty4FUN_Clicked(null, null);
            }
            
            // 85X14 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_14.png")
            {
                Eighty5FUN_Clicked(null, null);
            }
            
            //103X15 點擊紀錄及功能啟動
            if (clickedSource == "File: T04_15.png")
            {
                Onehundred3FUN_Clicked(null, null);
            }
            
            // This reads row T4's list, so the saved string reflects the row that was tapped.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_4.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                TSortStr = TSortStr + item.Source + ",";
            }
            // Same comma-joined format as TSortStr3, stored under this row's own key.
            Preferences.Set("TSortStr4", TSortStr);
        }

        /// <summary>
        /// Row five handler. It matches T05 image files to their features, then saves row T5's
        /// order.
        /// </summary>
        private void ImageButton_Clicked_13(object sender, EventArgs e)
        {

            string clickedSource = ((ImageButton)sender).Source.ToString();

            // 13X1 點擊紀錄及功能啟動
            if (clickedSource == "File: T05_1.png")
            {
                ThirteenthFUN_Clicked(null, null);
            }
            
            // 35X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T05_2.png")
            {
                Thirty5FUN_Clicked(null, null);
            }
            
            //14X3 點擊紀錄及功能啟動
            if (clickedSource == "File: T05_3.png")
            {
                FourteenthFUN_Clicked(null, null);
            }
            
            //48X4 點擊紀錄及功能啟動
            if (clickedSource == "File: T05_4.png")
            {

                Fortieth8FUN_Clicked(null, null);
            }
            
            // The order is read after the feature call, as in the other rows.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_5.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                TSortStr = TSortStr + item.Source + ",";
            }
            // TSortStr5 holds row five only. The other rows' keys are left untouched.
            Preferences.Set("TSortStr5", TSortStr);

        }
        /// <summary>
        /// Row six handler, following the same dispatch-then-save pattern with T06 files.
        /// </summary>
        private void ImageButton_Clicked_14(object sender, EventArgs e)
        {

            string clickedSource = ((ImageButton)sender).Source.ToString();

            //21X1 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_1.png")
            {
                TwentyfirstFUN_Clicked(null, null);
            }
            
            //12X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_2.png")
            {
                TwelfthFUN_Clicked(null, null);
            }
            
            // 7X3點擊紀錄及功能啟動
            if (clickedSource == "File: T06_3.png")
            {
                SeventhFUN_Clicked(null, null);
            }
            
            // 6X4 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_4.png")
            {
                SixthFUN_Clicked(null, null);
            }
            
            // 45X5 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_5.png")
            {
                Fortieth5FUN_Clicked(null, null);
            }
            
            // 46X6 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_6.png")
            {
                Fortieth6FUN_Clicked(null, null);
            }

            // 80X12 點擊紀錄及功能啟動
            if (clickedSource == "File: T06_12.png")
            {
                EightyFUN_Clicked(null, null);
            }
            
            // The save step is identical to the other rows except for the list and key, so any
            // change to the string format must be made in all six handlers.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_6.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                TSortStr = TSortStr + item.Source + ",";
            }
            Preferences.Set("TSortStr6", TSortStr);
        }

        /// <summary>
        /// Row seven handler, matching T07 image files and saving under TSortStr7.
        /// </summary>
        private void ImageButton_Clicked_15(object sender, EventArgs e)
        {

            string clickedSource = ((ImageButton)sender).Source.ToString();

            // 15X1 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_1.png")
            {
                FifteenthFUN_Clicked(null, null);
            }
            
            // 4X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_2.png")
            {
                FourthFUN_Clicked(null, null);
            }
            
            // 36X4 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_4.png")
            {
                Thirty6FUN_Clicked(null, null);
            }
            
            // 55X5 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_5.png")
            {
                Fifty5FUN_Clicked(null, null);
            }
            
            //82X7 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_7.png")
            {
                Eighty2FUN_Clicked(null, null);
            }
            
            //109X8 點擊紀錄及功能啟動
            if (clickedSource == "File: T07_8.png")
            {
                Onehundred9FUN_Clicked(null, null);
            }
            
            // Only row T7's list is joined here.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_7.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                TSortStr = TSortStr + item.Source + ",";
            }
            Preferences.Set("TSortStr7", TSortStr);
        }

        /// <summary>
        /// Row eight handler. Its list is the same one whose Count LineT8_Clicked uses to size the
        /// expanded row.
        /// </summary>
        private void ImageButton_Clicked_16(object sender, EventArgs e)
        {

            string clickedSource = ((ImageButton)sender).Source.ToString();
            // 24X1 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_1.png")
            {
                TwentyfourFUN_Clicked(null, null);
            }
            
            // 38X2 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_2.png")
            {
                Thirty8FUN_Clicked(null, null);
            }
            
            // 39X4 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_4.png")
            {
                Thirty9FUN_Clicked(null, null);
            }
            
            // 40X5 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_5.png")
            {
                FortiethFUN_Clicked(null, null);
            }
            
            // 41X6點擊紀錄及功能啟動
            if (clickedSource == "File: T08_6.png")
            {
                Fortieth1FUN_Clicked(null, null);
            }
            
            // 42X7 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_7.png")
            {
                Fortieth2FUN_Clicked(null, null);
            }
            
            // 43X8 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_8.png")
            {
                Fortieth3FUN_Clicked(null, null);
            }
            
            // 44X9 點擊紀錄及功能啟動
            if (clickedSource == "File: T08_9.png")
            {
                Fortieth4FUN_Clicked(null, null);
            }
            
            // Adding or removing items in this list changes both the saved order string and the
            // height the next expand computes.
            List<renderedViewsitem> items = (List<renderedViewsitem>)renderedViewsT_8.ItemsSource;
            string TSortStr = "";
            foreach (renderedViewsitem item in items)
            {
                TSortStr = TSortStr + item.Source + ",";
            }
            // Written on every tap, even when no file name matched.
            Preferences.Set("TSortStr8", TSortStr);
        }
        #endregion

        //新增功能
        #region

        private void AddFunToMenu(List<renderedViewsitem> renderedViewsitemListT,string Source,string Value,int Mpostion)
        {
            // Builds the item from the given source and value and adds it at the end of the list
            // passed in, so its place comes from list order alone.
            renderedViewsitem TMmyriadlist = new renderedViewsitem();
            TMmyriadlist.Source = Source;
            TMmyriadlist.Value = Value;
            renderedViewsitemListT.Add(TMmyriadlist);
        }
        #endregion

        /// <summary>
        /// 暫時停用
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="name"></param>
        private void SetFontSize(Button btn, string name)
        {
            // The text is set first because the length test below reads it back from the button.
            btn.Text = name;
            // Texts of five or more characters get the smaller size 13. For example, a
            // four-character label stays at 15 and a five-character one drops to 13.
            if(btn.Text.Length>=5)
            {
                btn.FontSize = 13;
            }
            else
            {
                btn.FontSize = 15;
            }
        }

    }
}
