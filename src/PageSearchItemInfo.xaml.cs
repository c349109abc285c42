/*
 * Searches items by keyword on the server picked in the combo box and shows the results one page
 * at a time in a grid, with page-number buttons arranged in blocks of ten. A new search or a
 * page-button click fetches the page on a worker thread through RagDoramHelper.SearchItemOnePage,
 * then posts the grid update back through the dispatcher. The previous and next block buttons
 * fetch directly on the UI thread. All paging reuses the keyword and server stored in
 * currSearchInfo by the last search, and the block arithmetic runs on currPageNum,
 * currPageStartIndex and searchTotalPage. Clicking an item or option entry in a row looks it up in
 * the local database helper created by InitData and opens a detail dialog, or a notification popup
 * when no record is found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace RagDoram
{
    /// <summary>
    /// PageSearchItemInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSearchItemInfo : Page
    {
        public PageSearchItemInfo()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because InitData touches the named controls that
            // it creates.
            InitData();
        }
        /// <summary>
        /// Resets the paging UI and counters, builds the image root folder beside the entry
        /// assembly, and creates the database helper. The item and option handlers need both of
        /// those, so this must run before either handler is used.
        /// </summary>
        public void InitData()
        {
            try
            {
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;
                this.dataGridItemList.ItemsSource = null;
                this.textBoxItemName.Text = "";
                this.stackPanelPaging.Children.Clear();

                this.currPageNum = 0;
                this.currPageStartIndex = 0;

                // Image files are later resolved as imagePrePath + "<ItemType as
                // int>\<ItemID>.png". For example, type 3 and id 501 give
                // "...\_data\image\3\501.png".
                this.imagePrePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";

                this.db = new SQLiteWrapHelper(string.Empty);
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Page numbers are 1-based. They come from the Tag of a page button.
        /// </summary>
        public int currPageNum;
        /// <summary>
        /// The first page number of the block of ten buttons currently shown, such as 1, 11 or 21.
        /// </summary>
        public int currPageStartIndex;
        /// <summary>
        /// Set only when a new search runs. Page clicks and block navigation discard the total that
        /// SearchItemOnePage returns.
        /// </summary>
        public int searchTotalPage;
        /// <summary>
        /// The page button currently painted SlateGray. It is replaced whenever the button strip is
        /// rebuilt or another page is clicked.
        /// </summary>
        private Button btnCurrSelectPage;
        /// <summary>
        /// Holds the server and keyword of the last search, so that later page fetches query the
        /// same thing even after the text box has changed.
        /// </summary>
        private GlobalRagInfo.SearchInfo currSearchInfo = new GlobalRagInfo.SearchInfo();
        /// <summary>
        /// Blocks re-entry: while false, further search clicks or Enter presses do nothing. It is
        /// set back to true only inside the dispatched UI update, or on the empty-keyword early
        /// return.
        /// </summary>
        private bool bIsSearchFinished = true;
        private string imagePrePath;
        private SQLiteWrapHelper db;

        private async void btnSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Controls are read here on the UI thread, before the work moves to Task.Run.
                if (this.bIsSearchFinished)
                {
                    this.bIsSearchFinished = false;
                    this.buttonPreviousPage.Visibility = Visibility.Hidden;
                    this.buttonNextPage.Visibility = Visibility.Hidden;
                    this.dataGridItemList.ItemsSource = null;
                    this.stackPanelPaging.Children.Clear();

                    // An empty keyword clears the old results and returns without querying, so the
                    // guard flag must be reset here as well.
                    if (string.IsNullOrEmpty(this.textBoxItemName.Text))
                    {
                        this.bIsSearchFinished = true;
                        return;
                    }

                    this.currSearchInfo.Server = GlobalRagInfo.CheckServerIdFromServerName(this.comboBoxSelectServer.Text);
                    this.currSearchInfo.SearchKeyword = this.textBoxItemName.Text;

                    // currSearchInfo is handed to the worker by reference, so the paging handlers
                    // later read the same keyword and server.
                    await Task.Run(() => { LoadItemInfo(this.currSearchInfo); });
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Runs on a worker thread, so it touches only non-UI state directly. The grid, the page
        /// buttons and the guard flag are updated inside a Dispatcher.BeginInvoke callback on the
        /// UI thread.
        /// </summary>
        private void LoadItemInfo(GlobalRagInfo.SearchInfo serachInfo)
        {
            try
            {
                RagDoramHelper ragHelper = new RagDoramHelper();

                var itemList = new List<RagItemInfo>();

                int tempTotalPage = 0;
                // The first search requests index 0, and the displayed state is then labeled page
                // 1. tempTotalPage receives the total page count through ref.
                itemList = ragHelper.SearchItemOnePage(serachInfo.SearchKeyword, 0, serachInfo.Server,ref tempTotalPage);
                this.searchTotalPage = tempTotalPage;

                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList.ItemsSource = itemList;
                    this.currPageNum = 1;
                    this.currPageStartIndex = 1;

                    // Shows at most ten page buttons. For example, 4 total pages give buttons
                    // 1..4, while 27 give buttons 1..10.
                    int endIndex = 10;
                    if(this.searchTotalPage < endIndex)
                    {
                        endIndex = this.searchTotalPage;
                    }
                    // Create Page Buttons
                    this.CreatePageButtons(this.currPageStartIndex, endIndex, this.currPageNum);

                    // The block navigation buttons appear only when there is more than one block
                    // of ten pages.
                    if (this.searchTotalPage > 10)
                    {
                        this.buttonPreviousPage.Visibility = Visibility.Visible;
                        this.buttonNextPage.Visibility = Visibility.Visible;
                    }
                    this.bIsSearchFinished = true;
                }));
            }
            catch (Exception ex)
            {

            }
        }

        private void keyDownTextBoxEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter reuses the search handler. Because that handler is async void, this call
                // returns as soon as the work is handed to Task.Run.
                this.btnSearchClickEvent(sender, e);
            }
        }

        private async void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            int index;
            try
            {
                // Tag holds the page number as a boxed int, set in CreatePageButtons.
                index = (int)(sender as Button).Tag;
                await Task.Run(() => { ChangeDataGridByPageButtonClick(index); });
                // The highlight moves after the fetch completes. The grid update itself is queued
                // on the dispatcher by the worker, so it may land slightly later.
                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                this.btnCurrSelectPage = sender as Button;
                this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on a worker thread. It records the new current page and queues the grid update back
        /// to the UI thread. It does not rebuild the button strip or change searchTotalPage.
        /// </summary>
        private void ChangeDataGridByPageButtonClick(int index)
        {
            try
            {
                RagDoramHelper ragHelper = new RagDoramHelper();

                var itemList = new List<RagItemInfo>();

                int tempTotalPage = 0;
                itemList = ragHelper.SearchItemOnePage(this.currSearchInfo.SearchKeyword, index, this.currSearchInfo.Server, ref tempTotalPage);
                this.currPageNum = index;


                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList.ItemsSource = itemList;
                }));
            }
            catch(Exception ex)
            {

            }
        }

        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempInt = 0;
                // Finds the last page of the previous block. For example, page 15 gives 10 and
                // page 20 also gives 10, because 20 is the end of the current block. Page 7 gives
                // 0, so nothing happens on the first block.
                if (this.currPageNum % 10 == 0)
                {
                    tempInt = this.currPageNum - 10;
                }
                else
                {
                    tempInt = (this.currPageNum / 10) * 10;
                }

                if (tempInt > 0)
                {
                    // The previous block always spans tempInt-9..tempInt. For example, 10 gives
                    // pages 1..10, and the first page is selected and fetched.
                    this.currPageStartIndex = tempInt - 9;
                    this.currPageNum = this.currPageStartIndex;

                    RagDoramHelper ragHelper = new RagDoramHelper();
                    var itemList = new List<RagItemInfo>();
                    int tempTotalPage = 0;
                    itemList = ragHelper.SearchItemOnePage(this.currSearchInfo.SearchKeyword, this.currPageNum, this.currSearchInfo.Server, ref tempTotalPage);


                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    // Clearing the strip below and recreating it through CreatePageButtons assigns
                    // a fresh btnCurrSelectPage. This repaint only affects the button being
                    // discarded.
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    this.stackPanelPaging.Children.Clear();

                    this.dataGridItemList.ItemsSource = itemList;

                    this.CreatePageButtons(this.currPageNum, tempInt, this.currPageNum);
                }
                
            }
            catch (Exception ex)
            {

            }
        }

        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempInt = 0;
                // Finds the last page of the current block. For example, page 15 gives 20 and page
                // 20 stays 20.
                if (this.currPageNum % 10 == 0)
                {
                    tempInt = this.currPageNum;
                }
                else
                {
                    tempInt = ((this.currPageNum / 10) * 10) + 10;
                }

                // Advances only if pages exist beyond the current block. With 27 total pages and
                // tempInt 20, the next block starts at 21.
                if (this.searchTotalPage > tempInt)
                {
                    this.currPageStartIndex = tempInt + 1;
                    this.currPageNum = this.currPageStartIndex;

                    RagDoramHelper ragHelper = new RagDoramHelper();
                    var itemList = new List<RagItemInfo>();
                    int tempTotalPage = 0;
                    itemList = ragHelper.SearchItemOnePage(this.currSearchInfo.SearchKeyword, this.currPageNum, this.currSearchInfo.Server, ref tempTotalPage);

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    this.stackPanelPaging.Children.Clear();

                    this.dataGridItemList.ItemsSource = itemList;

                    // Caps the new block at ten buttons or at the last page. For example, 27 - 20
                    // = 7 < 10, so buttons 21..27 are created.
                    if (this.searchTotalPage - tempInt >= 10)
                    {
                        this.CreatePageButtons(this.currPageNum, tempInt + 10, this.currPageNum);
                    }
                    else
                    {
                        this.CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Appends buttons for the inclusive range startIndex..endIndex to the paging panel. If
        /// endIndex &lt; startIndex, no buttons are added, as with a search that returns 0 pages.
        /// The button numbered selectedIndex becomes btnCurrSelectPage. The caller must clear the
        /// panel first, or the new buttons are appended after the old ones.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int ii = startIndex; ii <= endIndex; ++ii)
            {
                // Tag stores the page number as an int, and btnPageClickEvent casts it back.
                Button tempButton = new Button { Content = ii.ToString(), Tag = ii };
                tempButton.MinWidth = 25;
                tempButton.Margin = new Thickness(3, 0, 3, 0);
                tempButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                tempButton.BorderThickness = new Thickness(0);
                tempButton.Background = new SolidColorBrush(Colors.White);
                tempButton.IsTabStop = false;
                // Every button shares one handler, which tells pages apart only by the sender's
                // Tag.
                tempButton.Click += new RoutedEventHandler(this.btnPageClickEvent);
                this.stackPanelPaging.Children.Add(tempButton);

                if (ii == selectedIndex)
                {
                    this.btnCurrSelectPage = tempButton;
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }

        }

        private void ButtonPriceHistory_Click(object sender, RoutedEventArgs e)
        {
            RagItemInfo dataInfo = dataGridItemList.SelectedItem as RagItemInfo;
        }

        /// <summary>
        /// Opens the detail dialog for the row whose button was clicked, after looking the item up
        /// in the local database by an id taken from its image URL.
        /// </summary>
        private void btnItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's own row, whether or not the grid has it selected.
                RagItemInfo dataInfo = (sender as Button).DataContext as RagItemInfo;

                // The id is the last URL segment with ".png" removed. For example, ".../501.png"
                // gives "501".
                string[] stringArr = dataInfo.ItemImageUrl.Split('/');
                string tempItemID = stringArr[stringArr.Length - 1];
                tempItemID = tempItemID.Replace(".png", "");

                DBItemInfo tempItemInfo = this.db.SelectItemByItemID(tempItemID);
                // A record counts as found only when it exists and has a non-empty ItemName.
                // Otherwise a notification popup is shown instead.
                if (tempItemInfo != null && string.IsNullOrEmpty(tempItemInfo.ItemName) == false)
                {
                    this.LoadImages(ref tempItemInfo);
                    // ItemDetail is passed through StripHTML before display, overwriting the value
                    // on the fetched object.
                    tempItemInfo.ItemDetail = GlobalRagInfo.StripHTML(tempItemInfo.ItemDetail);

                    ItemInfoWindow itemInfoWindow = new ItemInfoWindow();
                    itemInfoWindow.itemInfo = tempItemInfo;
                    itemInfoWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    itemInfoWindow.Owner = Application.Current.MainWindow;
                    itemInfoWindow.ShowInTaskbar = false;
                    // ShowDialog blocks this handler until the dialog closes.
                    itemInfoWindow.ShowDialog();
                }
                else
                {
                    // Popup notification message
                    WindowErrorMessage popup = new WindowErrorMessage();
                    popup.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다.";
                    popup.SetImaeg("/image/icon/notification.png");
                    popup.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    popup.Owner = Application.Current.MainWindow;
                    popup.ShowInTaskbar = false;
                    popup.ShowDialog();
                }
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Looks the item up by the text of the TextBlock inside the clicked button rather than by
        /// id. Apart from that, it follows the same show-detail-or-notify flow as btnItem_Click.
        /// </summary>
        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button tempButton = sender as Button;

                TextBlock tempTB = tempButton.Content as TextBlock;

                DBItemInfo tempItemInfo = this.db.SelectItemByItemName(tempTB.Text);
                if (tempItemInfo != null && string.IsNullOrEmpty(tempItemInfo.ItemName) == false)
                {
                    // Same path rule as LoadImages, but the image is attached only when the file
                    // exists. Otherwise ItemImage keeps whatever value the database helper
                    // returned.
                    string tempPath = this.imagePrePath + ((int)(tempItemInfo.ItemType)).ToString() + @"\" + tempItemInfo.ItemID.ToString() + @".png";
                    if (File.Exists(tempPath) == true)
                    {
                        tempItemInfo.ItemImage = new BitmapImage(new Uri(tempPath));
                    }

                    tempItemInfo.ItemDetail = GlobalRagInfo.StripHTML(tempItemInfo.ItemDetail);

                    ItemInfoWindow itemInfoWindow = new ItemInfoWindow();
                    itemInfoWindow.itemInfo = tempItemInfo;
                    itemInfoWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    itemInfoWindow.Owner = Application.Current.MainWindow;
                    itemInfoWindow.ShowInTaskbar = false;
                    itemInfoWindow.ShowDialog();
                }
                else
                {
                    // Popup notification message
                    WindowErrorMessage popup = new WindowErrorMessage();
                    popup.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다.";
                    popup.SetImaeg("/image/icon/notification.png");
                    popup.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    popup.Owner = Application.Current.MainWindow;
                    popup.ShowInTaskbar = false;
                    popup.ShowDialog();
                }
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds the image path from the item's type and id, then assigns a BitmapImage without
        /// checking that the file exists. Any exception thrown while building the image is
        /// swallowed, which leaves ItemImage unchanged. The item is passed by ref, so the
        /// assignment lands on the caller's variable.
        /// </summary>
        private void LoadImages(ref DBItemInfo item)
        {
            try
            {
                string tempPath = this.imagePrePath + ((int)(item.ItemType)).ToString() + @"\" + item.ItemID.ToString() + @".png";
                
                item.ItemImage = new BitmapImage(new Uri(tempPath));
            }
            catch(Exception ex)
            {

            }
        }
    }
}
