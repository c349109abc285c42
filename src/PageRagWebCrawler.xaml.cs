/*
 * Crawls item data from a web site category by category on a background worker, stores each item
 * through the database helper, saves its picture, and shows progress and per-type stored counts on
 * this page. The synchronize button copies the checkbox states into bool flags, reads the request
 * delay and starts the worker; clicking it again while the worker runs stops it instead.
 * thread_DoWork passes each enabled category to SaveItemInfo, which pages through the list pages
 * and then fetches, inserts and saves each listed item. Progress messages and completion are
 * queued to the UI thread through the dispatcher, and on completion the counts are re-read from
 * the database. Nearly every method catches and drops its exceptions, so a failure shows only as
 * missing data or unchanged icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageRagWebCrawler.xaml
    /// </summary>
    public partial class PageRagWebCrawler : Page
    {
        HtmlHelper htmlHelper = new HtmlHelper();
        /// <summary>
        /// Shared by the worker thread, which inserts items, and the UI thread, which reads the
        /// counts after a run and at start.
        /// </summary>
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        RagDoramHelper doram = new RagDoramHelper();
        /// <summary>
        /// Replaced by CreateWorkerThread during InitData, so the instance created here never gets
        /// the handlers attached.
        /// </summary>
        AbortableBackgroundWorker thread = new AbortableBackgroundWorker();

        /// <summary>
        /// Total stored items of every type from the last RefreshCurrentDatabaseCountInfo; InitData
        /// uses it to choose which icon to show.
        /// </summary>
        private int localInfoCount = 0;

        // 동기화 시 어떤 아이템 타입의 정보를 받아와 갱신할지 여부
        private bool bWeapon = true;
        /// <summary>
        /// Written on the UI thread just before RunWorkerAsync and read only by thread_DoWork, so
        /// they stay fixed for one run.
        /// </summary>
        private bool bDefense = true;
        private bool bCloth = true;
        private bool bShadow = true;
        private bool bCard = true;
        private bool bConsume = true;
        private bool bEtc = true;

        /// <summary>
        /// Milliseconds slept after each item, whether the item succeeded or failed; with the
        /// default of 100, a category of 500 items spends at least 50 seconds sleeping.
        /// </summary>
        private int webRequestTimeInterval = 100;

        public PageRagWebCrawler()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because InitData sets the visibility of named
            // elements from the XAML.
            InitData();
        }

        public void InitData()
        {
            try {
                // 현재 저장된 정보 갯수
                RefreshCurrentDatabaseCountInfo();

                // An empty database shows the red refresh icon and a non-empty one shows the
                // normal icon; the loading icon is hidden in both cases.
                if (localInfoCount > 0) {
                    imageRefresh.Visibility = Visibility.Visible;
                    imageRefreshRed.Visibility = Visibility.Collapsed;
                    imageLoading.Visibility = Visibility.Collapsed;
                } else {
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    imageLoading.Visibility = Visibility.Collapsed;
                }

                this.CreateWorkerThread();
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// Builds a fresh worker with progress reporting and cancellation enabled and attaches the
        /// DoWork, ProgressChanged and RunWorkerCompleted handlers to it, so the handlers are
        /// attached once per instance.
        /// </summary>
        private void CreateWorkerThread()
        {
            try {
                this.thread = new AbortableBackgroundWorker();
                this.thread.WorkerReportsProgress = true;
                this.thread.WorkerSupportsCancellation = true;
                this.thread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.thread_DoWork);
                this.thread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.thread_ProgressChanged);
                this.thread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.thread_RunWorkerCompleted);
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// Walks every list page of one category, then fetches each listed item's detail page,
        /// stores it in the database and saves its picture. A failed item is skipped alone; a
        /// failed list page ends the category silently, so items already inserted stay.
        /// </summary>
        public void SaveItemInfo(string strMainUrl)
        {
            try {
                // 파싱 준비
                string strHtml = string.Empty;
                List<DBItemInfo> itemList = new List<DBItemInfo>();
                DBItemInfo itemInfo = new DBItemInfo();
                RagHtmlParser parser = new RagHtmlParser();
                // The page number is appended as text to the category URL, so page 3 requests
                // strMainUrl + "3"; the URL must therefore end exactly where the page number
                // belongs.
                int nPage = 1;

                // The loop has no upper page limit; it ends only when a list page parses to null
                // or an empty list, or when reading a list page throws.
                while (true) {
                    // 해당 타입의 페이지별 정보 파싱
                    htmlHelper.SetHtmlInfo(strMainUrl + nPage.ToString(), HttpRequestType.HTTP_REQUEST_TYPE_GET, System.Text.Encoding.GetEncoding("UTF-8"));
                    strHtml = htmlHelper.ReadHtml();
                    // A null or empty result here is the only normal way out of the paging loop.
                    itemList = parser.ParseItemInfoListPage(strHtml);

                    // 내역이 없으면 탈출
                    if (itemList == null || itemList.Count == 0) break;

                    // 아이템 정보 파싱 결과 리스트 저장 설정 
                    foreach (DBItemInfo info in itemList) {
                        // A failed item is skipped on its own; the rest of the category goes on.
                        try {
                            // 해당 아이템에 대한 개별 페이지 주소에 대한 html 파싱
                            htmlHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" + Convert.ToInt32(info.ItemType) + "&ID=" + info.ItemID, HttpRequestType.HTTP_REQUEST_TYPE_GET, System.Text.Encoding.GetEncoding("UTF-8"));
                            strHtml = htmlHelper.ReadHtml();
                            // After parsing, the item is inserted and its picture is written as a
                            // PNG to _data\image\<type number>\<ItemID>.png under the entry
                            // assembly's folder; if the insert throws, no picture is saved for
                            // that item.
                            itemInfo = parser.ParseItemInfoPage(strHtml, info);

                            // DB에 저장
                            db.InsertItem(itemInfo);

                            // 이미지 저장
                            doram.SaveImage(itemInfo.ItemImageUrl, Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "_data\\image", Convert.ToInt32(itemInfo.ItemType).ToString()) + "\\" + itemInfo.ItemID + ".png", ImageFormat.Png);
                        } catch (Exception e) {
                        }

                        // 요청 대기 시간만큼 대기
                        Thread.Sleep(this.webRequestTimeInterval);
                    }

                    // 다음 페이지
                    nPage++;
                }
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// Each GetAll method passes one category's list URL from GlobalRagInfo to SaveItemInfo,
        /// which already catches its own exceptions.
        /// </summary>
        public void GetAllWeaponItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemWeaponUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        public void GetAllDefenseItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemDefenseUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        public void GetAllClothItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemClothUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        public void GetAllShadowItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemShadowUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        public void GetAllCardItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemCardUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// The consume category is read from ItemConsumptionUrlString.
        /// </summary>
        public void GetAllConsumeItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemConsumptionUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// The etc category is read from ItemGeneralUrlString.
        /// </summary>
        public void GetAllEtcItemInfo()
        {
            try {
                SaveItemInfo(GlobalRagInfo.ItemGeneralUrlString);
            } catch (Exception e) {
            } finally {
            }
        }

        /// <summary>
        /// Works as a toggle: while the worker is busy a click stops it, and otherwise a click
        /// reads the options and starts a new run.
        /// </summary>
        private void buttonSynchronize_Click(object sender, RoutedEventArgs e)
        {
            try {
                // 워커 스레드 새로 만들기
                if (this.thread == null) this.CreateWorkerThread();

                // 워커 스레드 작업중이면 중지 하고 틀 초기화, 끝났으면 작업 수행
                if (this.thread.IsBusy) {
                    // Stopping shows the red icon right away, before the worker's completion
                    // handler runs.
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    imageLoading.Visibility = Visibility.Collapsed;

                    // 스레드 중지
                    this.thread.Abort();
                    this.thread.Dispose();
                    this.thread.CancelAsync();
                } else {
                    // 체크한 아이템만 수집하도록 처리
                    if (true == chkbox_weapon.IsChecked) bWeapon = true; else bWeapon = false;
                    // IsChecked is a nullable bool, so comparing it with true turns an
                    // indeterminate checkbox into false, the same as an unchecked one.
                    if (true == chkbox_defense.IsChecked) bDefense = true; else bDefense = false;
                    if (true == chkbox_cloth.IsChecked) bCloth = true; else bCloth = false;
                    if (true == chkbox_shadow.IsChecked) bShadow = true; else bShadow = false;
                    if (true == chkbox_card.IsChecked) bCard = true; else bCard = false;
                    if (true == chkbox_consume.IsChecked) bConsume = true; else bConsume = false;
                    if (true == chkbox_etc.IsChecked) bEtc = true; else bEtc = false;

                    // 웹서버 요청 대기 시간 체크
                    if (string.IsNullOrEmpty(textbox_request_time.Text)) {
                        // An empty box gets the default written back into it, and that text is
                        // then converted below like typed input.
                        textbox_request_time.Text = "100";
                    } else {
                        // 숫자인지 체크
                        if (GlobalRagInfo.IsNumeric(textbox_request_time.Text) == false) {
                            // 처리
                            WindowErrorMessage newDlg = new WindowErrorMessage();
                            // Non-numeric input shows a modal message and returns before the
                            // worker starts; the category flags have already been updated, but the
                            // icons stay as they were.
                            newDlg.ErrorMessage = "숫자를 입력해주세요.";
                            newDlg.SetImaeg("/image/icon/notification.png");
                            newDlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                            newDlg.Owner = App.Current.MainWindow;
                            newDlg.ShowInTaskbar = false;
                            newDlg.ShowDialog();
                            return;
                        }
                    }

                    // 요청 대기 시간 받아오기
                    try {
                        // If the conversion still throws, for example on a number too large for
                        // int, the delay falls back to 100 ms.
                        this.webRequestTimeInterval = Convert.ToInt32(textbox_request_time.Text);
                    } catch (Exception exp) {
                        this.webRequestTimeInterval = 100;
                    }

                    // 버튼 바꾸기
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Collapsed;
                    // The loading icon stays visible until thread_RunWorkerCompleted switches the
                    // icons back.
                    imageLoading.Visibility = Visibility.Visible;

                    // 워커 스레드 시작
                    this.thread.RunWorkerAsync();
                }
            } catch (Exception exp) {
            } finally {
            }
        }

        /// <summary>
        /// Raised when the work ends or is cancelled; the UI changes are queued on the list view's
        /// dispatcher.
        /// </summary>
        void thread_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try {
                this.listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {

                    // 스레드 작업 종료
                    if (e.Cancelled) {
                        // A cancelled run leaves the red icon showing, the same state as a stop
                        // click.
                        imageRefresh.Visibility = Visibility.Collapsed;
                        imageRefreshRed.Visibility = Visibility.Visible;
                        imageLoading.Visibility = Visibility.Collapsed;

                        // 스레드 중지
                        this.thread.Abort();
                        this.thread.Dispose();
                        this.thread.CancelAsync();
                    } else {
                        // A normal finish restores the plain refresh icon, even if some categories
                        // inserted nothing.
                        imageRefresh.Visibility = Visibility.Visible;
                        imageRefreshRed.Visibility = Visibility.Collapsed;
                        imageLoading.Visibility = Visibility.Collapsed;
                    }
                    
                    // Runs in both branches, so items inserted before a stop still appear in the
                    // counts.
                    RefreshCurrentDatabaseCountInfo();

                }
                ));
            } catch (Exception exp) {
            } finally {
            }
        }

        /// <summary>
        /// Progress reports only carry messages; the percentage is ignored and UserState text is
        /// appended as a new row.
        /// </summary>
        void thread_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try {
                this.listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {

                    // ListBox 처리
                    if (null != e.UserState) {
                        this.listviewExtraInfo.Items.Add(e.UserState.ToString());
                        // Moves to the last row, scrolls it into view and selects it, so the
                        // newest message stays visible.
                        if (false == this.listviewExtraInfo.Items.IsEmpty) {
                            this.listviewExtraInfo.Items.MoveCurrentToLast();
                            this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                            this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                        }
                    }
                }
                ));
            } catch (Exception exp) {
            } finally {
            }
        }

        /// <summary>
        /// Runs on the worker thread and calls the category methods in a fixed order: weapon,
        /// defense, cloth, shadow, card, consume, etc.
        /// </summary>
        void thread_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try {
                // This local variable hides the field, so reports go to the worker that raised the
                // event.
                AbortableBackgroundWorker thread = (AbortableBackgroundWorker)sender;
                // The numbers passed to ReportProgress count steps (0, then 1 to 14 in start and
                // end pairs) rather than percentages.
                thread.ReportProgress(0, "[" + DateTime.Now.ToString() + "]" + " 동기화 작업 시작");

                if (this.bWeapon) {
                    // 무기 아이템 정보 가져오기
                    thread.ReportProgress(1, "[" + DateTime.Now.ToString() + "]" + " 무기 아이템 정보 수집 시작");
                    GetAllWeaponItemInfo();
                    thread.ReportProgress(2, "[" + DateTime.Now.ToString() + "]" + " 무기 아이템 정보 수집 완료");
                }

                if (this.bDefense) {
                    // 방어구 아이템 정보 가져오기
                    thread.ReportProgress(3, "[" + DateTime.Now.ToString() + "]" + " 방어구 아이템 정보 수집 시작");
                    GetAllDefenseItemInfo();
                    thread.ReportProgress(4, "[" + DateTime.Now.ToString() + "]" + " 방어구 아이템 정보 수집 완료");
                }

                if (this.bCloth) {
                    // 의상 아이템 정보 가져오기
                    thread.ReportProgress(5, "[" + DateTime.Now.ToString() + "]" + " 의상 아이템 정보 수집 시작");
                    GetAllClothItemInfo();
                    thread.ReportProgress(6, "[" + DateTime.Now.ToString() + "]" + " 의상 아이템 정보 수집 완료");
                }

                if (this.bShadow) {
                    // 쉐도우 아이템 정보 가져오기
                    thread.ReportProgress(7, "[" + DateTime.Now.ToString() + "]" + " 쉐도우 아이템 정보 수집 시작");
                    GetAllShadowItemInfo();
                    thread.ReportProgress(8, "[" + DateTime.Now.ToString() + "]" + " 쉐도우 아이템 정보 수집 완료");
                }

                if (this.bCard) {
                    // 카드 아이템 정보 가져오기
                    thread.ReportProgress(9, "[" + DateTime.Now.ToString() + "]" + " 카드 아이템 정보 수집 시작");
                    GetAllCardItemInfo();
                    thread.ReportProgress(10, "[" + DateTime.Now.ToString() + "]" + " 카드 아이템 정보 수집 완료");
                }

                if (this.bConsume) {
                    // 소비 아이템 정보 가져오기
                    thread.ReportProgress(11, "[" + DateTime.Now.ToString() + "]" + " 소비 아이템 정보 수집 시작");
                    GetAllConsumeItemInfo();
                    thread.ReportProgress(12, "[" + DateTime.Now.ToString() + "]" + " 소비 아이템 정보 수집 완료");
                }

                if (this.bEtc) {
                    // 기타 아이템 정보 가져오기
                    thread.ReportProgress(13, "[" + DateTime.Now.ToString() + "]" + " 기타 아이템 정보 수집 시작");
                    GetAllEtcItemInfo();
                    thread.ReportProgress(14, "[" + DateTime.Now.ToString() + "]" + " 기타 아이템 정보 수집 완료");
                }

                // Reported even when every category was unchecked or produced nothing, since
                // SaveItemInfo never reports failures.
                thread.ReportProgress(0, "[" + DateTime.Now.ToString() + "]" + " 동기화 작업 완료");
            } catch (Exception exp) {
            } finally {
            }
        }

        /// <summary>
        /// Runs on the UI thread, from InitData and from the completion handler's dispatcher call,
        /// because it writes to text blocks.
        /// </summary>
        private void RefreshCurrentDatabaseCountInfo()
        {
            try {
                // The ALL total also updates localInfoCount, which InitData reads right after.
                localInfoCount = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.ALL);
                this.textblock_data_count.Text = localInfoCount.ToString();

                // Each type is counted with its own query, so one refresh makes eight count
                // queries in all.
                this.dataCountCard.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CARD).ToString();
                this.dataCountCloth.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CLOTH).ToString();
                this.dataCountConsume.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CONSUMPTION).ToString();
                this.dataCountDefense.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.DEFENSE).ToString();
                this.dataCountEtc.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.ETC).ToString();
                this.dataCountShadow.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.SHADOW).ToString();
                this.dataCountWeapon.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.WEAPON).ToString();
            } catch (Exception exp) {
            } finally {
            }
        }
    }
}
