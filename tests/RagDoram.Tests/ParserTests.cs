/*
 * Checks two RagHtmlParser readers on hand-written HTML. The total page count comes from the
 * last-page link's second argument, or is 0 without that link. The deal view reader pulls out the
 * place, the dealer and the option list.
 */
using Xunit;

namespace RagDoram.Tests
{
    public class ParserTests
    {
        [Fact]
        public void ParseTotalPageReadsTheLastPageLinkOrGivesZero()
        {
            RagHtmlParser parser = new RagHtmlParser();

            Assert.Equal(25, parser.ParseTotalPage("<div><a class=\"pageNav_last\" href=\"javascript:CallItemDealList('초코1779556레드0001','25')\">끝</a></div>"));
            Assert.Equal(0, parser.ParseTotalPage("<table class=\"listTypeOfDefault dealList\"><tbody></tbody></table>"));
        }

        [Fact]
        public void ParseDealViewReadsOptionsPlaceAndDealer()
        {
            RagHtmlParser parser = new RagHtmlParser();
            RagDealViewInfo view = parser.ParseDealViewHtml(
                "<table><tr><th>위치</th><th>판매자</th></tr><tr><td>프론테라 (바포메트)</td><td>냥냥</td></tr></table>" +
                "<table><tr><td class=\"listCell\"><ul><li>포링 카드&nbsp;</li><li>루나틱 카드 </li></ul></td></tr></table>");

            // Options come back with the trailing &nbsp; and space trimmed. Without the listCell
            // cell the option list is empty, and with only the place header the dealer is null.
            Assert.Equal(new[] { "포링 카드", "루나틱 카드" }, view.ItemOption);
            Assert.Equal("프론테라 (바포메트)", view.MapServerInfo);
            Assert.Equal("냥냥", view.ShopDealerInfo);

            RagDealViewInfo noCell = parser.ParseDealViewHtml("<table><tr><th>위치</th></tr><tr><td>프론테라</td><td>냥냥</td></tr></table>");
            Assert.Empty(noCell.ItemOption);
            Assert.Null(noCell.ShopDealerInfo);
        }
    }
}
