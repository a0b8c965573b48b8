/*
 * Event handlers on the StudentPage partial class that each switch the page to one analysis or
 * management function. Each handler stores a function code in App.FUNNOW and shows one
 * FunScroll/FunContain pair while hiding the other seven. It then calls CloseAllFUN, makes that
 * function's highlight background visible and scrolls the shown strip so the highlight is on
 * screen. Finally it loads a server page into the web view, with the selected school's number,
 * App.AppCallURL and App.AccessToken as query parameters. The handlers share the schoolddl picker
 * and the schools map from display name to school number; some of them add or remove a "全選" entry
 * in both.
 */
using System;
using SELDALIA.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage {

        /// <summary>
        /// Opens the questionnaire statistics page. It uses the second strip
        /// (FunScroll2/FunContain2), and the Thirty3BG highlight marks the active item.
        /// </summary>
        private void Thirty3FUN_Clicked(object sender, EventArgs e) {
			try {
				// The function code is a string and is kept on App, so code outside this handler
				// can tell which function is active. This handler and Thirty4 to Thirty8 use codes
				// that match their names.
				App.FUNNOW = "33";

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

				// CloseAllFUN runs before Thirty3BG is made visible, so this handler's highlight
				// is the last visibility change and is not undone by that call.
				CloseAllFUN();

				// The scroll is queued on the main thread and reads Thirty3BG.X and Width when it
				// runs. An item that ends within 40 units of the screen's right edge, or past it,
				// is scrolled so a 40-unit margin is left on its right. Example with ScreenWidth
				// 400, Width 80 and X 330: the threshold is 400 - 80 - 40 = 280, and 330 > 280, so
				// the offset is 330 - 320 + 40 = 50. The item then sits at 280 to 360 on screen.
				// With X 200 the strip scrolls back to 0.
				Device.BeginInvokeOnMainThread(() => {
					if (Thirty3BG.X > (App.ScreenWidth - Thirty3BG.Width - 40)) {
						FunScroll2.ScrollToAsync(Thirty3BG.X - (App.ScreenWidth - Thirty3BG.Width) + 40, 0, true);
					} else {
						FunScroll2.ScrollToAsync(0, 0, true);
					}
				});

				Thirty3BG.IsVisible = true;

				// With no school selected, schSno stays empty and the URL carries an empty SchSNo
				// value. The lookup by display name throws if the selected text is not a key in
				// schools.
				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				// Called with the current access token before the web view changes. The two
				// handlers near the end of the file skip this call.
				GetTReadICONNUM(App.AccessToken);

				// The server path picks the function. SchSNo, AppCallURL and AccessToken are
				// appended as plain query values with no escaping.
				ChangeWebViewURL(App.AppWebURL + "/Questionnairestatistics/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the student leave management page on the first strip (FunScroll/FunContain).
		/// Unlike Thirty3, Thirty4BG is made visible before the scroll is queued.
		/// </summary>
		private void Thirty4FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "34";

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

				Thirty4BG.IsVisible = true;

				Device.BeginInvokeOnMainThread(() => {
					if (Thirty4BG.X > (App.ScreenWidth - Thirty4BG.Width - 40)) {
						FunScroll.ScrollToAsync(Thirty4BG.X - (App.ScreenWidth - Thirty4BG.Width) + 40, 0, true);
					} else {
						FunScroll.ScrollToAsync(0, 0, true);
					}
				});


				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/ManStudentLeave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the teacher leave management page on the sixth strip. Here the scroll is queued
		/// before CloseAllFUN and before Thirty5BG is shown.
		/// </summary>
		private void Thirty5FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "35";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Thirty5BG.X > (App.ScreenWidth - Thirty5BG.Width - 40)) {
						FunScroll6.ScrollToAsync(Thirty5BG.X - (App.ScreenWidth - Thirty5BG.Width) + 40, 0, true);
					} else {
						FunScroll6.ScrollToAsync(0, 0, true);
					}
				});

				CloseAllFUN();

				Thirty5BG.IsVisible = true;

				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/ManTeacherLeave/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the work schedule page on the fourth strip, with Thirty6BG as the highlight.
		/// </summary>
		private void Thirty6FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "36";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Thirty6BG.X > (App.ScreenWidth - Thirty6BG.Width - 40)) {
						FunScroll4.ScrollToAsync(Thirty6BG.X - (App.ScreenWidth - Thirty6BG.Width) + 40, 0, true);
					} else {
						FunScroll4.ScrollToAsync(0, 0, true);
					}
				});

				CloseAllFUN();

				Thirty6BG.IsVisible = true;

				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/Workschedule/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the class payment sort page on the seventh strip. The three handlers after it
		/// share the same strip.
		/// </summary>
		private void Thirty8FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "38";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Thirty8BG.X > (App.ScreenWidth - Thirty8BG.Width - 40)) {
						FunScroll7.ScrollToAsync(Thirty8BG.X - (App.ScreenWidth - Thirty8BG.Width) + 40, 0, true);
					} else {
						FunScroll7.ScrollToAsync(0, 0, true);
					}
				});


				CloseAllFUN();

				Thirty8BG.IsVisible = true;

				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/ManClaPaymentSort/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the income analysis page on the seventh strip. It also forces the school picker to
		/// "全選", which maps to school number "0".
		/// </summary>
		private void FortiethFUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "40";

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

				Device.BeginInvokeOnMainThread(() => {
					if (FortiethBG.X > (App.ScreenWidth - FortiethBG.Width - 40)) {
						FunScroll7.ScrollToAsync(FortiethBG.X - (App.ScreenWidth - FortiethBG.Width) + 40, 0, true);
					} else {
						FunScroll7.ScrollToAsync(0, 0, true);
					}
				});

				CloseAllFUN();

				FortiethBG.IsVisible = true;

				// The existing "全選" entry is removed from both the picker and the map before it is
				// inserted again. Without that, a repeat click would add a second picker item, and
				// adding the same key to the map again could throw. Inserting at index 0 puts it
				// first in the list.
				schoolddl.Items.Remove("全選");
				schools.Remove("全選");
				schoolddl.Items.Insert(0, "全選");
				schools.Add("全選", "0");
				// Selecting index 0 means SelectedItem is "全選", which was just inserted. So no
				// null check is needed here, and schSno is always "0" for this page.
				schoolddl.SelectedIndex = 0;
				string schSno = schools[schoolddl.SelectedItem.ToString()];
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/Incomeanalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the expense analysis page on the seventh strip. The "全選" handling is the same as
		/// in FortiethFUN_Clicked, so SchSNo is "0".
		/// </summary>
		private void Fortieth1FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "41";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Fortieth1BG.X > (App.ScreenWidth - Fortieth1BG.Width - 40)) {
						FunScroll7.ScrollToAsync(Fortieth1BG.X - (App.ScreenWidth - Fortieth1BG.Width) + 40, 0, true);
					} else {
						FunScroll7.ScrollToAsync(0, 0, true);
					}
				});

				CloseAllFUN();

				Fortieth1BG.IsVisible = true;

				schoolddl.Items.Remove("全選");
				schools.Remove("全選");
				schoolddl.Items.Insert(0, "全選");
				schools.Add("全選", "0");
				schoolddl.SelectedIndex = 0;
				string schSno = schools[schoolddl.SelectedItem.ToString()];
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/Expenseanalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the petty cash analysis page on the seventh strip, also with "全選" forced and
		/// SchSNo "0".
		/// </summary>
		private void Fortieth2FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "42";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Fortieth2BG.X > (App.ScreenWidth - Fortieth2BG.Width - 40)) {
						FunScroll7.ScrollToAsync(Fortieth2BG.X - (App.ScreenWidth - Fortieth2BG.Width) + 40, 0, true);
					} else {
						FunScroll7.ScrollToAsync(0, 0, true);
					}
				});

				CloseAllFUN();

				Fortieth2BG.IsVisible = true;

				schoolddl.Items.Remove("全選");
				schools.Remove("全選");
				schoolddl.Items.Insert(0, "全選");
				schools.Add("全選", "0");
				schoolddl.SelectedIndex = 0;
				string schSno = schools[schoolddl.SelectedItem.ToString()];
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/Pettycashanalysis/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the payment-to-journal page on the second strip. Its function code is "54", not
		/// the number in the handler's name.
		/// </summary>
		private void Fifty3FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "54";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Fifty3BG.X > (App.ScreenWidth - Fifty3BG.Width - 40)) {
						FunScroll2.ScrollToAsync(Fifty3BG.X - (App.ScreenWidth - Fifty3BG.Width) + 40, 0, true);
					} else {
						FunScroll2.ScrollToAsync(0, 0, true);
					}
				});

				Fifty3BG.IsVisible = true;


				// "全選" is taken back out of both the picker and the map, so this page is sent a
				// real school number. If the removed entry was the selected one, the null check
				// below covers a picker left with no selection, and SchSNo is then sent empty.
				schoolddl.Items.Remove("全選");
				schools.Remove("全選");
				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}
				GetTReadICONNUM(App.AccessToken);

				ChangeWebViewURL(App.AppWebURL + "/PaymentToJournal/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the Note_My page on the third strip with function code "55". This handler does not
		/// call GetTReadICONNUM before loading the page.
		/// </summary>
		private void Fifty4FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "55";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Fifty4BG.X > (App.ScreenWidth - Fifty4BG.Width - 40)) {
						FunScroll3.ScrollToAsync(Fifty4BG.X - (App.ScreenWidth - Fifty4BG.Width) + 40, 0, true);
					} else {
						FunScroll3.ScrollToAsync(0, 0, true);
					}
				});

				Fifty4BG.IsVisible = true;

				// The selected school is used as it stands. Unlike Fifty3, this handler does not
				// remove "全選" first, so a "0" left selected by the analysis handlers is passed
				// through.
				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}

				ChangeWebViewURL(App.AppWebURL + "/Note_My/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

		/// <summary>
		/// Opens the student reward stock page on the fourth strip with function code "56". Like
		/// Fifty4, it skips GetTReadICONNUM and leaves "全選" in the picker.
		/// </summary>
		private void Fifty5FUN_Clicked(object sender, EventArgs e) {
			try {
				App.FUNNOW = "56";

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

				Device.BeginInvokeOnMainThread(() => {
					if (Fifty5BG.X > (App.ScreenWidth - Fifty5BG.Width - 40)) {
						FunScroll4.ScrollToAsync(Fifty5BG.X - (App.ScreenWidth - Fifty5BG.Width) + 40, 0, true);
					} else {
						FunScroll4.ScrollToAsync(0, 0, true);
					}
				});

				Fifty5BG.IsVisible = true;

				string schSno = "";
				if (schoolddl.SelectedItem != null) {
					schSno = schools[schoolddl.SelectedItem.ToString()];
				}

				// As with the other handlers, any exception raised while building or loading this
				// URL is caught and thrown again to the caller.
				ChangeWebViewURL(App.AppWebURL + "/StuRewardStock/index?SchSNo=" + schSno + "&AppCallURL=" + App.AppCallURL + "&AccessToken=" + App.AccessToken);

			} catch (Exception ex) {
				throw ex;
			}

		}

	}
}
