namespace SELDALIA
{
    /* 用來找到內嵌資源(LoadingBefore.html)所在的組件 */
    public class LoadResourceText
    {
    }
}
