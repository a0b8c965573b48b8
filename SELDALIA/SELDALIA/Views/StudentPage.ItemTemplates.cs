/*
 * Builds the item cells for draggable lists on StudentPage. In each template class,
 * LoadDataTemplate creates a new DraggableViewCell with its own name scope. It then lays out a
 * three-row grid holding a red label, an image button and a purple label, each bound to a property
 * of the cell's binding context, and wires the button's Clicked event to a handler on the page
 * held in root. Root must be assigned before LoadDataTemplate runs, because that handler is read
 * from it. The two templates build the same layout and differ only in which page handler they
 * attach.
 */
#pragma warning disable 1591

namespace SELDALIA.Views {
    
    
    public partial class StudentPage : global::Xamarin.Forms.ContentPage {

        private sealed partial class RenderedViewsT1Template {
            internal object[] parentValues;
            /// <summary>
            /// The page whose handler the image button calls; if it is null when LoadDataTemplate
            /// runs, creating the EventHandler delegate throws NullReferenceException.
            /// </summary>
            internal StudentPage root;

            /// <summary>
            /// Each call returns a fresh cell with its own controls, so no visual tree is shared
            /// between list items; the result is typed object and the caller must cast it.
            /// </summary>
            internal object LoadDataTemplate() {
                var cell = new global::Sharpnado.Presentation.Forms.RenderedViews.DraggableViewCell();
                // A separate name scope per cell keeps the name registered below from colliding
                // with the same name in other cells or on the page.
                var nameScope = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
                ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("DraggableViewCell", cell);
                // StyleId is only filled when still null, so a value already present on the cell
                // is kept.
                if (cell.StyleId == default(string))
                    cell.StyleId = "DraggableViewCell";

                var grid = new global::Xamarin.Forms.Grid();
                // Zero spacing lets the star rows split the full height with no gaps.
                grid.SetValue(global::Xamarin.Forms.Grid.ColumnSpacingProperty, 0d);
                grid.SetValue(global::Xamarin.Forms.Grid.RowSpacingProperty, 0d);
                // Star heights of 0.5, 2 and 1 give a 3.5-part split; a cell 70 units tall gets
                // rows of 10, 40 and 20.
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(0.5, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(2, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });

                var unreadLabel = new global::Xamarin.Forms.Label();
                unreadLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                // End alignment on both axes puts the text in the bottom-right corner of the top
                // row, just above the image.
                unreadLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                unreadLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                // A path-only binding reads UnRead from the cell's binding context, which is the
                // list item the cell shows.
                unreadLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("UnRead"));
                unreadLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Red);
                grid.Children.Add(unreadLabel);

                var imageButton = new global::Xamarin.Forms.ImageButton();
                // A transparent background means only the bound image is visible, not a button
                // face.
                imageButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
                imageButton.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                imageButton.SetBinding(global::Xamarin.Forms.ImageButton.SourceProperty, new global::Xamarin.Forms.Binding("Source"));
                // AspectFill scales the image to cover the whole middle row and crops what
                // overflows.
                imageButton.SetValue(global::Xamarin.Forms.ImageButton.AspectProperty, global::Xamarin.Forms.Aspect.AspectFill);
                // The sender passed to the page handler is this button, one per cell.
                imageButton.Clicked += new global::System.EventHandler(root.ImageButton_Clicked_9);
                grid.Children.Add(imageButton);

                var valueLabel = new global::Xamarin.Forms.Label();
                // The bottom row holds the item's Value text, centred below the image.
                valueLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
                valueLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Purple);
                valueLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                valueLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, 13d);
                valueLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Value"));
                grid.Children.Add(valueLabel);

                var content = new global::Xamarin.Forms.ContentView();
                // The grid is wrapped in a ContentView, and that wrapper, not the grid itself,
                // becomes the cell's View.
                content.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, grid);
                cell.View = content;
                return cell;
            }
        }

        /// <summary>
        /// Builds the same cell as RenderedViewsT1Template and keeps the same fields; only the
        /// click handler differs.
        /// </summary>
        private sealed class RenderedViewsT2Template {
            internal object[] parentValues;
            internal StudentPage root;
            /// <summary>
            /// The constructor sets nothing, so parentValues and root stay null until assigned from
            /// outside.
            /// </summary>
            public RenderedViewsT2Template() {
            }

            internal object LoadDataTemplate() {
                var cell = new global::Sharpnado.Presentation.Forms.RenderedViews.DraggableViewCell();
                var nameScope = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
                ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("DraggableViewCell", cell);
                if (cell.StyleId == default(string))
                    cell.StyleId = "DraggableViewCell";

                var grid = new global::Xamarin.Forms.Grid();
                grid.SetValue(global::Xamarin.Forms.Grid.ColumnSpacingProperty, 0d);
                grid.SetValue(global::Xamarin.Forms.Grid.RowSpacingProperty, 0d);
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(0.5, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(2, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });

                var unreadLabel = new global::Xamarin.Forms.Label();
                unreadLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                unreadLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                unreadLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                unreadLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("UnRead"));
                unreadLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Red);
                grid.Children.Add(unreadLabel);

                var imageButton = new global::Xamarin.Forms.ImageButton();
                imageButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
                imageButton.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                imageButton.SetBinding(global::Xamarin.Forms.ImageButton.SourceProperty, new global::Xamarin.Forms.Binding("Source"));
                imageButton.SetValue(global::Xamarin.Forms.ImageButton.AspectProperty, global::Xamarin.Forms.Aspect.AspectFill);
                // The one line that differs from the first template: clicks go to
                // ImageButton_Clicked_10 instead of ImageButton_Clicked_9.
                imageButton.Clicked += new global::System.EventHandler(root.ImageButton_Clicked_10);
                grid.Children.Add(imageButton);

                var valueLabel = new global::Xamarin.Forms.Label();
                valueLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
                valueLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Purple);
                valueLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                valueLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, 13d);
                valueLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Value"));
                grid.Children.Add(valueLabel);

                var content = new global::Xamarin.Forms.ContentView();
                content.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, grid);
                cell.View = content;
                return cell;
            }
        }

        private sealed partial class bi {
            /// <summary>
            /// Holds the same parentValues and root pair as the template classes, and its empty
            /// constructor leaves both null.
            /// </summary>
            internal object[] parentValues;
            internal StudentPage root;
            public bi() {
            }
        }
    }
}
#pragma warning restore 1591
