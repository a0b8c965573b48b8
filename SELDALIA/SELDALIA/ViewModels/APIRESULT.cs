using System.Collections.Generic;

namespace SELDALIA.ViewModels
{
    /* /Api/API 的回傳 */
    public class APIRESULT
    {
        public string useFUN { get; set; }
        public string HomeUrl { get; set; }
        public string NameStudentMSG { get; set; }
        public string DefaultSchSNo { get; set; }
        public List<laborMenuItem> laborMenu { get; set; } = new List<laborMenuItem>();
    }

    public class laborMenuItem
    {
        public string Menu_URL { get; set; }
        public string Menu_Pic { get; set; }
        public string Menu_Show_Name { get; set; }
        public string UnRead { get; set; }
    }
}
