/*
 * Searches item listings in two ways and shows the results ten rows per page. A real-time search
 * fetches through doramHelper on a pool thread and then filters by server, name and option. A
 * synchronized search filters the AllSearch_list snapshot, which the refresh button fills on a
 * background worker. Results are paged with number buttons in groups of ten, plus previous and
 * next buttons. All paging reads the shared currSearchInfo, currPageNum and searchTotalPage, and
 * bIsSearchFinished blocks new actions while a search runs. Clicking a row or an option button
 * looks the item up in the local SQLite database and opens it in an ItemInfoWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.IO;
using System.Reflection;

namespace RagDoram
{
    public partial class PageSearchAllItemInfo : Page
    {
        /// <summary>
        /// Snapshot from the last refresh. thread_DoWork replaces the whole reference rather than
        /// filling it, and SearchSynchronize reads it as its source.
        /// </summary>
        List<RagItemInfo> AllSearch_list = new List<RagItemInfo>();
        /// <summary>
        /// Filled by SearchRealTime on a pool thread; the grid only ever receives GetRange slices
        /// of it.
        /// </summary>
        List<RagItemInfo> RealTimeSearch_list = new List<RagItemInfo>();
        /// <summary>
        /// Filled by SearchSynchronize from AllSearch_list and sliced into pages the same way as
        /// the real-time list.
        /// </summary>
        List<RagItemInfo> SynchronizationSearch_list = new List<RagItemInfo>();

		/// <summary>
		/// One helper instance serves both the real-time search and the refresh worker.
		/// </summary>
		RagDoramHelper doramHelper = new RagDoramHelper();

        /// <summary>
        /// 1-based number of the page on screen; it stays 0 until the first search finishes.
        /// </summary>
        private int currPageNum; 
        /// <summary>
        /// Number of the first page button in the group that is shown.
        /// </summary>
        private int currPageStartIndex; 
        /// <summary>
        /// Page count, rounded up from the size of the active result list.
        /// </summary>
        private int searchTotalPage; 
        /// <summary>
        /// Used both as rows per page and as buttons per group, so the groups run 1–10, 11–20 and
        /// so on.
        /// </summary>
        private const int PAGE_SIZE = 10;

        /// <summary>
        /// The constructor only builds the XAML tree and resets state; nothing is fetched until
        /// refresh or search is clicked.
        /// </summary>
        public PageSearchAllItemInfo()
        {
            InitializeComponent();
            InitData();
        }

        /// <summary>
        /// Puts the page into its empty state, creates the worker without starting it, and sets up
        /// the image root and database. Exceptions are swallowed so the page still constructs.
        /// </summary>
        public void InitData()
        {            
            try
            {
                buttonPreviousPage.Visibility = System.Windows.Visibility.Hidden;
                buttonNextPage.Visibility = System.Windows.Visibility.Hidden;
                dataGridItemList.ItemsSource = null;

                textBoxItemName.Text = "";

                stackPanelPaging.Children.Clear();

                imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                imageRefresh.Visibility = System.Windows.Visibility.Collapsed;              

                currPageNum = 0;
                currPageStartIndex = 0;

                this.CreateWorkerThread();

                // The trailing backslash lets LoadImages and buttonOptionInfo_Click append
                // "<type>\<id>.png" directly.
                imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\_data\image\";            

                db = new SQLiteWrapHelper(string.Empty);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Only wires the handlers. The worker runs when buttonRefresh_Click calls RunWorkerAsync,
        /// and that handler calls this again if thread is still null.
        /// </summary>
        void CreateWorkerThread()
        {
            try
            {
                thread = new AbortableBackgroundWorker();

                thread.WorkerReportsProgress = true;
                thread.WorkerSupportsCancellation = true;

                thread.DoWork += thread_DoWork;
                thread.ProgressChanged += thread_ProgressChanged;
                thread.RunWorkerCompleted += thread_RunWorkerCompleted;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Cleared only inside btnSearchClickEvent while a search runs; btnPageClickEvent and
        /// repeat searches return early while it is false.
        /// </summary>
        private bool bIsSearchFinished = true;
        /// <summary>
        /// A single instance is reused for every search. The paging handlers read SearchOpType from
        /// it, so changing the combo box without searching again does not change which list they
        /// page.
        /// </summary>
        GlobalRagInfo.SearchInfo currSearchInfo = new GlobalRagInfo.SearchInfo();
        
        /// <summary>
        /// Reads the inputs, rejects searches that cannot run, filters on a pool thread, then shows
        /// page 1 and the first button group. It is async void because it is an event handler, and
        /// the key handlers call it directly.
        /// </summary>
        private async void btnSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {                
                if (!bIsSearchFinished)
                {
                    return;
                }

                currSearchInfo.SearchKeyword = textBoxItemName.Text;
                // The selected server name is turned into an id, which is compared with each
                // item's server id during filtering.
                currSearchInfo.Server = GlobalRagInfo.CheckServerIdFromServerName(comboBoxSelectServer.SelectedValue.ToString());
                currSearchInfo.SearchOpType = GlobalRagInfo.SearchType.NONE;
                currSearchInfo.SearchOption = textBoxItemOption.Text;

                // Only a combo text that contains the real-time label selects a real-time search;
                // every other choice is a synchronized search.
                if (comboBoxSearchOption.SelectedValue.ToString().Contains("실시간 데이터") == true)
                {
                    currSearchInfo.SearchOpType = GlobalRagInfo.SearchType.REAL_TIME_SEARCH;
                }
                else
                {
                    currSearchInfo.SearchOpType = GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH;
                }

                buttonPreviousPage.Visibility = System.Windows.Visibility.Hidden;
                buttonNextPage.Visibility = System.Windows.Visibility.Hidden;

                // Each of these three checks shows a modal message and returns before
                // bIsSearchFinished is cleared: no refresh has succeeded, the snapshot is empty,
                // or a real-time keyword lacks the fixed keyword 의상.
                if (isSynchronization == false && currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    WindowErrorMessage windowMessage = new WindowErrorMessage();
                    windowMessage.ErrorMessage = "동기화를 실행해 주십시오.";
                    windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                    windowMessage.ShowInTaskbar = false;
                    windowMessage.ShowDialog();
                    return;
                }
                else if(AllSearch_list.Count == 0 && currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefresh.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;

                    WindowErrorMessage windowMessage = new WindowErrorMessage();
                    windowMessage.ErrorMessage = "동기화 된 데이터가 없습니다.";
                    windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                    windowMessage.ShowInTaskbar = false;
                    windowMessage.ShowDialog();
                    return;
                }
                else if(currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH &&
                    currSearchInfo.SearchKeyword.IndexOf("의상" , StringComparison.OrdinalIgnoreCase) < 0)
                {
                    WindowErrorMessage windowMessage = new WindowErrorMessage();
                    windowMessage.ErrorMessage = "의상 키워드를 포함하여 검색해 주세요.";
                    windowMessage.SetImaeg("/image/icon/notification.png");
                    windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                    windowMessage.ShowInTaskbar = false;
                    windowMessage.ShowDialog();
                    return;
                }

                // From here until the page is shown, a second search and the page buttons wait;
                // every way out below sets the flag back.
                bIsSearchFinished = false;

                if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                {
                    var result = 0;
                    

                    // The fetch and filtering run off the UI thread. The await resumes on the UI
                    // thread, so the grid and buttons below can be touched, and result is set
                    // through the closure.
                    await Task.Run(() => result = this.SearchRealTime());

                    // SearchRealTime returns 0 only when the helper reports a load error. The flag
                    // is reset here because this path skips the reset at the end.
                    if (result == 0)
                    {
                        bIsSearchFinished = true;
                        WindowErrorMessage windowMessage = new WindowErrorMessage();
                        windowMessage.ErrorMessage = "검색 결과 값이 너무 많습니다." + Environment.NewLine + "검색 범위를 줄여 주세요.";
                        windowMessage.SetImaeg("/image/icon/notification.png");
                        windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                        windowMessage.ShowInTaskbar = false;
                        windowMessage.ShowDialog();
                        return;
                    }
                }
                else if(currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    // Synchronized filtering only reads memory, but it is still moved to a pool
                    // thread like the real-time path.
                    await Task.Run(()=> this.SearchSynchronize());
                }

                // A new search always starts on page 1 of the first button group.
                currPageNum = 1;
                currPageStartIndex = 1;

                dataGridItemList.ItemsSource = null;
                stackPanelPaging.Children.Clear();

                if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                {
                    // Rounds the page count up: 25 results give 2 full pages plus a remainder, so
                    // 3 pages; 20 give 2; 0 give 0.
                    int totalCnt = RealTimeSearch_list.Count;
                    if (totalCnt % PAGE_SIZE == 0)
                    {
                        searchTotalPage = totalCnt / PAGE_SIZE;
                    }
                    else
                    {
                        searchTotalPage = (totalCnt / PAGE_SIZE) + 1;
                    }
                }
                else if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    int totalCnt = SynchronizationSearch_list.Count;
                    if (totalCnt % PAGE_SIZE == 0)
                    {
                        searchTotalPage = totalCnt / PAGE_SIZE;
                    }
                    else
                    {
                        searchTotalPage = (totalCnt / PAGE_SIZE) + 1;
                    }
                }

                if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                {
                    // Shortens the last page. For 7 results, 7 - 0 = 7 < 10, so cnt is 7 and
                    // GetRange(0, 7). With 0 results it becomes GetRange(0, 0), an empty grid.
                    int cnt = PAGE_SIZE;
                    if (cnt > RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                    {
                        cnt = RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                    }

                    dataGridItemList.ItemsSource = RealTimeSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                }
                else if(currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    int cnt = PAGE_SIZE;
                    if (cnt > SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                    {
                        cnt = SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                    }

                    dataGridItemList.ItemsSource = SynchronizationSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                }

                // The first group shows at most PAGE_SIZE buttons: 3 pages give buttons 1–3, and
                // 25 pages give 1–10. With 0 pages the loop from 1 to 0 adds none.
                int pageNum = PAGE_SIZE;
                if (searchTotalPage < PAGE_SIZE)
                {
                    pageNum = searchTotalPage;
                }

                CreatePageButtons(currPageStartIndex, pageNum, currPageNum);

                // Previous and next are shown only when there is more than one group of page
                // buttons.
                if (searchTotalPage > PAGE_SIZE) 
                {
                    buttonPreviousPage.Visibility = System.Windows.Visibility.Visible;
                    buttonNextPage.Visibility = System.Windows.Visibility.Visible;
                }

                bIsSearchFinished = true;
            }
            catch (Exception ex)
            {
                // Resetting the flag here means an exception after it was cleared does not block
                // every later search and page click.
                bIsSearchFinished = true;
            }
        }


        /// <summary>
        /// Runs on a pool thread. It clears and refills RealTimeSearch_list, returns 0 when the
        /// helper reports a load error, and returns 1 in every other case, including a swallowed
        /// exception.
        /// </summary>
        int SearchRealTime()
        {
			try
			{
				bool isLoadFromServerError = false;
				List<RagItemInfo> tempSearchList = new List<RagItemInfo>();
				RealTimeSearch_list.Clear();

				// The false argument here differs from the refresh worker, which passes true with
				// the fixed keyword for all servers.
				tempSearchList = doramHelper.SearchAllItem(currSearchInfo.SearchKeyword, currSearchInfo.Server, false, out isLoadFromServerError);
				if (isLoadFromServerError == true)
				{
					return 0;
				}

				foreach (var item in tempSearchList)
				{
					// Keeps every item when ALL is chosen; otherwise it keeps only items whose
					// server name maps to the chosen id.
					if (currSearchInfo.Server == GlobalRagInfo.RagServerName.ALL || currSearchInfo.Server == GlobalRagInfo.CheckServerIdFromServerName(item.Server))
					{
						// An empty keyword skips the name filter; otherwise the name must contain
						// the keyword, ignoring case.
						if (String.IsNullOrEmpty(currSearchInfo.SearchKeyword) == false && item.ItemName.IndexOf(currSearchInfo.SearchKeyword, StringComparison.OrdinalIgnoreCase) < 0)
						{
							continue;
						}

						// An item passes if any detail line contains the option text. The break
						// adds it at most once. With an empty option, IndexOf returns 0, so any
						// item with at least one detail line passes; an item with no detail lines
						// never passes.
						foreach (var detailItem in item.ItemDetailInfoList)
						{
							if (detailItem.IndexOf(currSearchInfo.SearchOption, StringComparison.OrdinalIgnoreCase) >= 0)
							{
								RealTimeSearch_list.Add(item);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{

			}

            return 1;
        }

        /// <summary>
        /// Applies the same server, name and option filters as SearchRealTime, but to the snapshot
        /// from the last refresh, with no network call or error result.
        /// </summary>
        void SearchSynchronize()
        {
			try
			{
				SynchronizationSearch_list.Clear();

				// Reads whatever list thread_DoWork last assigned; the search handler lets this
				// run only after a refresh has produced a non-empty snapshot.
				foreach (var item in AllSearch_list)
				{
					if (currSearchInfo.Server == GlobalRagInfo.RagServerName.ALL || currSearchInfo.Server == GlobalRagInfo.CheckServerIdFromServerName(item.Server))
					{
						if (String.IsNullOrEmpty(currSearchInfo.SearchKeyword) == false && item.ItemName.IndexOf(currSearchInfo.SearchKeyword, StringComparison.OrdinalIgnoreCase) < 0)
						{
							continue;
						}

						foreach (var detailItem in item.ItemDetailInfoList)
						{
							if (detailItem.IndexOf(currSearchInfo.SearchOption, StringComparison.OrdinalIgnoreCase) >= 0)
							{
								SynchronizationSearch_list.Add(item);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{

			}
        }

        /// <summary>
        /// Enter in the name box runs the same search; the guard inside the search handler drops
        /// presses made while a search runs.
        /// </summary>
        private void keyDownTextBoxEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnSearchClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Enter in the option box starts the same search as Enter in the name box.
        /// </summary>
        private void keyDownTextBoxItemOptionEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnSearchClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Remembers the highlighted page button so the next click can return it to transparent.
        /// </summary>
        private Button btnCurrSelectPage;

        /// <summary>
        /// Shows the page named by the clicked button. For page 3 of 25 results, the start index is
        /// 20 and cnt is 25 - 20 = 5.
        /// </summary>
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The lists are refilled on a worker thread while a search runs.
                if (!bIsSearchFinished)
                {
                    return;
                }

                // The Tag holds the boxed int set in CreatePageButtons, so it unboxes directly to
                // the page number.
                currPageNum = (int)(sender as Button).Tag;


                if (btnCurrSelectPage != null)
                {
                    btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                }
                btnCurrSelectPage = sender as Button;
                btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);

                if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                {
                    int cnt = PAGE_SIZE;
                    if (cnt > RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                    {
                        cnt = RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                    }

                    dataGridItemList.ItemsSource = RealTimeSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                }
                else if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                {
                    int cnt = PAGE_SIZE;
                    if (cnt > SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                    {
                        cnt = SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                    }

                    dataGridItemList.ItemsSource = SynchronizationSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                }

            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Moves to the first page of the previous group. For page 14, 14 % 10 = 4, so (14 / 10) *
        /// 10 = 10, then start 10 - 9 = 1 with buttons 1–10. Page 20 also gives 20 - 10 = 10.
        /// Within the first group, page 7 gives 0 and nothing changes.
        /// </summary>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
				int newStartSearchIndex = 0;
                if (currPageNum % PAGE_SIZE == 0)
                {
                    newStartSearchIndex = currPageNum - PAGE_SIZE;
                }
                else
                {
                    newStartSearchIndex = ((currPageNum / PAGE_SIZE) * PAGE_SIZE);
                }

                if (newStartSearchIndex > 0)
                {
                    currPageStartIndex = newStartSearchIndex - 9;
                    currPageNum = currPageStartIndex;
                    
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                    stackPanelPaging.Children.Clear();


                    if(currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                    {
                        // Every page in an earlier group comes before a later page, so it is full,
                        // and a full PAGE_SIZE range stays inside the list.
                        dataGridItemList.ItemsSource = RealTimeSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE);
                    }
                    else if(currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                    {
                        dataGridItemList.ItemsSource = SynchronizationSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE);
                    }                    

                    // Rebuilds buttons from the group's first page to its last page (for example
                    // 1–10) and highlights the first one.
                    CreatePageButtons(currPageNum, newStartSearchIndex, currPageNum);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Moves to the first page of the next group, if there is one. For page 14, (14 / 10) * 10
        /// + 10 = 20, so with more than 20 pages it jumps to 21. Page 10 gives 10 and jumps to 11.
        /// </summary>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int newStartSearchIndex = 0;
                if (currPageNum % PAGE_SIZE == 0)
                {
                    newStartSearchIndex = currPageNum;
                }
                else
                {
                    newStartSearchIndex = ((currPageNum / PAGE_SIZE) * PAGE_SIZE) + PAGE_SIZE;
                }

                if (searchTotalPage > newStartSearchIndex)
                {
                    // currPageStartIndex is the group start; later searches reset it to 1.
                    currPageStartIndex = newStartSearchIndex + 1;
                    currPageNum = currPageStartIndex;

                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                    stackPanelPaging.Children.Clear();

                    if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.REAL_TIME_SEARCH)
                    {
                        int cnt = PAGE_SIZE;
                        if (cnt > RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                        {
                            cnt = RealTimeSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                        }

                        dataGridItemList.ItemsSource = RealTimeSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                    }
                    else if (currSearchInfo.SearchOpType == GlobalRagInfo.SearchType.SYNCHRONIZATION_SEARCH)
                    {
                        int cnt = PAGE_SIZE;
                        if (cnt > SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE))
                        {
                            cnt = SynchronizationSearch_list.Count - ((currPageNum - 1) * PAGE_SIZE);
                        }

                        dataGridItemList.ItemsSource = SynchronizationSearch_list.GetRange((currPageNum - 1) * PAGE_SIZE, cnt);
                    }
                    

                    // Makes either a full group or one that stops at the last page. With 35 pages
                    // and newStartSearchIndex 20, it shows 21–30; with 25 pages, 25 - 20 = 5 < 10,
                    // so it shows 21–25.
                    if (searchTotalPage - newStartSearchIndex >= PAGE_SIZE)
                    {
                        CreatePageButtons(currPageNum, newStartSearchIndex + PAGE_SIZE, currPageNum);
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

        /// <summary>
        /// Adds one button per page from startIndex to endIndex inclusive and never clears the
        /// panel, so callers clear it first. The button for selectedIndex is highlighted and
        /// becomes btnCurrSelectPage.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; i <= endIndex; i++)
            {
                Button btn = new Button();
                btn.Content = i.ToString();
                // btnPageClickEvent reads the page number back from the Tag as an int.
                btn.Tag = i;

                btn.MinWidth = 25;
                btn.Margin = new Thickness(3, 0, 3, 0);
                
                btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                btn.BorderThickness = new System.Windows.Thickness(0);

                btn.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
                btn.Click += new RoutedEventHandler(btnPageClickEvent);
                stackPanelPaging.Children.Add(btn);

                if (i == selectedIndex)
                {
                    btnCurrSelectPage = btn;
                    btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                }
            }
        }

        private void btnItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
				RagItemInfo selectItem;
                // The clicked button's own row, whether or not the grid has it selected.
                selectItem = (sender as Button).DataContext as RagItemInfo;

                // The item id is the last segment of the image URL without ".png". For example,
                // ".../1234.png" gives "1234", which is then looked up in the local database.
                string[] itemIDArr = selectItem.ItemImageUrl.Split('/');
                string itemID = itemIDArr[itemIDArr.Length - 1];
                itemID = itemID.Replace(".png", "");
                DBItemInfo item = db.SelectItemByItemID(itemID);

                // A null row or one with an empty name counts as missing, and the notification
                // dialog is shown instead.
                if (item != null && string.IsNullOrEmpty(item.ItemName) == false)
                {
                    // LoadImages sets the image on this object, so the window below shows it.
                    LoadImages(ref item);
                    // The detail text has its HTML removed before it is shown.
                    item.ItemDetail = GlobalRagInfo.StripHTML(item.ItemDetail);

                    ItemInfoWindow window = new ItemInfoWindow();
                    window.itemInfo = item;
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    window.ShowInTaskbar = false;
                    window.ShowDialog();
                }
                else
                {
                    WindowErrorMessage windowMessage = new WindowErrorMessage();
                    windowMessage.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다.";
                    windowMessage.SetImaeg("/image/icon/notification.png");
                    windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                    windowMessage.ShowInTaskbar = false;
                    windowMessage.ShowDialog();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds "&lt;imagePrePath&gt;&lt;type as int&gt;\&lt;id&gt;.png"; for example, type 4 and
        /// id 1234 give "...\_data\image\4\1234.png". Any exception while building the image is
        /// swallowed, so the item window opens without a picture.
        /// </summary>
        void LoadImages(ref DBItemInfo item)
        {
            try
            {
                string imagePath = imagePrePath + ((int)item.ItemType).ToString() + "\\" + item.ItemID.ToString() + ".png";
                item.ItemImage = new BitmapImage(new Uri(imagePath));
            }
            catch (Exception ex)
            {

            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Set only by thread_RunWorkerCompleted, and true only after a refresh gave a non-empty
        /// snapshot; synchronized searches are refused while it is false.
        /// </summary>
        private bool isSynchronization = false;
        /// <summary>
        /// Created in InitData and started or stopped by buttonRefresh_Click.
        /// </summary>
        private AbortableBackgroundWorker thread = null;
        private string imagePrePath = "";
        private SQLiteWrapHelper db;

        /// <summary>
        /// Works as a toggle. While the worker is busy, a click stops it and shows the red icon;
        /// otherwise a click shows the loading image and starts a new refresh.
        /// </summary>
        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (thread != null && thread.IsBusy == true)
                {
                    thread.Abort();
                    thread.Dispose();
                    thread.CancelAsync();

                    imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefresh.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;

                    return;
                }

                imageLoading.Visibility = System.Windows.Visibility.Visible;
                imageRefresh.Visibility = System.Windows.Visibility.Collapsed;
                imageRefreshRed.Visibility = Visibility.Collapsed;
               
                // InitData swallows exceptions, so the worker may not exist yet; it is created
                // here before the first run.
                if (thread == null)
                {
                    CreateWorkerThread();
                }
                // Raises thread_DoWork on a pool thread; thread_RunWorkerCompleted follows when it
                // returns.
                thread.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }

    
        /// <summary>
        /// Has three outcomes. A cancel shows the red icon and "-" for the time. An empty snapshot
        /// clears isSynchronization and shows red. Otherwise it sets the flag and shows the normal
        /// icon, and both of those later cases stamp the current time.
        /// </summary>
        private void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                // Dispatcher.Invoke runs the UI changes on the UI thread and waits for them,
                // running directly when already on it.
                this.Dispatcher.Invoke(() =>
                {                    
                    imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefresh.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    textblockTime.Text = "-";

                });

                return;
            }

            // An empty result, as SearchAllItem gives when its first request fails, counts as a
            // failed refresh.
            if (AllSearch_list.Count == 0)
            {
                isSynchronization = false;

                this.Dispatcher.Invoke(() =>
                {
                    imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefresh.Visibility = System.Windows.Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    textblockTime.Text = DateTime.Now.ToString();
                });
               
                return;
            }

            // Set before the icon update, so a search started as soon as the handler returns sees
            // the new snapshot as ready.
            isSynchronization = true;

            this.Dispatcher.Invoke(() =>
            {
                imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                imageRefresh.Visibility = System.Windows.Visibility.Visible;
                imageRefreshRed.Visibility = Visibility.Collapsed;
                textblockTime.Text = DateTime.Now.ToString();
            });
        }

        private void thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int progressPercentage = e.ProgressPercentage;
        }

        /// <summary>
        /// Replaces AllSearch_list with the fixed-keyword results for all servers. The load-error
        /// flag is not checked here; the completion handler judges success by the list's count. If
        /// an exception is swallowed, the previous snapshot stays.
        /// </summary>
        private void thread_DoWork(object sender, DoWorkEventArgs e)
        {
			try
			{
				bool isLoadFromServerError = false;
				AllSearch_list = doramHelper.SearchAllItem("의상", GlobalRagInfo.RagServerName.ALL, true, out isLoadFromServerError);
			}
			catch (Exception ex)
			{

			}
        }


        /// <summary>
        /// The button's content is a TextBlock holding an item name. The name is looked up in the
        /// local database and shown with the same window and missing-data message as btnItem_Click.
        /// </summary>
        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                TextBlock OptionValue = (TextBlock)btn.Content;

                DBItemInfo buttonItem = db.SelectItemByItemName(OptionValue.Text);

                if (buttonItem != null && string.IsNullOrEmpty(buttonItem.ItemName) == false)
                {
                    string imagePath = imagePrePath + ((int)buttonItem.ItemType).ToString() + "\\" + buttonItem.ItemID.ToString() + ".png";
                    // Unlike LoadImages, this checks that the file exists first, so a missing
                    // image leaves ItemImage unset without throwing.
                    if(File.Exists(imagePath))
                        buttonItem.ItemImage = new BitmapImage(new Uri(imagePath));

                    // Strips HTML from the detail text in the same way as btnItem_Click before the
                    // window shows it.
                    buttonItem.ItemDetail = GlobalRagInfo.StripHTML(buttonItem.ItemDetail);

                    ItemInfoWindow window = new ItemInfoWindow();
                    window.itemInfo = buttonItem;
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    window.ShowInTaskbar = false;
                    window.ShowDialog();
                }
                else
                {
                    WindowErrorMessage windowMessage = new WindowErrorMessage();
                    windowMessage.ErrorMessage = "로컬 데이터베이스에 정보가 없습니다."; 
                    windowMessage.SetImaeg("/image/icon/notification.png");
                    windowMessage.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    windowMessage.Owner = System.Windows.Application.Current.MainWindow;
                    windowMessage.ShowInTaskbar = false;
                    windowMessage.ShowDialog();
                }

            }
            catch (Exception ex)
            {

            }
        }
    }
}
