using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Male twin of PageClassSelect3W: the same twenty classes, chosen by each button's Tag.
    /// </summary>
    public partial class PageClassSelect3M : Page
    {
        Window parentWindow;
        /// <summary>
        /// Null until a button is clicked; read by CharacterSelectWindow after the window closes.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        public PageClassSelect3M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Tag is compared with each class's string value; a Tag that matches none selects
        /// Summoner, as on the other class pages.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button b = (sender as Button);
                GlobalRagInfo.CLASS_INFO classType = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;

                foreach (GlobalRagInfo.CLASS_INFO candidate in Enum.GetValues(typeof(GlobalRagInfo.CLASS_INFO)))
                {
                    if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(candidate)))
                    {
                        classType = candidate;
                        break;
                    }
                }

                classInfo = new GlobalRagInfo.RagClassInformation();
                classInfo.SetClassInfo(classType);

                if (parentWindow == null)
                {
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                parentWindow.Close();
            }
            catch (Exception)
            {

            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
