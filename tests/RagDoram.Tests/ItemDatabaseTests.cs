using System;
using System.IO;
using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    public class ItemDatabaseTests : IDisposable
    {
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "ragdoram-" + Guid.NewGuid().ToString("N"), "data.db");

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(dbPath), true);
        }

        [Fact]
        public void InsertedItemIsFoundByIdAndByName()
        {
            SQLiteWrapHelper db = new SQLiteWrapHelper(dbPath);
            DBItemInfo item = new DBItemInfo();
            item.ItemID = 2301;
            item.ItemType = ITEM_TYPE.DEFENSE;
            item.ItemName = "코튼 셔츠";
            item.ItemWeight = "10";

            Assert.True(db.InsertItem(item));

            DBItemInfo byId = db.SelectItemByItemID("2301");
            Assert.Equal("코튼 셔츠", byId.ItemName);
            Assert.Equal(ITEM_TYPE.DEFENSE, byId.ItemType);
            Assert.Equal("10", byId.ItemWeight);
            Assert.Equal(2301, db.SelectItemByItemName("코튼 셔츠").ItemID);
        }
    }
}
