using System.Collections.Generic;

namespace SELDALIA.ViewModels
{
    /* C00701 學校清單 */
    public class C00701result
    {
        public string Result { get; set; }
        public string ErrorMsg { get; set; }
        public List<School> Schools { get; set; } = new List<School>();
    }

    public class School
    {
        public string SchSNo { get; set; }
        public string SchName { get; set; }
    }

    /* S01001 帳號的學生(P00302 登出也用這個格式) */
    public class S01001
    {
        public string Result { get; set; }
        public string ErrorMsg { get; set; }
        public List<Student> Students { get; set; } = new List<Student>();
    }

    public class Student
    {
        public string StuName { get; set; }
        public string SchSNo { get; set; }
        public string AccessToken { get; set; }
    }

    /* S01301 學生各功能的未讀數 */
    public class S01301
    {
        public string Result { get; set; }
        public string ErrorMsg { get; set; }
        public List<UnReadItem> UnReads { get; set; } = new List<UnReadItem>();
    }

    /* T01401 老師各功能的未讀數 */
    public class T01401
    {
        public string Result { get; set; }
        public string ErrorMsg { get; set; }
        public List<UnReadItem> UnReads { get; set; } = new List<UnReadItem>();
    }

    public class UnReadItem
    {
        public string FUN { get; set; }
        public string UnRead { get; set; }
    }
}
