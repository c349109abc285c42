/*
 * Checks that the status-point and weight rule tables in a temporary database read back exactly as
 * the default rule lists, in the same order and count, even after every default row is inserted
 * twice.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    public class StatusTableTests : IDisposable
    {
        /// <summary>
        /// Each xUnit test gets a new class instance, so every test uses its own random folder.
        /// </summary>
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "ragdoram-" + Guid.NewGuid().ToString("N"), "data.db");

        public void Dispose()
        {
            // Removes the whole folder and its contents, not just the database file.
            Directory.Delete(Path.GetDirectoryName(dbPath), true);
        }

        [Fact]
        public void RuleTablesRoundTripAndARepeatInsertAddsNothing()
        {
            SQLiteWrapHelper db = new SQLiteWrapHelper(dbPath);
            db.CreateStatusPointTable();
            db.CreateStatusPointWeightTable();
            // The second pass repeats every insert, so any stored duplicate adds an element and
            // fails the sequence comparisons below.
            for (int pass = 0; pass < 2; pass++)
            {
                DefaultStatusGainInfos.ForEach(row => db.InsertStatusPointInfo(row));
                DefaultStatusWeightInfos.ForEach(row => db.InsertStatusPointWeightInfo(row));
            }

            Assert.Equal(DefaultStatusGainInfos.Select(r => (r.MinLevelBoundary, r.MaxLevelBoundary, r.StatusPoint)),
                         db.SelectStatusPointInfo().Select(r => (r.MinLevelBoundary, r.MaxLevelBoundary, r.StatusPoint)));
            Assert.Equal(DefaultStatusWeightInfos.Select(r => (r.MinStatusBoundary, r.MaxStatusBoundary, r.StatusPointWeight)),
                         db.SelectStatusPointWeightInfo().Select(r => (r.MinStatusBoundary, r.MaxStatusBoundary, r.StatusPointWeight)));
        }
    }
}
