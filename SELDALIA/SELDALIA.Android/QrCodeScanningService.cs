using System.Threading.Tasks;
using SELDALIA.Droid;
using SELDALIA.service;
using ZXing.Mobile;

[assembly: Xamarin.Forms.Dependency(typeof(QrCodeScanningService))]
namespace SELDALIA.Droid
{
    public class QrCodeScanningService : IQrCodeScanningService
    {
        public async Task<string> ScanAsync()
        {
            var options = new MobileBarcodeScanningOptions();
            options.PossibleFormats.Add(ZXing.BarcodeFormat.QR_CODE);
            options.UseFrontCameraIfAvailable = App.QrCodeForB == "F";

            var scanner = new MobileBarcodeScanner();
            scanner.TopText = App.QrCodeTopText;
            var scanResult = await scanner.Scan(options);
            return scanResult?.Text;
        }
    }
}
