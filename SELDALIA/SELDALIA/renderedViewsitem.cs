/*
 * Plain data holder: four settable string properties with no logic or checks.
 */
namespace SELDALIA
{
    /* HorizontalListView 的功能圖示 */
    public class renderedViewsitem
    {
        public string Source { get; set; }
        public string Value { get; set; }
        public string UnRead { get; set; }
        public string Clicked { get; set; }
    }
}
