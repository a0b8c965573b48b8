using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SELDALIA.ViewModels;
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        /* 學生(家長) 名稱 → 學生的 AccessToken */
        Dictionary<string, string> students = new Dictionary<string, string>();
        /* SchSNo → 下拉選單的名稱 */
        Dictionary<string, string> schoolNames = new Dictionary<string, string>();
        /* 圖示 → 功能按鈕 */
        Dictionary<string, Button> iconButton = new Dictionary<string, Button>();

        /* 各圖示區的圖示與功能按鈕 */
        static readonly Dictionary<string, string> IconTable = new Dictionary<string, string>
        {
            { "renderedViews", "P01.png=secondFUN,S01.png=secondFUNS,P02.png=FirstFUN,S02.png=FirstFUN,P03.png=thirdFUN,S03.png=thirdFUN,P04.png=tenthFUN,S04.png=tenthFUN,P05.png=eighteenthFUN,S05.png=eighteenthFUN,P06.png=nineteenthFUN,S06.png=nineteenthFUN,P07.png=ninthFUN,S07.png=ninthFUN,P08.png=sixteenthFUN,S08.png=sixteenthFUN,P09.png=eleventhFUN,S09.png=eleventhFUN,P10.png=Thirty2FUN,S10.png=Thirty2FUN,P11.png=fifthFUN,S11.png=fifthFUN,P12.png=TwentyeighthFUN,P13.png=ThirtyFUN,P15.png=Fifty8FUN,S13.png=Fifty8FUN,P16.png=Sixtieth3FUN,S14.png=Sixtieth3FUN,P17.png=Sixtieth8FUN,S15.png=Sixtieth8FUN,P18.png=SeventyFUN,S16.png=SeventyFUN,P14.png=Seventy1FUN,S12.png=Seventy1FUN,P19.png=Seventy4FUN,S17.png=Seventy4FUN,P20.png=Seventy5FUN,S18.png=Seventy5FUN,P21.png=Seventy7FUN,S19.png=Seventy7FUN,P22.png=Seventy8FUN,S20.png=Seventy8FUN,P23.png=Eighty1FUN,S21.png=Eighty1FUN,P24.png=Eighty4FUN,S22.png=Eighty4FUN,P25.png=Eighty7FUN,S23.png=Eighty7FUN,P26.png=Ninetieth4FUN,S24.png=Ninetieth4FUN,P27.png=Ninetieth5FUN,S25.png=Ninetieth5FUN,P28.png=Ninetieth7FUN,S26.png=Ninetieth7FUN,P29.png=OnehundredFUN,S27.png=OnehundredFUN,P30.png=Onehundred1FUN,S28.png=Onehundred1FUN,P31.png=Onehundred2FUN,S29.png=Onehundred2FUN,P32.png=Onehundred4FUN,S30.png=Onehundred4FUN,P33.png=Onehundred7FUN,S31.png=Onehundred7FUN" },
            { "renderedViewsT_0", "T01_2.png=SecondFUNEN,T01_22.png=Seventy9ENFUN" },
            { "renderedViewsT_1", "T01_1.png=FirstFUN,T01_2.png=secondFUN,T01_3.png=thirdFUN,T01_4.png=eighthFUN,T01_5.png=Thirty4FUN,T01_6.png=secondFUNS,T01_7.png=Fifty1FUN,T01_8.png=TwentyeighthFUN,T01_9.png=Fifty7FUN,T01_10.png=Fifty9FUN,T01_11.png=SixtiethFUN,T01_12.png=Sixtieth1FUN,T01_13.png=Sixtieth2FUN,T01_14.png=Sixtieth4FUN,T01_15.png=Sixtieth5FUN,T01_16.png=Sixtieth6FUN,T01_17.png=Sixtieth7FUN,T01_20.png=Seventy3FUN,T01_21.png=Seventy6FUN,T01_22.png=Seventy9FUN,T02_3.png=ThirtyFUN,T01_23.png=Eighty3FUN,T01_24.png=Eighty6FUN,T01_25.png=Eighty8FUN,T01_26.png=Eighty9FUN,T01_27.png=NinetiethFUN,T01_28.png=Ninetieth1FUN,T01_29.png=Ninetieth2FUN,T01_30.png=Ninetieth3FUN,T01_31.png=Ninetieth6FUN,T01_32.png=Ninetieth8FUN,T01_33.png=Ninetieth9FUN,T01_34.png=Onehundred5FUN,T01_35.png=Onehundred6FUN,T01_36.png=Onehundred8FUN" },
            { "renderedViewsT_2", "T02_1.png=TwentyninthFUN,T02_2.png=seventeenthFUN,T02_4.png=Thirty3FUN,T02_5.png=TwentyseventeenthFUN,T02_6.png=TwentySexthFUN,T02_7.png=Fifty2FUN,T02_8.png=Fifty3FUN,T01_18.png=Sixtieth9FUN,T01_19.png=Seventy2FUN" },
            { "renderedViewsT_3", "T03_1.png=TwentyFUN,T03_2.png=Fifty6FUN" },
            { "renderedViewsT_4", "T04_1.png=TwentytwoFUN,T04_2.png=Thirty1FUN,T04_3.png=sixteenthFUN,T04_4.png=eleventhFUN,T04_5.png=TwentyfifthFUN,T04_6.png=tenthFUN,T04_7.png=Thirty2FUN,T04_8.png=Thirty7FUN,T04_9.png=Fortieth7FUN,T04_10.png=fiftyFUN,T04_11.png=Fortieth9FUN,T04_13.png=Fifty4FUN,T04_14.png=Eighty5FUN,T04_15.png=Onehundred3FUN" },
            { "renderedViewsT_5", "T05_1.png=thirteenthFUN,T05_2.png=Thirty5FUN,T05_3.png=fourteenthFUN,T05_4.png=Fortieth8FUN" },
            { "renderedViewsT_6", "T06_1.png=TwentyfirstFUN,T06_2.png=twelfthFUN,T06_3.png=seventhFUN,T06_4.png=sixthFUN,T06_5.png=Fortieth5FUN,T06_6.png=Fortieth6FUN,T06_12.png=EightyFUN" },
            { "renderedViewsT_7", "T07_1.png=fifteenthFUN,T07_2.png=fourthFUN,T07_4.png=Thirty6FUN,T07_5.png=Fifty5FUN,T07_7.png=Eighty2FUN,T07_8.png=Onehundred9FUN" },
            { "renderedViewsT_8", "T08_1.png=TwentyfourFUN,T08_2.png=Thirty8FUN,T08_4.png=Thirty9FUN,T08_5.png=FortiethFUN,T08_6.png=Fortieth1FUN,T08_7.png=Fortieth2FUN,T08_8.png=Fortieth3FUN,T08_9.png=Fortieth4FUN" }
        };

        bool IsTeacher => Preferences.Get("RoleTypes", "") == "1" || Preferences.Get("RoleTypes", "") == "2";

        public StudentPage()
        {
            InitializeComponent();
            App.NowURL = "";
            schools = new Dictionary<string, string>();
            renderedViewsT_1.ItemTemplate = new DataTemplate(new RenderedViewsT1Template { root = this }.LoadDataTemplate);
            renderedViewsT_2.ItemTemplate = new DataTemplate(new RenderedViewsT2Template { root = this }.LoadDataTemplate);

            //學校(老師) 或 學生(家長) 下拉選單
            if (IsTeacher)
            {
                foreach (var school in GetC00701().Schools)
                {
                    schools[school.SchName] = school.SchSNo;
                    schoolNames[school.SchSNo] = school.SchName;
                    schoolddl.Items.Add(school.SchName);
                }
            }
            else
            {
                foreach (var student in GetS01001(App.AccessToken).Students)
                {
                    students[student.StuName] = student.AccessToken;
                    schools[student.StuName] = student.SchSNo;
                    schoolNames[student.SchSNo] = student.StuName;
                    schoolddl.Items.Add(student.StuName);
                }
            }

            //只留下此身分可用的功能
            var menu = GetAPIRESULT(App.AppWebURL, IsTeacher ? "3" : "4");
            App.HomeURL = menu.HomeUrl;
            var useFUN = (menu.useFUN ?? "").Split(',');
            foreach (var row in FunRows())
            {
                foreach (var button in row.Children.OfType<Button>().ToList())
                {
                    var english = button == SecondFUNEN || button.StyleId == "Seventy9ENFUN";
                    var replaced = App.IsForEn && (button == secondFUN || button.StyleId == "Seventy9FUN");
                    if (!useFUN.Contains(button.AutomationId) || english && !App.IsForEn || replaced)
                    {
                        row.Children.Remove(button);
                    }
                }
            }

            //各圖示區，依儲存的順序排列
            foreach (var grid in IconTable)
            {
                var listView = this.FindByName<HorizontalListView>(grid.Key);
                var sortKey = grid.Key == "renderedViews" ? "SPSortStr" : "TSortStr" + grid.Key.Last();
                var order = Preferences.Get(sortKey, "").Split(',').ToList();
                var items = new List<renderedViewsitem>();
                foreach (var pair in grid.Value.Split(',').Select(p => p.Split('=')))
                {
                    var button = this.FindByName<Button>(pair[1]);
                    var forRole = grid.Key != "renderedViews" ? IsTeacher : !IsTeacher && pair[0].StartsWith(Preferences.Get("RoleTypes", "") == "4" ? "S" : "P");
                    if (forRole && (grid.Key != "renderedViewsT_0" || App.IsForEn) && FunRows().Any(r => r.Children.Contains(button)))
                    {
                        iconButton[pair[0]] = button;
                        AddFunToMenu(items, pair[0], button.Text, 0);
                    }
                }
                items = items.OrderBy(i => order.Contains(i.Source) ? order.IndexOf(i.Source) : order.Count).ToList();
                listView.ItemsSource = items;
                listView.ItemWidth = App.ScreenWidth * 0.2;
                listView.ItemHeight = App.ScreenWidth * 0.2 + 35;
                listView.HeightRequest = App.ScreenWidth * 0.2 + 35;
            }
            foreach (var row in new[] { TGridT_0, TGridT_1, TGridT_2, TGridT_3, TGridT_4, TGridT_5, TGridT_6, TGridT_7, TGridT_8 })
            {
                row.Height = App.ScreenWidth * 0.2 + 35;
            }

            App.BGIMAGE = Preferences.Get("BGIMAGE", "") != "" ? Preferences.Get("BGIMAGE", "") : App.IsValreVex ? "backgroundpic08.jpg" : "backgroundpic01.jpg";
            backimage1.Source = App.BGIMAGE;
            passHPage.IsToggled = Preferences.Get("showHomePage", "") == "true";
            if (App.PushFun != "" || Preferences.Get("PushFun", "") != "")
            {
                FUNV1_Clicked(null, null);
            }
            schoolddl.SelectedIndex = App.schoolddl < schoolddl.Items.Count ? App.schoolddl : 0;
        }

        StackLayout[] FunRows()
        {
            return new[] { FunContain, FunContain2, FunContain3, FunContain4, FunContain5, FunContain6, FunContain7, FunContain8 };
        }

        /* 下拉選單改變：重新取得未讀數，目前的頁面改帶新選的學校(老師)或學生的 AccessToken(家長) */
        void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (schoolddl.SelectedItem == null)
            {
                return;
            }
            App.schoolddl = schoolddl.SelectedIndex;
            var selected = schoolddl.SelectedItem.ToString();
            var url = App.NowURL == "" ? null : App.NowURL;
            url = url == null ? null : Regex.Replace(url, "SchSNo=[^&]*", "SchSNo=" + schools[selected]);
            if (IsTeacher)
            {
                GetTReadICONNUM(App.AccessToken);
            }
            else
            {
                GetReadICONNUM(students[selected]);
                url = url == null || App.OtherstuActoken == "" ? url : url.Replace("AccessToken=" + App.OtherstuActoken, "AccessToken=" + students[selected]);
                App.OtherstuActoken = students[selected];
            }
            if (url == null)
            {
                ImageButton_Clicked_7(null, null);
            }
            else
            {
                ChangeWebViewURL(url);
            }
        }

        /* 學生的未讀數 */
        void GetReadICONNUM(string AccessToken)
        {
            SetUnRead(renderedViews, GetS01301(AccessToken).UnReads);
        }

        /* 老師的未讀數 */
        void GetTReadICONNUM(string AccessToken)
        {
            var unReads = GetT01401(AccessToken).UnReads;
            foreach (var listView in new[] { renderedViewsT_0, renderedViewsT_1, renderedViewsT_2, renderedViewsT_3, renderedViewsT_4, renderedViewsT_5, renderedViewsT_6, renderedViewsT_7, renderedViewsT_8 })
            {
                SetUnRead(listView, unReads);
            }
        }

        void SetUnRead(HorizontalListView listView, List<UnReadItem> unReads)
        {
            var items = (List<renderedViewsitem>)listView.ItemsSource;
            foreach (var item in items)
            {
                var count = unReads.FirstOrDefault(u => u.FUN == iconButton[item.Source].AutomationId)?.UnRead ?? "";
                item.UnRead = count == "0" ? "" : count;
            }
            listView.ItemsSource = items;
        }

        /* 開啟功能頁：老師帶學校，家長帶所選學生的 AccessToken */
        void OpenFUN(string page)
        {
            var selected = schoolddl.SelectedItem == null ? "" : schoolddl.SelectedItem.ToString();
            var join = page.Contains("?") ? "&" : "?";
            if (IsTeacher)
            {
                string schSno = schools.ContainsKey(selected) ? schools[selected] : "";
                GetTReadICONNUM(App.AccessToken);
                ChangeWebViewURL(App.AppWebURL + page + join + "SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);
            }
            else
            {
                string stuactoken = students.ContainsKey(selected) ? students[selected] : App.AccessToken;
                GetReadICONNUM(stuactoken);
                App.OtherstuActoken = stuactoken;
                ChangeWebViewURL(App.AppWebURL + page + join + "Mobile=" + Preferences.Get("Mobile", "") + (App.IsWoWch ? "&IsWoWch=1" : "") + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + stuactoken);
            }
        }

        void FirstFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "1";
            CloseAllFUN();
            FirstBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (FirstFUN.X > App.ScreenWidth - FirstFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(FirstFUN.X - (App.ScreenWidth - FirstFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/News/index");
        }

        void SecondFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "2";
            CloseAllFUN();
            secondBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (secondFUN.X > App.ScreenWidth - secondFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(secondFUN.X - (App.ScreenWidth - secondFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/ContactBook/index");
        }

        void SecondFUNS_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "44";
            CloseAllFUN();
            secondBGS.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (secondFUNS.X > App.ScreenWidth - secondFUNS.Width - 40)
                {
                    FunScroll.ScrollToAsync(secondFUNS.X - (App.ScreenWidth - secondFUNS.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/ContactBookStu/index");
        }

        void SecondFUNEN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "2";
            CloseAllFUN();
            secondBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SecondFUNEN.X > App.ScreenWidth - SecondFUNEN.Width - 40)
                {
                    FunScroll.ScrollToAsync(SecondFUNEN.X - (App.ScreenWidth - SecondFUNEN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/ContactBook/index?IsForEn=1");
        }

        void ThirdFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "3";
            CloseAllFUN();
            thirdBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (thirdFUN.X > App.ScreenWidth - thirdFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(thirdFUN.X - (App.ScreenWidth - thirdFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Score/index");
        }

        void FourthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "4";
            CloseAllFUN();
            fourthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (fourthFUN.X > App.ScreenWidth - fourthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(fourthFUN.X - (App.ScreenWidth - fourthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Calendar/index");
        }

        void FifthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "5";
            CloseAllFUN();
            fifthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (fifthFUN.X > App.ScreenWidth - fifthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(fifthFUN.X - (App.ScreenWidth - fifthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Attendance/index");
        }

        void SixthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "6";
            CloseAllFUN();
            sixthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (sixthFUN.X > App.ScreenWidth - sixthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(sixthFUN.X - (App.ScreenWidth - sixthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Timetable/index");
        }

        void SeventhFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "7";
            CloseAllFUN();
            seventhBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (seventhFUN.X > App.ScreenWidth - seventhFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(seventhFUN.X - (App.ScreenWidth - seventhFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/SchoolBus/index");
        }

        void EighthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "8";
            CloseAllFUN();
            eighthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (eighthFUN.X > App.ScreenWidth - eighthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(eighthFUN.X - (App.ScreenWidth - eighthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/StudentList/index");
        }

        void NinthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "9";
            CloseAllFUN();
            ninthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (ninthFUN.X > App.ScreenWidth - ninthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(ninthFUN.X - (App.ScreenWidth - ninthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Payment/index");
        }

        void TenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "10";
            CloseAllFUN();
            tenthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (tenthFUN.X > App.ScreenWidth - tenthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(tenthFUN.X - (App.ScreenWidth - tenthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Homework/index");
        }

        void EleventhFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "11";
            CloseAllFUN();
            eleventhBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (eleventhFUN.X > App.ScreenWidth - eleventhFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(eleventhFUN.X - (App.ScreenWidth - eleventhFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Portfolio/index");
        }

        void TwelfthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "12";
            CloseAllFUN();
            twelfthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (twelfthFUN.X > App.ScreenWidth - twelfthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(twelfthFUN.X - (App.ScreenWidth - twelfthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/RewardPunish/index");
        }

        void ThirteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "13";
            CloseAllFUN();
            thirteenthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (thirteenthFUN.X > App.ScreenWidth - thirteenthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(thirteenthFUN.X - (App.ScreenWidth - thirteenthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Health/index");
        }

        void FourteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "14";
            CloseAllFUN();
            fourteenthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (fourteenthFUN.X > App.ScreenWidth - fourteenthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(fourteenthFUN.X - (App.ScreenWidth - fourteenthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Counseling/index");
        }

        void FifteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "15";
            CloseAllFUN();
            fifteenthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (fifteenthFUN.X > App.ScreenWidth - fifteenthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(fifteenthFUN.X - (App.ScreenWidth - fifteenthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Club/index");
        }

        void SixteenthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "16";
            CloseAllFUN();
            sixteenthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (sixteenthFUN.X > App.ScreenWidth - sixteenthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(sixteenthFUN.X - (App.ScreenWidth - sixteenthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Album/index");
        }

        void TwentyeighthFUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "28";
            CloseAllFUN();
            TwentyeighthBG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (TwentyeighthFUN.X > App.ScreenWidth - TwentyeighthFUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(TwentyeighthFUN.X - (App.ScreenWidth - TwentyeighthFUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Meal/index");
        }

        void Thirty7FUN_Clicked(System.Object sender, System.EventArgs e)
        {
            App.FUNNOW = "37";
            CloseAllFUN();
            Thirty7BG.IsVisible = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Thirty7FUN.X > App.ScreenWidth - Thirty7FUN.Width - 40)
                {
                    FunScroll.ScrollToAsync(Thirty7FUN.X - (App.ScreenWidth - Thirty7FUN.Width) + 40, 0, true);
                }
                else
                {
                    FunScroll.ScrollToAsync(0, 0, true);
                }
            });
            OpenFUN("/Questionnaire/index");
        }

        void Information_Tapped(object sender, EventArgs e)
        {
            DisplayAlert("說明", "點選功能按鈕可開啟此區塊的詳細資料", "確定");
        }

        void MainWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (e.Url.ToLower().Contains("target=blank"))
            {
                Launcher.OpenAsync(new Uri(e.Url));
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        void MainWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            string script = "var d = document.getElementsByTagName('a'); for (var i = 0; i < d.length; i++) { if (d[i].getAttribute('target') == '_blank') { if(d[i].href.includes('?')) {d[i].href = d[i].href + '&target=blank';} else {d[i].href = d[i].href + '?target=blank';}}}";
            ((WebView)sender).Eval(script);
        }

        public void ChangeWebViewURL(String URL)
        {
            App.NowURL = URL;
            Device.BeginInvokeOnMainThread(() =>
            {
                /*HomeChange第一次開啟載入APP時等待動畫*/
                Stream stream = typeof(LoadResourceText).GetTypeInfo().Assembly.GetManifestResourceStream("SELDALIA.LoadingBefore.html");
                string text;
                using (StreamReader reader = new StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }
                HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                htmlSource.Html = text;
                this.WebViewContent.Source = htmlSource;

                this.WebViewStackLayout.Children.Remove(this.WebViewRefreshView);
                if (Device.RuntimePlatform == Device.iOS)
                {
                    this.WebViewStackLayout.HeightRequest = App.ScreenHeight - 105;
                }
                else
                {
                    this.WebViewRefreshView.Content = WebViewContent;
                    this.WebViewContent.WidthRequest = App.ScreenWidth;
                    this.WebViewContent.HeightRequest = App.ScreenHeight;
                }
                this.WebViewContent.Source = URL;
                this.WebViewStackLayout.Children.Add(this.WebViewRefreshView);
            });
        }
    }
}
