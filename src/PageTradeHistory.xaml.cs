/*
 * Code-behind for a WPF page that searches item trade listings by keyword and server, and pages
 * through the results in blocks of ten page buttons. A search or a page-button click fetches one
 * result page through RagDoramHelper on a worker thread and posts the list back to the grid
 * through the dispatcher; the previous and next block buttons fetch directly on the UI thread. The
 * fields currSearchInfo, currPageNum, currPageStartIndex and searchTotalPage carry the last search
 * between handlers, so paging needs a search to have run first. Item buttons look an item up in a
 * local SQLite database and show it in a modal window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;


using System.Threading.Tasks;
using System.Windows.Threading;

using HtmlAgilityPack;
using System.Web;
using System.Data.SQLite;
using System.Reflection;
using System.IO;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageTradeHistory.xaml
    /// </summary>
    public partial class PageTradeHistory : Page
    {
        /// <summary>
        /// Page currently shown in the grid; 0 until a search completes.
        /// </summary>
        public int currPageNum = 0;
        /// <summary>
        /// First page number of the visible block of page buttons, e.g. 11 for the block 11..20.
        /// </summary>
        public int currPageStartIndex = 0;
        /// <summary>
        /// Total page count reported by the last search; it bounds the next-block handler and the
        /// size of the first button block.
        /// </summary>
        public int searchTotalPage = 0;
        /// <summary>
        /// Button highlighted as the current page, so the next selection can reset its background
        /// to transparent.
        /// </summary>
        private Button btnCurrSelectPage = null;

        /// <summary>
        /// Keyword and server of the last search, reused by every paging handler, so editing the
        /// text box without searching again does not change what paging fetches.
        /// </summary>
        GlobalRagInfo.SearchInfo currSearchInfo = new GlobalRagInfo.SearchInfo();

        /// <summary>
        /// Image folder under the entry assembly's directory, ending in a backslash so a type
        /// subfolder and file name can be appended directly.
        /// </summary>
        string imagePrePath = string.Empty;

        /// <summary>
        /// Local item database used by the item and option buttons.
        /// </summary>
        SQLiteWrapHelper db;

        public PageTradeHistory()
        {
            InitializeComponent();
            this.InitData();
        }

        /// <summary>
        /// Puts the page into its empty state (no results, no page buttons, block arrows hidden)
        /// and sets up the image path and database helper; the constructor calls it once.
        /// </summary>
        public void InitData()
        {
            this.buttonPreviousPage.Visibility = System.Windows.Visibility.Hidden;
            this.buttonNextPage.Visibility = System.Windows.Visibility.Hidden;

            this.dataGridItemList.ItemsSource = null;
            this.textBoxItemName.Text = "";
            this.stackPanelPaging.Children.Clear();

            this.currPageNum = 0;
            this.currPageStartIndex = 0;

            imagePrePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";

            db = new SQLiteWrapHelper(string.Empty);
        }

        /// <summary>
        /// Starts a new search: it clears the old results and paging first, so an empty keyword
        /// leaves an empty grid, then fetches the first page off the UI thread. Any exception is
        /// swallowed.
        /// </summary>
        private async void btnSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPreviousPage.Visibility = System.Windows.Visibility.Hidden;
                this.buttonNextPage.Visibility = System.Windows.Visibility.Hidden;

                this.dataGridItemList.ItemsSource = null;
                this.stackPanelPaging.Children.Clear();
                
                if (string.IsNullOrEmpty(textBoxItemName.Text))
                {
                    return;
                }
                
                // The server id is derived from the combo box's display text.
                currSearchInfo.Server = GlobalRagInfo.CheckServerIdFromServerName(this.comboBoxSelectServer.Text);
                currSearchInfo.SearchKeyword = textBoxItemName.Text;

                await Task.Run(() => LoadItemInfo(currSearchInfo));
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Runs on a worker thread: it fetches result index 0 and the total page count there, then
        /// queues the grid and paging updates onto the UI thread, since controls can only be
        /// touched from their dispatcher thread.
        /// </summary>
        private void LoadItemInfo(GlobalRagInfo.SearchInfo serachInfo)
        {
            try
            {
                RagDoramHelper rag_doram = new RagDoramHelper();
                List<RagItemInfo> result = new List<RagItemInfo>();

                int page_total = 0;

                result = rag_doram.SearchItemOnePage(serachInfo.SearchKeyword, 0, serachInfo.Server, ref page_total);
                // Set before the dispatched block runs, so that block reads the new total.
                this.searchTotalPage = page_total;

                this.dataGridItemList.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList.ItemsSource = result;

                    this.currPageNum = 1;
                    this.currPageStartIndex = 1;

                    // The first block shows at most ten buttons: a total of 4 gives buttons 1..4,
                    // a total of 25 gives 1..10, and a total of 0 gives none, because the loop in
                    // CreatePageButtons does not run.
                    int endIndex = 10;

                    if (this.searchTotalPage < endIndex)
                    {
                        endIndex = this.searchTotalPage;
                    }

                    CreatePageButtons(this.currPageStartIndex, endIndex, this.currPageNum);                    

                    // Block arrows appear only when a second block of buttons exists.
                    if (this.searchTotalPage > 10)
                    {
                        this.buttonPreviousPage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonNextPage.Visibility = System.Windows.Visibility.Visible;
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enter in the keyword box runs the same path as the search button; KeyEventArgs is a
        /// RoutedEventArgs, so it can be passed through.
        /// </summary>
        private void keyDownTextBoxEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.btnSearchClickEvent(sender, e);
            }
        }

        /// <summary>
        /// The page number comes from the button's Tag, set to a boxed int in CreatePageButtons.
        /// After the await, execution continues on the UI thread, where the highlight moves from
        /// the old button to the clicked one.
        /// </summary>
        private async void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            int index = 0;

            try
            {
                index = (int)(sender as Button).Tag;

                await Task.Run(() => ChangeDataGridByPageButtonClick(index));

                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }

                this.btnCurrSelectPage = sender as Button;
                this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Worker-thread half of a page-button click: it fetches the page for the stored search,
        /// records it as current and queues the grid update on the dispatcher.
        /// </summary>
        private void ChangeDataGridByPageButtonClick(int index)
        {
            try
            {
                RagDoramHelper rag_doram = new RagDoramHelper();
                List<RagItemInfo> result = new List<RagItemInfo>();
                int page_total = 0;
                result = rag_doram.SearchItemOnePage(currSearchInfo.SearchKeyword, index, currSearchInfo.Server, ref page_total);

                this.currPageNum = index;

                this.dataGridItemList.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList.ItemsSource = result;
                }));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Moves to the previous block of ten. prev is the last page of that block: page 23 gives
        /// prev 20, so buttons 11..20 are shown and page 11 is loaded; page 20 gives prev 10 and
        /// buttons 1..10; any page in 1..10 gives prev 0 or less, so nothing happens. The fetch
        /// runs synchronously on the UI thread.
        /// </summary>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int prev = 0;
                if (this.currPageNum % 10 == 0)
                {
                    prev = this.currPageNum - 10;
                }
                else
                {
                    prev = (this.currPageNum / 10) * 10;
                }

                if (prev > 0)
                {
                    // The block start is ten below prev plus one, e.g. prev 20 gives 11.
                    this.currPageStartIndex = (prev - 10) + 1;

                    this.currPageNum = this.currPageStartIndex;

                    RagDoramHelper rag_doram = new RagDoramHelper();
                    List<RagItemInfo> result = new List<RagItemInfo>();
                    int page_total = 0;
                    result = rag_doram.SearchItemOnePage(currSearchInfo.SearchKeyword, this.currPageNum, currSearchInfo.Server, ref page_total);

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    // Old buttons are removed before the new block is built, otherwise both blocks
                    // would sit in the panel.
                    this.stackPanelPaging.Children.Clear();

                    this.dataGridItemList.ItemsSource = result;

                    // The first page of the block is passed as the selected index, so
                    // CreatePageButtons highlights it and updates btnCurrSelectPage.
                    CreatePageButtons(this.currPageNum, prev, this.currPageNum);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Moves to the next block of ten. next is the last page of the current block: page 23
        /// gives 30 and page 20 gives 20. The move happens only if pages exist beyond next; for
        /// example, a total of 35 with page 23 loads page 31. The fetch runs synchronously on the
        /// UI thread.
        /// </summary>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int next = 0;
                if(this.currPageNum % 10 == 0)
                {
                    next = this.currPageNum;
                }
                else
                {
                    next = ((this.currPageNum / 10) * 10) + 10;
                }

                if (this.searchTotalPage > next)
                {
                    this.currPageStartIndex = next + 1;

                    this.currPageNum = this.currPageStartIndex;

                    RagDoramHelper rag_doram = new RagDoramHelper();
                    List<RagItemInfo> result = new List<RagItemInfo>();
                    int page_total = 0;
                    result = rag_doram.SearchItemOnePage(currSearchInfo.SearchKeyword, this.currPageNum, currSearchInfo.Server, ref page_total);

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    this.stackPanelPaging.Children.Clear();

                    this.dataGridItemList.ItemsSource = result;

                    // A full block ends at next + 10; otherwise the block is cut at the total,
                    // e.g. next 30 with a total of 35 gives buttons 31..35.
                    if ((this.searchTotalPage - next) >= 10)
                    {
                        CreatePageButtons(this.currPageNum, next + 10, this.currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends one button per page from startIndex to endIndex inclusive to the paging panel,
        /// and appends nothing if start is greater than end. Each button's Tag carries its page
        /// number for btnPageClickEvent. The button equal to selectedIndex is highlighted and
        /// becomes btnCurrSelectPage.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; i <= endIndex; i++)
            {
                Button btnPage = new Button() { Content = i.ToString(), Tag = i };

                btnPage.MinWidth = 25;
                btnPage.Margin = new Thickness(3, 0, 3, 0);

                btnPage.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                btnPage.BorderThickness = new Thickness(0);
                btnPage.Background = new SolidColorBrush(Colors.White);

                btnPage.IsTabStop = false;

                btnPage.Click += btnPageClickEvent;

                this.stackPanelPaging.Children.Add(btnPage);

                if (i == selectedIndex)
                {
                    this.btnCurrSelectPage = btnPage;
                    this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                }
            }
        }

        private void ButtonPriceHistory_Click(object sender, RoutedEventArgs e)
        {
            RagItemInfo currSelectItem = dataGridItemList.SelectedItem as RagItemInfo;
        }

        /// <summary>
        /// Opens the detail window for a result row's item. The database key is the last path
        /// segment of the row's image URL without ".png", e.g. ".../abc.png" gives "abc". If no
        /// matching row with a name exists, an error window with a notification icon is shown
        /// instead.
        /// </summary>
        private void btnItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's own row, whether or not the grid has it selected.
                RagItemInfo currSelectItem = (sender as Button).DataContext as RagItemInfo;

                string[] splitString = currSelectItem.ItemImageUrl.Split('/');
                string itemID = splitString[splitString.Length - 1];
                itemID = itemID.Replace(".png", "");

                DBItemInfo itemInfo = db.SelectItemByItemID(itemID);

                if (itemInfo != null && !string.IsNullOrEmpty(itemInfo.ItemName))
                {
                    LoadImages(ref itemInfo);

                    // The database detail text can contain HTML, which is stripped before display.
                    itemInfo.ItemDetail = GlobalRagInfo.StripHTML(itemInfo.ItemDetail);

                    ItemInfoWindow iiw = new ItemInfoWindow();
                    iiw.itemInfo = itemInfo;

                    iiw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // Owned by the main window and shown modally, so the page waits until it
                    // closes.
                    iiw.Owner = Application.Current.MainWindow;
                    iiw.ShowInTaskbar = false;

                    iiw.ShowDialog();
                }
                else
                {
                    WindowErrorMessage wem = new WindowErrorMessage();
                    wem.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다.";
                    wem.SetImaeg("/image/icon/notification.png");

                    wem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    wem.Owner = Application.Current.MainWindow;
                    wem.ShowInTaskbar = false;

                    wem.ShowDialog();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same flow as btnItem_Click, but the lookup is by item name, read from the TextBlock that
        /// forms the clicked button's content.
        /// </summary>
        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBlock optionItemName = (TextBlock)((Button)sender).Content;
                DBItemInfo itemInfo = db.SelectItemByItemName(optionItemName.Text);

                if (itemInfo != null && !string.IsNullOrEmpty(itemInfo.ItemName))
                {
                    string item_img_path = imagePrePath + ((int)itemInfo.ItemType).ToString() + "\\" + itemInfo.ItemID.ToString() + ".png";
                    // The image is set only when its file exists, so an item without an image
                    // still opens.
                    if (File.Exists(item_img_path))
                    {
                        itemInfo.ItemImage = new BitmapImage(new Uri(item_img_path));
                    }
                    
                    itemInfo.ItemDetail = GlobalRagInfo.StripHTML(itemInfo.ItemDetail);

                    ItemInfoWindow iiw = new ItemInfoWindow();
                    iiw.itemInfo = itemInfo;

                    iiw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    iiw.Owner = Application.Current.MainWindow;
                    iiw.ShowInTaskbar = false;

                    iiw.ShowDialog();
                }
                else
                {
                    WindowErrorMessage wem = new WindowErrorMessage();
                    wem.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다.";
                    wem.SetImaeg("/image/icon/notification.png");

                    wem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    wem.Owner = Application.Current.MainWindow;
                    wem.ShowInTaskbar = false;

                    wem.ShowDialog();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Sets the item's image from imagePrePath, the numeric item type as a subfolder, and the
        /// item id as a PNG name; any failure is swallowed and the image stays as it was.
        /// </summary>
        private void LoadImages(ref DBItemInfo item)
        {
           try
           {
                string item_img_path = imagePrePath + ((int)item.ItemType).ToString() + "\\" + item.ItemID.ToString() + ".png";

                item.ItemImage = new BitmapImage(new Uri(item_img_path));
            }
            catch (Exception)
            { }
        }
    }
}
