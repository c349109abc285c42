/*
 * Shows one item's name, image and description in a draggable popup. The popup reads the public
 * itemInfo field, which must be set before the window loads. It closes from its button or the
 * Escape key.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for ItemInfoWindow.xaml
    /// </summary>
    public partial class ItemInfoWindow : Window
    {
        /// <summary>
        /// If this is still null at load, the text and image keep their XAML defaults.
        /// </summary>
        public DBItemInfo itemInfo = null;

        public ItemInfoWindow()
        {
            InitializeComponent();
        }

        #region Window 이동 및 버튼 기능
        System.Windows.Point anchorPoint;
        bool isDraging;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (itemInfo != null)
            {
                this.ItemName.Text = this.itemInfo.ItemName;
                this.ItemImage.Source = this.itemInfo.ItemImage;
                this.ItemDetail.Text = LineBreakHTML(this.itemInfo.ItemDetail);
            }
        }

        /// <summary>
        /// Closes the popup, shown modally or not; ShowDialog then returns false.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = PointToScreen(e.GetPosition(this));
            this.isDraging = true;
            this.CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging)
            {
                System.Windows.Point newPoint = PointToScreen(e.GetPosition(this));
                // The screen points are in device pixels; Left and Top are device-independent.
                Vector move = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(newPoint - anchorPoint);
                this.Left = this.Left + move.X;
                this.Top = this.Top + move.Y;

                anchorPoint = newPoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDraging)
            {
                this.ReleaseMouseCapture();
                this.isDraging = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the exact lowercase "&lt;br&gt;" is replaced. For example, "A&lt;br&gt;B" becomes
        /// "A", a newline, then "B". A null or empty input returns an empty string.
        /// </summary>
        public string LineBreakHTML(string html)
        {
            if (!string.IsNullOrEmpty(html))
            {
                return html.Replace("<br>", Environment.NewLine);
            }
            else 
                return string.Empty;
        }

        /// <summary>
        /// Marking the preview handled keeps the wheel from the element under the cursor. The copy
        /// is raised on the ScrollViewer itself, so the viewer handles the wheel instead of its
        /// children.
        /// </summary>
        private void MainScroll_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A new args object is needed because a routed event can't be re-raised with the
            // handled preview args. Its RoutedEvent is set to the bubbling MouseWheelEvent.
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            e2.RoutedEvent = UIElement.MouseWheelEvent;
            e2.Source = e.Source;
            ((System.Windows.Controls.ScrollViewer)sender).RaiseEvent(e2);
            e.Handled = true;
        }

        /// <summary>
        /// Escape closes the popup the same way the close button does.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
