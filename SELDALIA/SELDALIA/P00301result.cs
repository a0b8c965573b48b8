namespace SELDALIA
{
    /* P00301 登入結果 */
    public class P00301result
    {
        public string Result { get; set; }
        public string AccessToken { get; set; }
        public string RoleTypes { get; set; }
        public string Relatives { get; set; }
        public string ErrorMsg { get; set; }
    }
}
