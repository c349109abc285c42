/*
 * Shows an error message window. The caller sets ErrorMessage, and optionally an image through
 * SetImaeg, before showing it, and Loaded copies both into the controls. The user drags the window
 * with the left mouse button and closes it with the close button or Escape.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace RagDoram
{
    public partial class WindowErrorMessage : Window
    {
        /// <summary>
        /// Set only by SetImaeg and read once in Window_Loaded, so setting it after the window has
        /// loaded has no effect.
        /// </summary>
        private BitmapImage warningImage;
        /// <summary>
        /// True from a left-button press until its release; during that time anchorPoint holds the
        /// last cursor position in screen pixels.
        /// </summary>
        private bool isDraging;
        private Point anchorPoint;

        public string ErrorMessage;

        public WindowErrorMessage()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textblockErrorMessage.Text = this.ErrorMessage;

            if (this.warningImage != null)
            {
                imageWarning.Source = warningImage;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point current = this.PointToScreen(e.GetPosition(this));

            this.anchorPoint = current;
            this.isDraging = true;
            // Capturing the mouse keeps MouseMove and MouseLeftButtonUp arriving while the cursor
            // runs ahead of the window.
            this.CaptureMouse();

            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging)
            {
                Point current = this.PointToScreen(e.GetPosition(this));

                // The screen points are in device pixels; Left and Top are device-independent.
                Vector move = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(current - this.anchorPoint);
                this.Left = this.Left + move.X;
                this.Top = this.Top + move.Y;

                // Moving the anchor makes each event apply only the step since the last one; a
                // cursor going from 100 to 130 moves the window 30 once.
                this.anchorPoint = current;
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

        public void SetImaeg(string uri)
        {
            try
            {
                // The path is taken as a relative URI; an exception here is swallowed and leaves
                // any earlier image in place.
                warningImage = new BitmapImage(new Uri(uri, UriKind.Relative));

            }
            catch (Exception)
            {
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close works whether the window was shown with Show or ShowDialog; ShowDialog
                // then returns false.
                this.Close();

            }
            catch (Exception)
            {
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes the window outright, as the close button does.
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
