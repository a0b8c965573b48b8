// Stand-in for ZXing.Net.Mobile (not served here): the scanner's camera is the console screen's `scan` command.
// ZXing.Net itself (Result, BarcodeFormat) is the real package.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using ConsoleScreen;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? UseFrontCameraIfAvailable { get; set; }
        public bool? TryHarder { get; set; }
        public bool AutoRotate { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public string TopText { get; set; }
        public string BottomText { get; set; }

        public async Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            var text = await Screen.Camera(TopText, options?.UseFrontCameraIfAvailable == true);
            return text == null ? null : new Result(text, Encoding.UTF8.GetBytes(text), null, BarcodeFormat.QR_CODE);
        }
    }
}
