/*
 * Runs the item and job-level sync steps against the site collection's fixture and stores the
 * results in a SQLite file, then checks what the database counts and finds. Each test instance
 * gets its own database path in a GUID-named temporary folder, and Dispose deletes that folder
 * with all its contents. SyncCategory pages through a category list until a page parses to no
 * items, fetching and inserting each listed item's detail page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    [Collection("site")]
    public class ItemDatabaseTests : IDisposable
    {
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "ragdoram-" + Guid.NewGuid().ToString("N"), "data.db");
        private readonly SQLiteWrapHelper db;

        public ItemDatabaseTests()
        {
            db = new SQLiteWrapHelper(dbPath);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(dbPath), true);
        }

        /// <summary>
        /// The steps of PageRagWebCrawler.SaveItemInfo for one category, less the picture
        /// (SaveImage needs System.Drawing, which does not load on Linux).
        /// </summary>
        private List<DBItemInfo> SyncCategory(string listUrl)
        {
            HtmlHelper htmlHelper = new HtmlHelper();
            RagHtmlParser parser = new RagHtmlParser();
            List<DBItemInfo> stored = new List<DBItemInfo>();
            // No upper bound: the loop ends only when a list page parses to null or to no rows,
            // which happens once the page number passes the last page.
            for (int nPage = 1; ; nPage++)
            {
                htmlHelper.SetHtmlInfo(listUrl + nPage.ToString(), HttpRequestType.HTTP_REQUEST_TYPE_GET, Encoding.UTF8);
                List<DBItemInfo> itemList = parser.ParseItemInfoListPage(htmlHelper.ReadHtml());
                if (itemList == null || itemList.Count == 0) break;

                foreach (DBItemInfo info in itemList)
                {
                    // The detail query pairs the numeric item type with the item id, the same pair
                    // the list page links carry.
                    htmlHelper.SetHtmlInfo(ItemSpecificInfo + "itemSeq=" + Convert.ToInt32(info.ItemType) + "&ID=" + info.ItemID, HttpRequestType.HTTP_REQUEST_TYPE_GET, Encoding.UTF8);
                    DBItemInfo itemInfo = parser.ParseItemInfoPage(htmlHelper.ReadHtml(), info);
                    Assert.True(db.InsertItem(itemInfo));
                    stored.Add(itemInfo);
                }
            }
            return stored;
        }

        [Fact]
        public void SyncStoresEveryListedItemWithItsDetails()
        {
            SyncCategory(ItemWeaponUrlString);
            List<DBItemInfo> cards = SyncCategory(ItemCardUrlString);

            // Three weapons and three cards make six under ALL, which counts every type. The cloth
            // category was never synced, so it counts 0.
            Assert.Equal(3, db.SelectAllItemCount(ITEM_TYPE.WEAPON));
            Assert.Equal(3, db.SelectAllItemCount(ITEM_TYPE.CARD));
            Assert.Equal(0, db.SelectAllItemCount(ITEM_TYPE.CLOTH));
            Assert.Equal(6, db.SelectAllItemCount(ITEM_TYPE.ALL));

            DBItemInfo sword = db.SelectItemByItemID("1101");
            Assert.Equal("소드", sword.ItemName);
            Assert.Equal(ITEM_TYPE.WEAPON, sword.ItemType);
            Assert.Equal("한손검", sword.ItemCategory);
            Assert.Equal("50", sword.ItemWeight);
            // Drop monsters are kept as one string, each name followed by a semicolon.
            Assert.Equal("포링;루나틱;", sword.DropMonsterList);
            Assert.Equal("http://ro.gnjoy.com/images/item/1101.png", sword.ItemImageUrl);

            // Inserting an item whose id is already stored returns false and leaves the total at
            // six.
            Assert.False(db.InsertItem(cards[0]));
            Assert.Equal(6, db.SelectAllItemCount(ITEM_TYPE.ALL));
        }

        /// <summary>
        /// The sync page stops its worker with Abort, also from the completion handler of a run
        /// that has already ended; Thread.Abort throws on .NET 10, so any abort shows here.
        /// </summary>
        [Fact]
        public void StoppingAnEndedSyncAbortsNoThread()
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            ManualResetEventSlim ended = new ManualResetEventSlim();
            worker.RunWorkerCompleted += (sender, e) => ended.Set();
            worker.RunWorkerAsync();

            Assert.True(ended.Wait(10000));
            // The worker has no DoWork handler, so it ends at once; after waiting up to ten
            // seconds for that, Abort on the ended worker must not throw.
            worker.Abort();
        }

        // SelectItemByPaging maps its rows into DBItemInfo through a JSON round-trip, which
        // reflects over the BitmapImage property and cannot run on Linux; only the count that
        // PageItemInfo pages by is checked here.
        [Fact]
        public void ItemCountMatchesTheKeyword()
        {
            SyncCategory(ItemCardUrlString);

            // An empty keyword counts all three cards. The keyword matches part of a name, so 포링
            // finds one card and 소드, a weapon name, finds none.
            Assert.Equal(3, db.SelectItemCount(""));
            Assert.Equal(1, db.SelectItemCount("포링"));
            Assert.Equal(0, db.SelectItemCount("소드"));
        }

        [Fact]
        public void LookupsFindAStoredItemAndGiveAnEmptyOneOtherwise()
        {
            DBItemInfo item = new DBItemInfo();
            item.ItemID = 2301;
            item.ItemType = ITEM_TYPE.DEFENSE;
            item.ItemName = "코튼 셔츠";
            Assert.True(db.InsertItem(item));

            Assert.Equal("코튼 셔츠", db.SelectItemByItemID("2301").ItemName);
            Assert.Equal(ITEM_TYPE.DEFENSE, db.SelectItemByItemID("2301").ItemType);
            Assert.Equal(2301, db.SelectItemByItemName("코튼 셔츠").ItemID);
            // A missed lookup gives an empty DBItemInfo rather than null. Name lookup needs the
            // whole name, so 코튼 alone finds nothing.
            Assert.Null(db.SelectItemByItemID("2302").ItemName);
            Assert.Null(db.SelectItemByItemName("코튼").ItemName);
        }

        [Fact]
        public void JobLevelImportStoresEachRowOnce()
        {
            db.CreateJobLevelStatusWeightTable();
            List<JobLevelStatusWeightInfo> rows = new RagDoramHelper().GetClassInfo("http://gpk.gnjoy.com/seriescalc.asp?temp=ro&gl=4218", CLASS_INFO.CLASS_SUMMONER);

            Assert.NotEmpty(rows);
            // Each row inserts one record the first time. Inserting the same rows again returns 0
            // each time, and the count is unchanged.
            rows.ForEach(row => Assert.Equal(1, db.InsertJobLevelStatusWeightInfo(row)));
            Assert.Equal(rows.Count, db.SelectJobLevelStatusWeightCount(CLASS_INFO.CLASS_SUMMONER));

            rows.ForEach(row => Assert.Equal(0, db.InsertJobLevelStatusWeightInfo(row)));
            Assert.Equal(rows.Count, db.SelectJobLevelStatusWeightCount(CLASS_INFO.CLASS_SUMMONER));
        }
    }
}
