using System.Threading.Tasks;

namespace SELDALIA.service
{
    /* 各平台實作的 QRCode 掃瞄：取消時回傳 null 或空字串 */
    public interface IQrCodeScanningService
    {
        /// <summary>
        /// Test the result with string.IsNullOrEmpty, because either form means the scan was
        /// cancelled.
        /// </summary>
        Task<string> ScanAsync();
    }
}
