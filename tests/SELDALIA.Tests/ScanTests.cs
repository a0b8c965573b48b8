using ConsoleScreen;
using Xunit;

namespace SELDALIA.Tests
{
    /// <summary>
    /// Every class in this collection shares the same Portal instance, with its server process and
    /// UI loop.
    /// </summary>
    [Collection("portal")]
    public class ScanTests
    {
        readonly Portal portal;

        public ScanTests(Portal portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void Roll_call_marks_a_student_twice_a_day_then_refuses()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("teacher01", "t1234"));
            // Taken after login so the camera line is sought only in output from the script
            // command on.
            var from = Screen.Shown.Length;
            Screen.Do("js #NameB#101");
            Portal.Expect("[camera] back camera open: 掃瞄點名", from);
            from = Portal.Scan("CARD-S003", from);
            Portal.Expect("[toast] 點名成功陳大同", from);
            Portal.Expect("[sound] success.wav", from);
            from = Portal.Scan("CARD-S003", from);
            Portal.Expect("[toast] 點名成功陳大同", from);
            // The third scan of the same card on one day is the one refused.
            from = Portal.Scan("CARD-S003", from);
            Portal.Expect("[toast] 點名失敗,此條碼學生本日已完成到離班", from);
            Portal.Expect("[sound] failure.mp3", from);
            from = Portal.Scan("UNKNOWN", from);
            Portal.Expect("[toast] 點名失敗,此條碼學生本日已完成到離班", from);
            // The empty scan's output is not checked; OpenConnections then lets the UI loop drain
            // and expects no established connection to the portal.
            Portal.Scan("", from);
            Assert.Equal(0, portal.OpenConnections());
        }

        [Fact]
        public void Pick_up_notice_is_sent_once_a_day()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("teacher01", "t1234"));
            var from = Screen.Shown.Length;
            Screen.Do("js #NoticeF#101");
            Portal.Expect("[camera] front camera open: 接送通知", from);
            from = Portal.Scan("CARD-S002", from);
            Portal.Expect("[toast] 林小華 接送通知已傳送", from);
            from = Portal.Scan("CARD-S002", from);
            Portal.Expect("[toast] 該學生本日已傳送過掃瞄接送通知", from);
            Portal.Expect("[sound] failure.mp3", from);
            // Port 1 on loopback makes the next scan's request fail; the next test's Start sets
            // the address back.
            App.AppWebURL = "http://127.0.0.1:1";
            from = Portal.Scan("CARD-S001", from);
            Portal.Expect("[toast] 接送通知掃瞄失敗", from);
        }

        [Fact]
        public void Teacher_attendance_names_the_teacher()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("teacher01", "t1234"));
            var from = Screen.Shown.Length;
            Screen.Do("js #NameT#101");
            Portal.Scan("TCH-002", from);
            Portal.Expect("[toast] 李老師 到班", from);
        }

        [Fact]
        public void A_photo_downloads_from_the_photo_host_and_opens()
        {
            portal.Start();
            Portal.Expect("[page] StudentPageWeb", portal.Login("0912345678", "p1234"));
            var from = Screen.Shown.Length;
            Screen.Do("js #downOGFILE#/photos/class01.jpg");
            Portal.Expect("class01.jpg (image/jpeg, 134 bytes)", from);
            Screen.Do("js #downOGFILE#/photos/missing.jpg");
            Portal.Expect("[toast] 開啟失敗", from);
        }
    }
}
