/*
 * Drives HtmlHelper and RagDoramHelper over HTTP against the site fixture. It covers page reads, a
 * missing page raising WebException, the per-level class bonus rows, an item search's total page
 * count, and the all-pages search giving up on a large result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    [Collection("site")]
    public class SiteHttpTests
    {
        [Fact]
        public void ReadHtmlReturnsThePageAndThrowsOnNotFound()
        {
            HtmlHelper helper = new HtmlHelper();
            helper.SetHtmlInfo(ItemCardUrlString + "1", HttpRequestType.HTTP_REQUEST_TYPE_GET, Encoding.UTF8);
            Assert.Contains("포링 카드", helper.ReadHtml());

            helper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/nothing.asp", HttpRequestType.HTTP_REQUEST_TYPE_GET, Encoding.UTF8);
            Assert.Throws<WebException>(() => helper.ReadHtml());
        }

        [Fact]
        public void GetClassInfoReadsOneRowPerBaseLevel()
        {
            List<JobLevelStatusWeightInfo> rows = new RagDoramHelper().GetClassInfo("http://gpk.gnjoy.com/seriescalc.asp?temp=ro&gl=4218", CLASS_INFO.CLASS_SUMMONER);

            Assert.Equal(8, rows.Count);
            Assert.All(rows, row => Assert.Equal(4218, row.ClassType));
            JobLevelStatusWeightInfo last = rows[7];
            // The last of eight rows is base level 8, followed by its six stat bonuses in STR,
            // AGI, VIT, INT, DEX, LUK order.
            Assert.Equal(new[] { 8, 1, 1, 1, 2, 1, 1 }, new[] { last.BaseLevel, last.statusStr, last.statusAgi, last.statusVit, last.statusInt, last.statusDex, last.statusLuk });
        }

        // The rows themselves are parsed by ParseSearchHtml, which needs WPF and System.Drawing and
        // cannot load on Linux; the page count is read before it, so it is checked here.
        [Fact]
        public void SearchItemOnePageReportsTheTotalPageCount()
        {
            int totalPage = 0;
            new RagDoramHelper().SearchItemOnePage("의상", 0, RagServerName.ALL, ref totalPage);

            Assert.Equal(12, totalPage);
        }

        [Fact]
        public void SearchAllItemStopsBeforeLoadingMoreThanTenPages()
        {
            bool isAllSearchCancel;
            List<RagItemInfo> result = new RagDoramHelper().SearchAllItem("의상", RagServerName.ALL, false, out isAllSearchCancel);

            // The same keyword spans 12 pages, as the test above shows, which is over ten. So
            // SearchAllItem sets the cancel flag and returns an empty list instead of loading
            // them.
            Assert.True(isAllSearchCancel);
            Assert.Empty(result);
        }
    }
}
