/*
 * Lets the user pick a character class. Five tabs each hold a frame, and a gender toggle fills
 * every frame with either the man or the woman page for that tier. All ten pages are created once
 * with the window and then reassigned to the frames, so each page keeps its own state when the
 * gender is toggled. Window_Loaded installs the set that matches the constructor's gender, and the
 * toggle handlers swap sets later. On closing, Window_Closing copies the classInfo of the page on
 * the selected tab into the public classInfo field and stamps the gender on it. Dragging with the
 * left button moves the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for CharacterSelectWindow.xaml
    /// </summary>
    public partial class CharacterSelectWindow : Window
    {
        /// <summary>
        /// One page per tier and gender, created at construction. The frames only ever receive
        /// these same instances, so a page's selection survives toggling.
        /// </summary>
        PageClassSelect3M classSelect3M = new PageClassSelect3M();
        PageClassSelect3W classSelect3W = new PageClassSelect3W();
        PageClassSelectT2M classSelectT2M = new PageClassSelectT2M();
        PageClassSelectT2W classSelectT2W = new PageClassSelectT2W();
        PageClassSelect2M classSelect2M = new PageClassSelect2M();
        PageClassSelect2W classSelect2W = new PageClassSelect2W();
        PageClassSelect1M classSelect1M = new PageClassSelect1M();
        PageClassSelect1W classSelect1W = new PageClassSelect1W();
        PageClassSelect0M classSelect0M = new PageClassSelect0M();
        PageClassSelect0W classSelect0W = new PageClassSelect0W();

        /// <summary>
        /// Only Window_Loaded reads this. The toggle handlers do not update it, so after a toggle
        /// it no longer tells which set is shown.
        /// </summary>
        private bool isGenderMan = true;
        /// <summary>
        /// True means the woman pages are shown. Window_Closing reads this flag, not
        /// ToggleButtonGender.IsChecked, to choose which page set to read.
        /// </summary>
        public bool isToggleButtonChecked = false;

        /// <summary>
        /// Stays null until Window_Closing assigns it, and stays null when the close button set
        /// DialogResult false. It refers to the page's own object, so setting isMan on it changes
        /// that page's classInfo too.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo = null;

        public CharacterSelectWindow()
        {
            InitializeComponent();
        }
        public CharacterSelectWindow(bool IsMan)
        {
            InitializeComponent();
            isGenderMan = IsMan;
        }
        /// <summary>
        /// Only preselects a tab, before Window_Loaded fills the frames. Any value other than T2,
        /// 2, 1 or 0 selects class_3.
        /// </summary>
        public CharacterSelectWindow(bool IsMan, GlobalRagInfo.CLASS_DIMENTION_INFO dimentionInfo)
        {
            InitializeComponent();
            isGenderMan = IsMan;
            if (dimentionInfo == GlobalRagInfo.CLASS_DIMENTION_INFO.DIMENTION_T2)
                class_t2.IsSelected = true;
            else if (dimentionInfo == GlobalRagInfo.CLASS_DIMENTION_INFO.DIMENTION_2)
                class_2.IsSelected = true;
            else if (dimentionInfo == GlobalRagInfo.CLASS_DIMENTION_INFO.DIMENTION_1)
                class_1.IsSelected = true;
            else if (dimentionInfo == GlobalRagInfo.CLASS_DIMENTION_INFO.DIMENTION_0)
                class_0.IsSelected = true;
            else
                class_3.IsSelected = true;
        }
        private void InitData()
        {

        }
        #region Window 이동

        /// <summary>
        /// The last handled cursor position, in screen device pixels.
        /// </summary>
        System.Windows.Point anchorPoint;
        bool isDraging;

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Screen coordinates are used because they do not shift when the window itself moves.
            anchorPoint = PointToScreen(e.GetPosition(this));
            this.isDraging = true;
            // Capture keeps MouseMove and MouseLeftButtonUp arriving if a fast drag leaves the
            // cursor outside the window.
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

                // The anchor is reset after each move so each event adds only its own delta. For
                // example, with an anchor at (100,100) and the cursor at (105,98), the window
                // moves by (+5,-2) at 100 percent scaling.
                anchorPoint = newPoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDraging)
            {
                // The drag ends only on button release; without releasing the capture, the window
                // would keep receiving all mouse input.
                this.ReleaseMouseCapture();
                this.isDraging = false;
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// DialogResult false closes the dialog; Window_Closing sees it and leaves classInfo
        /// unfilled.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
                this.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Setting DialogResult true closes a modally shown window, so Window_Closing runs and
        /// copies the selection.
        /// </summary>
        public void ClassSelectFinish()
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Only the frame contents change and the selected tab stays. At close, the woman page's
        /// own classInfo is read; nothing is carried over from the man page.
        /// </summary>
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            isToggleButtonChecked = true;
            this.FrameClass3.Content = this.classSelect3W;
            this.FrameClassT2.Content = this.classSelectT2W;
            this.FrameClass2.Content = this.classSelect2W;
            this.FrameClass1.Content = this.classSelect1W;
            this.FrameClass0.Content = this.classSelect0W;
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            isToggleButtonChecked = false;
            this.FrameClass3.Content = this.classSelect3M;
            this.FrameClassT2.Content = this.classSelectT2M;
            this.FrameClass2.Content = this.classSelect2M;
            this.FrameClass1.Content = this.classSelect1M;
            this.FrameClass0.Content = this.classSelect0M;
        }

        /// <summary>
        /// Setting IsChecked raises Checked or Unchecked only when the value changes. The frames
        /// are therefore filled here explicitly, for example when loading as a man while IsChecked
        /// is already false and no handler fires.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isGenderMan)
                {
                    isToggleButtonChecked = false;
                    this.ToggleButtonGender.IsChecked = false;
                    this.FrameClass3.Content = this.classSelect3M;
                    this.FrameClassT2.Content = this.classSelectT2M;
                    this.FrameClass2.Content = this.classSelect2M;
                    this.FrameClass1.Content = this.classSelect1M;
                    this.FrameClass0.Content = this.classSelect0M;
                }
                else
                {
                    isToggleButtonChecked = true;
                    this.ToggleButtonGender.IsChecked = true;
                    this.FrameClass3.Content = this.classSelect3W;
                    this.FrameClassT2.Content = this.classSelectT2W;
                    this.FrameClass2.Content = this.classSelect2W;
                    this.FrameClass1.Content = this.classSelect1W;
                    this.FrameClass0.Content = this.classSelect0W;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Unless the close button has set DialogResult false, closing reports DialogResult true
        /// and copies the selection from the page in the selected tab. Closing by Escape also
        /// lands here. The tab index must match the TabItem
        /// order in the XAML: 0 = "3", 1 = "T2", 2 = "2", 3 = "1", 4 = "0".
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Only an explicit false skips the copy. A null result, as after closing with
                // Escape, falls through and becomes true on the next line.
                if (this.DialogResult == false)
                {
                    return;
                }
                this.DialogResult = true;
                // For example, with the toggle checked and SelectedIndex 2, classInfo becomes
                // classSelect2W.classInfo with isMan false. An index outside 0 to 4 leaves
                // classInfo unchanged.
                if (!this.isToggleButtonChecked)
                {
                    if (this.tabControl.SelectedIndex == 0)
                    {
                        // If the page's classInfo is null, setting isMan throws. The catch below
                        // swallows it, leaving this field null while the window still closes.
                        this.classInfo = this.classSelect3M.classInfo;
                        this.classInfo.isMan = true;
                    }
                    else if (this.tabControl.SelectedIndex == 1)
                    {
                        this.classInfo = this.classSelectT2M.classInfo;
                        this.classInfo.isMan = true;
                    }
                    else if (this.tabControl.SelectedIndex == 2)
                    {
                        this.classInfo = this.classSelect2M.classInfo;
                        this.classInfo.isMan = true;
                    }
                    else if (this.tabControl.SelectedIndex == 3)
                    {
                        this.classInfo = this.classSelect1M.classInfo;
                        this.classInfo.isMan = true;
                    }
                    else if (this.tabControl.SelectedIndex == 4)
                    {
                        this.classInfo = this.classSelect0M.classInfo;
                        this.classInfo.isMan = true;
                    }
                }
                else
                {
                    if (this.tabControl.SelectedIndex == 0)
                    {
                        this.classInfo = this.classSelect3W.classInfo;
                        this.classInfo.isMan = false;
                    }
                    else if (this.tabControl.SelectedIndex == 1)
                    {
                        this.classInfo = this.classSelectT2W.classInfo;
                        this.classInfo.isMan = false;
                    }
                    else if (this.tabControl.SelectedIndex == 2)
                    {
                        this.classInfo = this.classSelect2W.classInfo;
                        this.classInfo.isMan = false;
                    }
                    else if (this.tabControl.SelectedIndex == 3)
                    {
                        this.classInfo = this.classSelect1W.classInfo;
                        this.classInfo.isMan = false;
                    }
                    else if (this.tabControl.SelectedIndex == 4)
                    {
                        this.classInfo = this.classSelect0W.classInfo;
                        this.classInfo.isMan = false;
                    }
                }
            }
            catch (Exception)
            { }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Escape closes without setting DialogResult, so Window_Closing treats it as a
                // confirmed selection.
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception)
            { }
        }
    }
}
