/*
 * Serves as a menu page whose buttons each ask the application's MainWindow to switch to one
 * feature page, chosen by a PageSelectOption value. The MainWindow is found as the first open
 * window of that type, in the constructor and again on a click if no window was found before; when
 * none is open, a click does nothing. The trade history panel starts collapsed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageMain : Page
    {
        /// <summary>
        /// Cached main window; it stays null until a lookup finds one.
        /// </summary>
        MainWindow MainWindow;

        public PageMain()
        {
            InitializeComponent();

            InitData();
            
            // If no window of type MainWindow is open yet this stays null, and each click handler
            // looks again.
            MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
        }

        private void InitData()
        {
            try
            {
                // Hidden and taking no layout space when the page opens; nothing in this class
                // shows it again.
                panelTradeHistory.Visibility = Visibility.Collapsed;
            }
            catch (Exception e)
            {
                
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Each button handler below follows the same steps: find the window if needed, switch
        /// page, and ignore any exception.
        /// </summary>
        private void ButtonSearchItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow == null)
                {
                    MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                }

                if (MainWindow != null)
                {
                    // Opens the item search page.
                    MainWindow.StartSelectedPage(PageSelectOption.PAGE_SEARCH_ITEM);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        private void ButtonSearchAllItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow == null)
                {
                    MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                }

                if (MainWindow != null)
                {
                    // Opens the all-items search page; only the option value differs from the item
                    // search button.
                    MainWindow.StartSelectedPage(PageSelectOption.PAGE_SEARCH_ALL_ITEM);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        private void ButtonItemInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow == null)
                {
                    MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                }

                if (MainWindow != null)
                {
                    // Opens the item information page.
                    MainWindow.StartSelectedPage(PageSelectOption.PAGE_ITEM_INFOMATION);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        private void ButtonStatusSimulator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow == null)
                {
                    MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                }

                if (MainWindow != null)
                {
                    // Opens the status simulator page.
                    MainWindow.StartSelectedPage(PageSelectOption.PAGE_STATUS_SIMULATOR);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        private void ButtonTradeHistory_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow == null)
                {
                    MainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                }

                if (MainWindow != null)
                {
                    // Opens the trade history page.
                    MainWindow.StartSelectedPage(PageSelectOption.PAGE_TRADE_HISTORY);
                }
            }
            catch (Exception ex)
            {
                
            }
        }
    }
}
