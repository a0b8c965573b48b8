/*
 * Builds JSON requests to the portal backend for StudentPage and handles the page's logout
 * controls. Two request families share App's static settings. Signed service calls go to
 * App.AppCallURL with an SV code, Ver "2", a TimeUtc stamp and a SHA-1 "Code", and their responses
 * are base64-encoded JSON. The GetAPIRESULT overloads post plain JSON to App.AppWebURL +
 * "/Api/API" and read plain JSON back. Every call creates its own HttpClient and blocks on
 * .Result, and logout runs from toggle icon to confirm overlay, then App.clearPF, the P00302 call
 * and a new MainPage.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using SELDALIA.ViewModels;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;
using SELDALIA.Controls;

namespace SELDALIA.Views
{
    public partial class StudentPage : ContentPage
    {
        /// <summary>
        /// Losing focus reruns the same handling as a selection change, passing the FocusEventArgs
        /// through as the event args.
        /// </summary>
        void OnUnfocused(object sender, FocusEventArgs e)
        {
            OnSelectedIndexChanged(sender, e);
        }
        /// <summary>
        /// Signed call for service C00701; unlike the other signed calls it sends no WeChatId, so
        /// neither the body nor the hash includes one.
        /// </summary>
        private C00701result GetC00701()
        {
            try
            {
                // This empty instance is returned unchanged when the status code is not a success,
                // so callers get default field values rather than an exception.
                C00701result oResult = new C00701result();
                var url = App.AppCallURL;
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                // SV and Ver are both also part of the hashed string below, so changing either
                // here without changing the hash input makes the Code disagree with the body.
                jsonObjPost.Add("SV", "C00701");
                jsonObjPost.Add("Ver", "2");
                DateTime time = DateTime.UtcNow;
                // TimeUtc is shifted eight hours ahead of UTC before counting seconds from
                // 1970-01-01, so the value is UTC+8 wall-clock seconds, not a true Unix time.
                time = time.AddHours(8);
                TimeSpan span = time.Subtract(new DateTime(1970, 1, 1));
                // Worked example: if UtcNow is 1,000,000 seconds past the epoch, adding 8 × 3600 =
                // 28,800 gives TimeUtc "1028800"; Convert.ToInt32 rounds the fractional seconds
                // and throws OverflowException once the count passes Int32.MaxValue.
                var strUNIX = Convert.ToInt32(span.TotalSeconds).ToString();
                jsonObjPost.Add("TimeUtc", strUNIX);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                // Hashed string is Ver + SV + TimeUtc + App.PCODE1, e.g. "2C00701" + "1028800" +
                // PCODE1; calls that send a WeChatId put it first, and Encoding.Default makes the
                // bytes depend on the platform's default encoding.
                byte[] data = Encoding.Default.GetBytes("2C00701" + strUNIX + App.PCODE1);
                byte[] sha1Data = sha1.ComputeHash(data);
                StringBuilder sb = new StringBuilder();
                // "X2" writes each of the 20 SHA-1 bytes as two uppercase hex digits, giving a
                // 40-character Code.
                foreach (var b in sha1Data) sb.Append(b.ToString("X2"));
                jsonObjPost.Add("Code", sb.ToString());

                // The HttpClient constructor takes ownership of the handler by default, and the
                // using declaration disposes both when the method returns, after the response has
                // been read.
                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                // .Result blocks the calling thread until the POST completes; a transport failure
                // surfaces as an exception caught below.
                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    // The body is treated as base64 text; a non-base64 body makes FromBase64String
                    // throw FormatException, which reaches the catch block.
                    byte[] base64data = Convert.FromBase64String(response.Content.ReadAsStringAsync().Result);
                    oResult = JsonConvert.DeserializeObject<C00701result>(Encoding.UTF8.GetString(base64data));
                }
                return oResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Same signed pattern as GetC00701 for service S01301, with the caller's token sent as
        /// WeChatId.
        /// </summary>
        private S01301 GetS01301(string AccessToken)
        {
            try
            {
                S01301 oResult = new S01301();
                var url = App.AppCallURL;
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("SV", "S01301");
                jsonObjPost.Add("Ver", "2");
                jsonObjPost.Add("WeChatId", AccessToken);
                DateTime time = DateTime.UtcNow;
                time = time.AddHours(8);
                TimeSpan span = time.Subtract(new DateTime(1970, 1, 1));
                var strUNIX = Convert.ToInt32(span.TotalSeconds).ToString();
                jsonObjPost.Add("TimeUtc", strUNIX);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                // The token is prepended to the hashed string, so the signed input is token +
                // "2S01301" + TimeUtc + PCODE1.
                byte[] data = Encoding.Default.GetBytes(AccessToken + "2S01301" + strUNIX + App.PCODE1);
                byte[] sha1Data = sha1.ComputeHash(data);
                StringBuilder sb = new StringBuilder();
                foreach (var b in sha1Data) sb.Append(b.ToString("X2"));
                jsonObjPost.Add("Code", sb.ToString());

                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    byte[] base64data = Convert.FromBase64String(response.Content.ReadAsStringAsync().Result);
                    oResult = JsonConvert.DeserializeObject<S01301>(Encoding.UTF8.GetString(base64data));
                }
                return oResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        

        /// <summary>
        /// Signed call for service T01401; body and hash follow the same layout as GetS01301, with
        /// only the SV code changed.
        /// </summary>
        private T01401 GetT01401(string AccessToken)
        {
            try
            {
                T01401 oResult = new T01401();
                var url = App.AppCallURL;
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("SV", "T01401");
                jsonObjPost.Add("Ver", "2");
                jsonObjPost.Add("WeChatId", AccessToken);
                DateTime time = DateTime.UtcNow;
                time = time.AddHours(8);
                TimeSpan span = time.Subtract(new DateTime(1970, 1, 1));
                var strUNIX = Convert.ToInt32(span.TotalSeconds).ToString();
                jsonObjPost.Add("TimeUtc", strUNIX);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                // Hash input order must match the body: token, Ver "2", SV "T01401", TimeUtc, then
                // PCODE1.
                byte[] data = Encoding.Default.GetBytes(AccessToken + "2T01401" + strUNIX + App.PCODE1);
                byte[] sha1Data = sha1.ComputeHash(data);
                StringBuilder sb = new StringBuilder();
                foreach (var b in sha1Data) sb.Append(b.ToString("X2"));
                jsonObjPost.Add("Code", sb.ToString());

                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    byte[] base64data = Convert.FromBase64String(response.Content.ReadAsStringAsync().Result);
                    oResult = JsonConvert.DeserializeObject<T01401>(Encoding.UTF8.GetString(base64data));
                }
                return oResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Signed call for service S01001, using the same token-first hash layout as the other
        /// WeChatId calls.
        /// </summary>
        private S01001 GetS01001(string AccessToken)
        {
            try
            {
                S01001 oResult = new S01001();
                var url = App.AppCallURL;
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("SV", "S01001");
                jsonObjPost.Add("Ver", "2");
                jsonObjPost.Add("WeChatId", AccessToken);
                DateTime time = DateTime.UtcNow;
                time = time.AddHours(8);
                TimeSpan span = time.Subtract(new DateTime(1970, 1, 1));
                var strUNIX = Convert.ToInt32(span.TotalSeconds).ToString();
                jsonObjPost.Add("TimeUtc", strUNIX);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                // The hashed string uses "2S01001"; GetP00302 also returns an S01001 but signs a
                // different string.
                byte[] data = Encoding.Default.GetBytes(AccessToken + "2S01001" + strUNIX + App.PCODE1);
                byte[] sha1Data = sha1.ComputeHash(data);
                StringBuilder sb = new StringBuilder();
                foreach (var b in sha1Data) sb.Append(b.ToString("X2"));
                jsonObjPost.Add("Code", sb.ToString());

                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    byte[] base64data = Convert.FromBase64String(response.Content.ReadAsStringAsync().Result);
                    oResult = JsonConvert.DeserializeObject<S01001>(Encoding.UTF8.GetString(base64data));
                }
                return oResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Relay call with no signature: the body carries App.AppCallURL and App.AccessToken, and
        /// the response is plain JSON, not base64.
        /// </summary>
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType)
        {
            APIRESULT APIRESULT = new APIRESULT();
            try
            {
                // All GetAPIRESULT overloads post to the same endpoint; the backend tells requests
                // apart only by the fields present, chiefly MenuType.
                var url = App.AppWebURL + "/Api/API";
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                // The body's AppCallURL value comes from the static App.AppCallURL, not from the
                // method's AppCallURL argument.
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", App.AccessToken);
                jsonObjPost.Add("MenuType", MenuType);
                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);
                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    // On a non-success status the freshly constructed APIRESULT is returned with
                    // default values.
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }
        /// <summary>
        /// Same as the two-argument overload except that the caller supplies the AccessToken
        /// instead of App.AccessToken.
        /// </summary>
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken)
        {
            APIRESULT APIRESULT = new APIRESULT();
            try
            {
                var url = App.AppWebURL + "/Api/API";
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);

                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }
        

        /// <summary>
        /// Adds the student number and the selected school's SchSNo to the relay body, so a school
        /// must be selected in schoolddl before calling.
        /// </summary>
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken, string stuSno)
        {
            APIRESULT APIRESULT = new APIRESULT();
            HttpClientHandler handler = new HttpClientHandler();
            // The client is created outside the try and disposed in finally, which has the same
            // effect as the using declarations in the other overloads.
            HttpClient client = new HttpClient(handler);
            try
            {
                var url = App.AppWebURL + "/Api/API";
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);
                jsonObjPost.Add("stuSno", stuSno);
                // The picker's selected text is the key into schools; a null SelectedItem throws
                // NullReferenceException here, and the exception is rethrown by the catch.
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                jsonObjPost.Add("SchSNo", schSno);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs whether the POST succeeds or throws, so the client and its handler are
                // released on every path.
                client.Dispose();
            }
            return APIRESULT;
        }
        /// <summary>
        /// Extends the stuSno/SchSNo body with a LoginQR field and has the same requirement that a
        /// school is selected.
        /// </summary>
        private APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken, string stuSno, string LoginQR, string PF)
        {
            APIRESULT APIRESULT = new APIRESULT();
            try
            {
                var url = App.AppWebURL + "/Api/API";
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);
                jsonObjPost.Add("stuSno", stuSno);
                var schSno = schools[schoolddl.SelectedItem.ToString()];
                jsonObjPost.Add("SchSNo", schSno);
                // LoginQR is added after SchSNo; JObject keeps insertion order, so the serialized
                // fields follow this sequence.
                jsonObjPost.Add("LoginQR", LoginQR);

                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);

                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }

        /// <summary>
        /// Public overload that sends JRIF_DT_Type and iosToken together with the usual AppCallURL,
        /// AccessToken and MenuType fields.
        /// </summary>
        public APIRESULT GetAPIRESULT(string AppCallURL, string MenuType, string AccessToken, string JRIF_DT_Type, string iosToken)
        {
            APIRESULT APIRESULT = new APIRESULT();
            try
            {
                var url = App.AppWebURL + "/Api/API";
                var contentType = "application/json";
                Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
                jsonObjPost.Add("AppCallURL", App.AppCallURL);
                jsonObjPost.Add("AccessToken", AccessToken);
                jsonObjPost.Add("MenuType", MenuType);

                // These two fields are sent as given, with no check for null or empty values.
                jsonObjPost.Add("JRIF_DT_Type", JRIF_DT_Type);
                jsonObjPost.Add("iosToken", iosToken);
                HttpClientHandler handler = new HttpClientHandler();
                using HttpClient client = new HttpClient(handler);
                var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
                if (response.IsSuccessStatusCode)
                {
                    APIRESULT = JsonConvert.DeserializeObject<APIRESULT>(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return APIRESULT;
        }


        /// <summary>
        /// Handler for a date change on the date picker.
        /// </summary>
        private void DatePickerDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            // The school lookup needs a selection; with none, SelectedItem.ToString() throws
            // NullReferenceException.
            var schSno = schools[schoolddl.SelectedItem.ToString()];
        }
        /// <summary>
        /// Hides only the overlayOut layer and leaves the logout button and the confirm overlay as
        /// they are.
        /// </summary>
        private void Out_Cancel(object sender, EventArgs e)
        {
            overlayOut.IsVisible = false;
        }

        /// <summary>
        /// Toggles the logout button and stores its state in Preferences under "showlogout", so the
        /// state is kept across app restarts.
        /// </summary>
        private void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            // Any stored value other than "true", including the "" default on first use, counts as
            // hidden, so the first click shows the button.
            var showlogout = Preferences.Get("showlogout", "");
            if (showlogout != "true")
            {
                Preferences.Set("showlogout", "true");
                logout.IsVisible = true;
            }
            else
            {
                Preferences.Set("showlogout", "false");
                logout.IsVisible = false;
            }
        }

        /// <summary>
        /// Opens the confirmation overlay; the actual logout runs only from logOut_OK.
        /// </summary>
        private void ImageButton_Clicked_logOut(object sender, EventArgs e)
        {
            overlayOutSure.IsVisible = true;
        }
        /// <summary>
        /// Closing the confirmation also hides the logout button but does not reset the stored
        /// "showlogout" preference, so the next toggle click reads the old value.
        /// </summary>
        private void logOut_Cancel(object sender, EventArgs e)
        {
            overlayOutSure.IsVisible = false;
            logout.IsVisible = false;

        }
        /// <summary>
        /// Logout sequence: clear stored profile data, notify the server, then swap the root page.
        /// </summary>
        private void logOut_OK(object sender, EventArgs e)
        {
            // Runs before GetP00302, so the P00302 request carries whatever App.AccessToken and
            // device tokens hold after this call.
            App.clearPF();
            GetP00302();
            // Reached only if GetP00302 does not throw; a failed request leaves the user on this
            // page.
            Application.Current.MainPage = new MainPage();
        }


        /// <summary>
        /// Signed P00302 call that sends the access token and the device's push token; it has no
        /// try/catch, so network and decoding errors reach logOut_OK.
        /// </summary>
        private S01001 GetP00302()
        {
            S01001 oResult = new S01001();
            var url = App.AppCallURL;
            var contentType = "application/json";
            Newtonsoft.Json.Linq.JObject jsonObjPost = new Newtonsoft.Json.Linq.JObject();
            jsonObjPost.Add("SV", "P00302");
            jsonObjPost.Add("Ver", "2");
            jsonObjPost.Add("WeChatId", App.AccessToken);
            // A non-empty iosToken takes priority as DeviceToken; otherwise AndroidToken is sent.
            if (App.iosToken != "")
            {
                jsonObjPost.Add("DeviceToken", App.iosToken);
            }
            else
            {
                jsonObjPost.Add("DeviceToken", App.AndroidToken);
            }
            DateTime time = DateTime.UtcNow;
            time = time.AddHours(8);
            TimeSpan span = time.Subtract(new DateTime(1970, 1, 1));
            var strUNIX = Convert.ToInt32(span.TotalSeconds).ToString();
            jsonObjPost.Add("TimeUtc", strUNIX);
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            // Copies iosToken into App.AndroidToken so the hash below uses the same token that was
            // sent as DeviceToken; this changes shared App state for later readers.
            if (App.iosToken != "")
            {
                App.AndroidToken = App.iosToken;
            }
            // Hashed string is AccessToken + device token + "2P00302" + TimeUtc + PCODE1, the same
            // order as the body fields.
            byte[] data = Encoding.Default.GetBytes(App.AccessToken + App.AndroidToken + "2P00302" + strUNIX + App.PCODE1);
            byte[] sha1Data = sha1.ComputeHash(data);
            StringBuilder sb = new StringBuilder();
            foreach (var b in sha1Data) sb.Append(b.ToString("X2"));
            jsonObjPost.Add("Code", sb.ToString());

            HttpClientHandler handler = new HttpClientHandler();
            using HttpClient client = new HttpClient(handler);

            // Uses App.AppCallURL like the other signed calls and blocks on .Result until the
            // server replies.
            var response = client.PostAsync(url, new StringContent(jsonObjPost.ToString(), Encoding.UTF8, contentType)).Result;
            if (response.IsSuccessStatusCode)
            {
                byte[] base64data = Convert.FromBase64String(response.Content.ReadAsStringAsync().Result);
                oResult = JsonConvert.DeserializeObject<S01001>(Encoding.UTF8.GetString(base64data));
            }
            // The response is decoded as an S01001 and returned, but logOut_OK does not read it.
            return oResult;

        }


    }
}
