/*
 * Shows a searchable, paged list of items from the SQLite wrapper in a data grid, with pictures
 * and plain-text details, and opens a detail dialog for a clicked row. A search counts the matches
 * and fetches the first page on a worker thread, then hands the list to the UI dispatcher, which
 * loads pictures, binds the grid and builds the first group of numbered page buttons. The page,
 * previous and next buttons all share currSearchKeyword, currPageNum, currPageStartIndex and
 * searchTotalPage, so they give correct pages only after a search has set those fields.
 * RESULT_PAGE_SIZE is both the number of rows per page and the number of page buttons per group.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.IO;
using System.Reflection;

namespace RagDoram
{
    /// <summary>
    /// PageItemInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageItemInfo : Page
    {
        /// <summary>
        /// Source of both the match count and every page of rows; it is created in the constructor
        /// after InitData has run.
        /// </summary>
        private SQLiteWrapHelper db;
        /// <summary>
        /// Folder holding item pictures, one subfolder per numeric item type; it ends with a
        /// backslash so LoadImages can append the type folder directly.
        /// </summary>
        private string imagePrePath;

        // 검색 페이지 관련
        private int dataTotalCount;
        /// <summary>
        /// Page whose rows are shown, counted from 1 after a search and 0 before; it matches the
        /// Tag of the highlighted page button.
        /// </summary>
        private int currPageNum;
        /// <summary>
        /// First page number of the button group now shown, e.g. 11 for buttons 11 to 20.
        /// </summary>
        private int currPageStartIndex;
        /// <summary>
        /// Page count for the current keyword, rounded up from the match count.
        /// </summary>
        private int searchTotalPage;
        /// <summary>
        /// Page button painted SlateGray as the current page; CreatePageButtons and
        /// btnPageClickEvent replace it.
        /// </summary>
        private Button btnCurrSelectPage;
        /// <summary>
        /// Changing this changes both the rows per page and the size of each button group.
        /// </summary>
        private const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Keyword captured when a search starts; paging reuses it, so text typed afterwards has no
        /// effect until the next search.
        /// </summary>
        private string currSearchKeyword;

        public PageItemInfo()
        {
            InitializeComponent();

            // Resets the controls and counters before the picture folder and database are set up.
            InitData();

            try
            {
                // Pictures are looked up under _data\image next to the entry executable, not in
                // the working directory.
                imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                db = new SQLiteWrapHelper(string.Empty);

                textBoxSearchKeyword.Text = "";

                // Runs an initial search with an empty keyword so the grid fills when the page
                // opens; the load finishes after the constructor has returned.
                btnItemSearch_Click(null, null);
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Returns the page to its empty state: no rows, no page buttons, both arrows hidden and
        /// both page counters at 0.
        /// </summary>
        public void InitData()
        {
            // 페이지 초기화
            buttonPreviousPage.Visibility = Visibility.Hidden;
            buttonNextPage.Visibility = Visibility.Hidden;
            dataGridItemList.ItemsSource = null;
            textBoxSearchKeyword.Text = "";
            stackPanelPaging.Children.Clear();

            // 페이지
            currPageNum = 0;
            currPageStartIndex = 0;
        }

        /// <summary>
        /// 아이템 검색
        /// </summary>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The arrows stay hidden until the new page count is known; the dispatched work
                // shows them again when there are more than ten pages.
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                // Read here on the UI thread, because the worker must not touch the text box.
                currSearchKeyword = textBoxSearchKeyword.Text;

                await Task.Run(() =>
                {
                    LoadItemInfoFromDatabase();
                });
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 아이템 정보 DB에서 로드
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                // The database is read here on the worker thread; only the control work is queued
                // back onto the grid's dispatcher, because the controls can only be touched from
                // the UI thread.
                dataTotalCount = db.SelectItemCount(currSearchKeyword);

                // Rounds the page count up: 25 matches give 2 + 1 = 3 pages, 20 give 2, and 0
                // matches give 0 pages.
                if (dataTotalCount % RESULT_PAGE_SIZE == 0)
                {
                    searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                }
                else
                {
                    searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE + 1;
                }

                // Every new search starts on page 1 in the first button group.
                currPageNum = 1;
                currPageStartIndex = 1;

                List<DBItemInfo> list = new List<DBItemInfo>();
                // The offset is (page - 1) * 10, so page 1 reads rows 0 to 9.
                list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);

                // Background priority lets pending input and rendering run before this work.
                dataGridItemList.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                {
                    // The pictures are made here, on the UI thread that shows them.
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;
                    // DataGrid 페이징
                    stackPanelPaging.Children.Clear();
                    // Buttons run from 1 to at most 10; with 3 pages they are 1 to 3, and with 0
                    // pages CreatePageButtons gets 1 to 0 and adds none.
                    int endIndex = RESULT_PAGE_SIZE;
                    if (searchTotalPage < endIndex)
                    {
                        endIndex = searchTotalPage;
                    }
                    CreatePageButtons(currPageStartIndex, endIndex, currPageNum);

                    // The arrows are needed only when the pages do not fit into one group of ten
                    // buttons.
                    if (searchTotalPage > RESULT_PAGE_SIZE)
                    {
                        buttonPreviousPage.Visibility = Visibility.Visible;
                        buttonNextPage.Visibility = Visibility.Visible;
                    }
                }));
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// 아이템 정보와 이미지 정보를 같이 로드
        /// </summary>
        private void LoadImages(ref List<DBItemInfo> list)
        {
            // An exception outside the per-picture try ends the loop, leaving later items without
            // a picture or stripped detail text.
            try
            {
                string imageSource;
                foreach (var item in list)
                {
                    // Builds the file path from type and ID, e.g. type 4 and ID 1201 give 1201.png
                    // in subfolder 4.
                    imageSource = imagePrePath + ((int)item.ItemType).ToString() + "\\" + item.ItemID + ".png";
                    if (!File.Exists(imageSource))
                    {
                        // A missing file gets the placeholder picture from the relative image/icon
                        // path.
                        item.ItemImage = new BitmapImage(new Uri("image/icon/no-img.gif", UriKind.Relative));
                    }
                    else
                    {
                        // An unreadable picture leaves this item without one; the rest still load.
                        try
                        {
                            item.ItemImage = new BitmapImage(new Uri(imageSource));
                        }
                        catch (Exception ex)
                        {

                        }
                    }

                    // ItemDetail은 HTML로 우선 로드하고 DATAGRID 뿌릴 때만 HTML 제거하기로 함...
                    item.ItemDetail = GlobalRagInfo.StripHTML(item.ItemDetail);
                }
            }
            catch (Exception e)
            {
                
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the keyword box runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// 페이지 버튼 선택 이벤트
        /// </summary>
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag holds the page number as a boxed int, set by CreatePageButtons.
                currPageNum = (int)(sender as Button).Tag;

                // 데이터 로드
                List<DBItemInfo> list = new List<DBItemInfo>();
                // Runs on the UI thread rather than on a worker as a search does; page 3 reads
                // from offset 20.
                list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                LoadImages(ref list);

                // 최초 값 갱신
                dataGridItemList.ItemsSource = list;

                // 페이징 버튼 갱신
                if (btnCurrSelectPage != null)
                {
                    // The old button becomes Transparent, not the White that new buttons start
                    // with.
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                btnCurrSelectPage = sender as Button;
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                dataGridItemList.ItemsSource = list;
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 이전 페이지 이벤트
        /// </summary>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // 이전 페이지 계산
                int previousStartIndex = 0;
                // Finds the last page of the group before the current one: page 23 gives 20, page
                // 20 gives 10, and any page from 1 to 10 gives 0.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    previousStartIndex = currPageNum - RESULT_PAGE_SIZE;
                }
                else
                {
                    previousStartIndex = (currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE;
                }

                // A result of 0 means the first group is shown, so the click does nothing.
                if (previousStartIndex > 0)
                {
                    // Moves to the first page of that group, so from page 23 the grid shows page
                    // 11 with buttons 11 to 20.
                    currPageStartIndex = previousStartIndex - 9;
                    currPageNum = currPageStartIndex;

                    // 검색 데이터 로드
                    List<DBItemInfo> list = new List<DBItemInfo>();
                    list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;

                    // 페이징 버튼 갱신
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    stackPanelPaging.Children.Clear();
                    dataGridItemList.ItemsSource = list;
                    // CreatePageButtons makes the new button for currPageNum the current one,
                    // replacing the button just repainted.
                    CreatePageButtons(currPageNum, previousStartIndex, currPageNum);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 다음 페이지 이벤트
        /// </summary>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // 현재 페이지 묶음의 마지막 인덱스
                int curLastIndex = 0;
                // Finds the last page of the current group: page 23 gives 30, page 20 gives 20.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    curLastIndex = currPageNum;
                }
                else
                {
                    curLastIndex = (currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE + RESULT_PAGE_SIZE;
                }

                // Moves on only when pages exist beyond this group; otherwise the click does
                // nothing.
                if (searchTotalPage > curLastIndex)
                {
                    // Shows the first page of the next group, e.g. 31 after 30.
                    currPageStartIndex = curLastIndex + 1;
                    currPageNum = currPageStartIndex;

                    // 페이징 버튼 갱신
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    stackPanelPaging.Children.Clear();

                    // 검색 데이터 로드
                    List<DBItemInfo> list = new List<DBItemInfo>();
                    list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;
                    // A full group gets ten buttons; otherwise the buttons stop at the last page,
                    // so with 35 pages, going on from page 23 gives buttons 31 to 35.
                    if (searchTotalPage - curLastIndex >= RESULT_PAGE_SIZE)
                    {
                        CreatePageButtons(currPageNum, curLastIndex + RESULT_PAGE_SIZE, currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // Adds one button per page from startIndex to endIndex inclusive, and none when
            // endIndex is below startIndex or the range spans more than RESULT_PAGE_SIZE.
            for (int i = startIndex; i <= endIndex && (endIndex - startIndex) <= RESULT_PAGE_SIZE; i++)
            {
                Button pageButton = new Button()
                {
                    Content = i.ToString(),
                    Tag = i
                };
                pageButton.MinWidth = 25;
                pageButton.Margin = new Thickness(3, 0, 3, 0);
                pageButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                pageButton.BorderThickness = new Thickness(0);
                pageButton.Background = new SolidColorBrush(Colors.White);
                pageButton.IsTabStop = false;
                // Every button shares btnPageClickEvent, which reads its page from Tag.
                pageButton.Click += new RoutedEventHandler(btnPageClickEvent);
                stackPanelPaging.Children.Add(pageButton);
                // The button for selectedIndex becomes the highlighted current page.
                if (i == selectedIndex)
                {
                    btnCurrSelectPage = pageButton;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's own row, whether or not the grid has it selected.
                DBItemInfo itemInfo = (sender as Button).DataContext as DBItemInfo;

                // The dialog gets the detail text without HTML, as the grid does.
                itemInfo.ItemDetail = GlobalRagInfo.StripHTML(itemInfo.ItemDetail);

                // Owned by the main window, centered on screen and kept out of the taskbar.
                ItemInfoWindow newItemInfoWindow = new ItemInfoWindow()
                {
                    itemInfo = itemInfo,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = false
                };

                // Modal: the handler waits here until the dialog closes.
                newItemInfoWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Loaded Event
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
