/*
 * Hosts one Frame and swaps its content among page objects created once with the window. PageMain
 * shows at start and on Home, and the crawler page shows on Synchronize. The pages named in
 * PageSelectOption show when StartSelectedPage is called. Switching only replaces
 * FrameMain.Content, so each page keeps its state between visits. The job-level weight window, by
 * contrast, is created anew on every click.
 */
using System;
using System.Windows;

namespace RagDoram
{
    /// <summary>
    /// The pages PageMain can open through MainWindow.StartSelectedPage.
    /// </summary>
    public enum PageSelectOption
    {
        PAGE_SEARCH_ITEM,
        PAGE_SEARCH_ALL_ITEM,
        PAGE_ITEM_INFOMATION,
        PAGE_STATUS_SIMULATOR,
        PAGE_TRADE_HISTORY,
    };

    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One page instance each is kept for the window's lifetime, so a page keeps its results
        /// and a running sync when the user goes home and back.
        /// </summary>
        PageMain pageMain = new PageMain();
        PageSearchItemInfo pageSearchItemInfo = new PageSearchItemInfo();
        PageSearchAllItemInfo pageSearchAllItemInfo = new PageSearchAllItemInfo();
        PageItemInfo pageItemInfo = new PageItemInfo();
        PageStatusSimulator pageStatusSimulator = new PageStatusSimulator();
        PageTradeHistory pageTradeHistory = new PageTradeHistory();
        /// <summary>
        /// Reached only through the Synchronize button, not through PageSelectOption.
        /// </summary>
        PageRagWebCrawler pageRagWebCrawler = new PageRagWebCrawler();

        public MainWindow()
        {
            InitializeComponent();
            this.FrameMain.Content = this.pageMain;
        }

        /// <summary>
        /// An option outside the five cases leaves the current page showing. Any exception in the
        /// switch is swallowed without a message.
        /// </summary>
        public void StartSelectedPage(PageSelectOption option)
        {
            try
            {
                switch (option)
                {
                    case PageSelectOption.PAGE_SEARCH_ITEM:
                        this.FrameMain.Content = this.pageSearchItemInfo;
                        break;
                    case PageSelectOption.PAGE_SEARCH_ALL_ITEM:
                        this.FrameMain.Content = this.pageSearchAllItemInfo;
                        break;
                    case PageSelectOption.PAGE_ITEM_INFOMATION:
                        this.FrameMain.Content = this.pageItemInfo;
                        break;
                    case PageSelectOption.PAGE_STATUS_SIMULATOR:
                        this.FrameMain.Content = this.pageStatusSimulator;
                        break;
                    case PageSelectOption.PAGE_TRADE_HISTORY:
                        this.FrameMain.Content = this.pageTradeHistory;
                        break;
                }
            }
            catch (Exception)
            { }
        }

        private void ButtonHome_Click(object sender, RoutedEventArgs e)
        {
            this.FrameMain.Content = this.pageMain;
        }

        private void ButtonSynchronize_Click(object sender, RoutedEventArgs e)
        {
            this.FrameMain.Content = this.pageRagWebCrawler;
        }

        private void ButtonJobLevelStatusWeight_Click(object sender, RoutedEventArgs e)
        {
            // A new modeless window on each click, owned by this one, so several can be open at
            // once and all of them close when the main window closes.
            WindowJobLevelStatusWeight window = new WindowJobLevelStatusWeight();
            window.Owner = this;
            window.Show();
        }
    }
}
