// Stand-in for Sharpnado.Presentation.Forms (not served here): HorizontalListView builds one view per item from
// its ItemTemplate, with the item as binding context; no layout, no drag and drop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.RenderedViews
{
    /// <summary>
    /// Views are rebuilt from scratch only when ItemTemplate or ItemsSource is set, so later
    /// changes inside an observable source are not shown, whereas the library's list follows
    /// collection changes.
    /// </summary>
    public enum HorizontalListViewLayout
    {
        Linear,
        Grid,
        Carousel
    }

    public class HorizontalListView : View
    {
        readonly List<View> itemViews = new List<View>();

        public DataTemplate ItemTemplate { get => Get<DataTemplate>(); set { Set(value); Build(); } }
        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set { Set(value); Build(); } }
        public double ItemWidth { get => Get(0d); set => Set(value); }
        public double ItemHeight { get => Get(0d); set => Set(value); }
        public int ItemSpacing { get => Get(0); set => Set(value); }
        public int ColumnCount { get => Get(0); set => Set(value); }
        public Thickness CollectionPadding { get => Get(default(Thickness)); set => Set(value); }
        public bool EnableDragAndDrop { get => Get(false); set => Set(value); }
        public bool IsDragAndDropping { get => Get(false); set => Set(value); }
        public HorizontalListViewLayout ListLayout { get => Get(HorizontalListViewLayout.Linear); set => Set(value); }

        /// <summary>The views made for the items, in the order of ItemsSource.</summary>
        public IReadOnlyList<View> ItemViews => itemViews;

        public override IEnumerable<Element> LogicalChildren()
        {
            return itemViews;
        }

        void Build()
        {
            itemViews.Clear();
            if (ItemTemplate == null || ItemsSource == null)
            {
                return;
            }
            foreach (var item in ItemsSource.Cast<object>())
            {
                var content = ItemTemplate.CreateContent();
                var view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                view.Parent = this;
                itemViews.Add(view);
            }
        }
    }

    public class DraggableViewCell : ViewCell
    {
        public bool IsDragAndDropping { get => Get(false); set => Set(value); }
    }
}
