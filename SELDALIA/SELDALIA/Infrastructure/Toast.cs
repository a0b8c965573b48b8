namespace SELDALIA.Infrastructure
{
    /* 各平台實作的 Toast 訊息 */
    public interface Toast
    {
        void Show(string message);
    }
}
