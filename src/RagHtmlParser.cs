/*
 * Turns HTML pages into model objects with HtmlAgilityPack. It handles trade search rows as
 * RagItemInfo entries, a deal detail page as a RagDealViewInfo, the pager as a last page number,
 * item list and item detail pages as DBItemInfo, and a class stat table as per-level stat rows.
 * Each parse method loads its own HtmlDocument from the given string and keeps no state between
 * calls, so they can be called in any order. ParseSearchHtml also downloads each row's item image
 * and passes it to Convert, which wraps it as a frozen WPF BitmapImage. Four parse methods swallow
 * exceptions and return what they gathered; ParseDealViewHtml and ParseTotalPage let them reach
 * the caller.
 */
using HtmlAgilityPack;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;
using System.IO;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using static GlobalRagInfo;

namespace RagDoram
{
    class RagHtmlParser
    {        
        public RagHtmlParser()
        {

        }

        // 검색결과 해석
        public List<RagItemInfo> ParseSearchHtml(string html)
        {
            // Each row of the deal table's body becomes one RagItemInfo, in page order. A row that
            // lacks a required cell (server, quantity, price with its span, a shop cell, an item
            // link with an image) throws inside the per-row try and is left out, while the other
            // rows are still returned.
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(html);

            // A page without the deal table, or with an empty body, gives no rows and an empty
            // list.
            HtmlNodeCollection listCollection = htmlDoc.DocumentNode.SelectSingleNode("//table[@class='listTypeOfDefault dealList']//tbody")?.SelectNodes("./tr") ?? new HtmlNodeCollection(null);

            List<RagItemInfo> copyedItemInfoList = new List<RagItemInfo>();

            foreach (HtmlNode node in listCollection)
            {
                try
                {
                    // The item is added to the list only after every field is filled, so a row
                    // that fails midway never appears half-built.
                    RagItemInfo ragItemInfo = new RagItemInfo();
                    // The server name is the row's first cell without a class attribute, and
                    // ServerEnum is then derived from that text by GlobalRagInfo.
                    ragItemInfo.Server = node.SelectSingleNode("./td[not(@class)]").InnerText;
                    ragItemInfo.ServerEnum = GlobalRagInfo.CheckServerIdFromServerName(ragItemInfo.Server);
                    ragItemInfo.ItemQuantity = node.SelectSingleNode("./td[@class='quantity']").InnerText;
                    ragItemInfo.ItemPrice = node.SelectSingleNode("./td[@class='price']").InnerText;
                    // The price cell's span carries a class naming the price level. A missing
                    // class gives an empty string, but a missing span makes the call on null throw
                    // and drops the row.
                    ragItemInfo.ItemPriceLevel = node.SelectSingleNode("./td[@class='price']//span").GetAttributeValue("class", "");

                    // 구입?
                    HtmlNode buyItemNode = node.SelectSingleNode("./td[@class='shop buy']");
                    // A non-empty buy cell marks a buy offer. Otherwise the row must have a sale
                    // cell, so an empty buy cell counts the same as a missing one.
                    if(buyItemNode != null && !string.IsNullOrEmpty(buyItemNode.InnerText))
                    {
                        ragItemInfo.ShopName = buyItemNode.InnerText;
                        ragItemInfo.IsBuyItem = true;
                    }
                    else
                    {
                        // 판매?
                        ragItemInfo.ShopName = node.SelectSingleNode("./td[@class='shop sale']").InnerText;
                        ragItemInfo.IsBuyItem = false;
                    }                    


                    // onclick 의 CallItemDealView(...) 인자에서 ssi를 추출합니다.
                    HtmlNode ssiNode = node.SelectSingleNode("./td[@class='item']//a");
                    // The arguments are taken by position from the end, so extra leading arguments
                    // don't shift them. For onclick javascript:CallItemDealView(a,b,c,d) the
                    // pieces are a, b, c and d), giving ShopMapId b and SSI c without its quotes.
                    // Fewer than three pieces throws and skips the row.
                    string[] arrStr = ssiNode.GetAttributeValue("onclick", "").Replace("javascript:CallItemDealView(", "").Split(',');

                    ragItemInfo.ShopMapId = arrStr[arrStr.Length - 3];
                    ragItemInfo.SSI = arrStr[arrStr.Length - 2].Replace("'", "");
                    ragItemInfo.ItemImageUrl = ssiNode.SelectSingleNode("./img").GetAttributeValue("src", "");          

                    // 기본 이미지
                    System.Drawing.Bitmap bitmapItemImg = null;
                    // Image download failures never drop the row. The item URL is tried first,
                    // then GlobalRagInfo.DefaultImageUrl, and if both fail ItemImage stays null
                    // while the row is still added.
                    try
                    {
                        using (System.Net.WebClient wcImg = new System.Net.WebClient())
                        {
                            // ServicePointManager.SecurityProtocol is process-wide, so this
                            // assignment applies TLS 1.2 to every later ServicePointManager-based
                            // connection in the process, not just this download.
                            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                            // The downloaded Bitmap is disposed as soon as this block ends, which
                            // works because Convert has already copied it into its own
                            // MemoryStream. If the decoded image is not a Bitmap, the as-cast
                            // gives null, Convert throws, and control moves to the fallback.
                            using (Stream imgStream = wcImg.OpenRead(ragItemInfo.ItemImageUrl))
                            using (bitmapItemImg = System.Drawing.Image.FromStream(imgStream) as Bitmap)
                            {
                                ragItemInfo.ItemImage = Convert(bitmapItemImg);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The fallback repeats the same steps with the default image, and its own
                        // failure is swallowed.
                        try
                        {
                            // 기본값이 이상 할테니까.
                            using (System.Net.WebClient wcImg = new System.Net.WebClient())
                            {
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                                using (Stream imgStream = wcImg.OpenRead(GlobalRagInfo.DefaultImageUrl))
                                using (bitmapItemImg = System.Drawing.Image.FromStream(imgStream) as Bitmap)
                                {
                                    ragItemInfo.ItemImage = Convert(bitmapItemImg);
                                }
                            }
                        }
                        catch (Exception ex2)
                        {

                        }
                    }

                    // The name comes from the image's alt text, so an image without alt gives an
                    // empty name rather than skipping the row.
                    ragItemInfo.ItemName = ssiNode.SelectSingleNode("./img").GetAttributeValue("alt", "");
                    copyedItemInfoList.Add(ragItemInfo);
                }
                catch (Exception ex)
                {

                }
            } 




            return copyedItemInfoList;
        }

        /// <summary>
        /// Reads a deal detail page: option lines from every listCell cell, plus the map/server and
        /// dealer texts from the row matched by //table[1]//tr[2]. Nothing is caught here.
        /// </summary>
        public RagDealViewInfo ParseDealViewHtml(string html)
        {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(html);

            RagDealViewInfo dealViewInfo = new RagDealViewInfo();
            ObservableCollection<string> addOptionList = new ObservableCollection<string>();

            string strTemp;

            // Options from all matching cells go into one flat list in document order.
            HtmlNodeCollection detailCollection = htmlDoc.DocumentNode.SelectNodes("//td[@class='listCell']");

            if (detailCollection != null)
            {
                foreach (HtmlNode collectionNode in detailCollection)
                {
                    // 옵션정보
                    HtmlNodeCollection optionCollection = collectionNode.SelectNodes("./ul//li");

                    if (optionCollection != null)
                    {
                        foreach (HtmlNode node in optionCollection)
                        {
                            // InnerText keeps entities as written, so a literal &nbsp; is removed
                            // by hand, and then at most one trailing space is trimmed. For
                            // example, 'Slot 1&nbsp; ' becomes 'Slot 1 ' and then 'Slot 1'.
                            strTemp = node.InnerText.Replace("&nbsp;", "");

                            if (strTemp.EndsWith(" "))
                            {
                                strTemp = strTemp.Substring(0, strTemp.Length - 1);
                            }

                            addOptionList.Add(strTemp);
                        }
                    }
                }

                // 테이블 서버 위치
                HtmlNodeCollection addInfoCollection = htmlDoc.DocumentNode.SelectSingleNode("//table[1]//tr[2]").SelectNodes("./td");
                // Only the first two cells are used: index 0 is the map and server text, and index
                // 1 the dealer text. Further cells are ignored.
                for (int i = 0; i < addInfoCollection.Count; i++)
                {
                    if (i == 0)
                    {
                        dealViewInfo.MapServerInfo = addInfoCollection[i].InnerText;
                    }

                    // 딜러
                    if (i == 1)
                    {
                        dealViewInfo.ShopDealerInfo = addInfoCollection[i].InnerText;
                    }
                 
                }
            }

            // The option list is assigned even when empty, so ItemOption is not null after this
            // method.
            dealViewInfo.ItemOption = addOptionList;

            return dealViewInfo;
        }

        /// <summary>
        /// Returns the last page number read from the pager's last-page link, or 0 when the page
        /// has no such link.
        /// </summary>
        public int ParseTotalPage(string html)
        {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(html);

            // 마지막 페이지를 구한다.
            HtmlNodeCollection lastPageCollection = htmlDoc.DocumentNode.SelectNodes("//a[@class='pageNav_last']");
            string strHref = "";

            int iLastPage = 0;

            if (lastPageCollection != null)
            {
                // With several last-page links, the href of the last one in document order wins.
                foreach (HtmlNode node in lastPageCollection)
                {
                    // A link without href makes Attributes["href"] null, and the exception reaches
                    // the caller.
                    strHref = node.Attributes["href"].Value;
                }

                // javascript:CallItemDealList('초코1779556레드0001201601201221000000010','25') 
                strHref = strHref.Replace("javascript:CallItemDealList", "");

                // Int32.Parse below throws FormatException if the last piece is not a plain number
                // once the quotes and parenthesis are removed.
                string[] arrStr = strHref.Split(',');
                // With the example href, the last comma-separated piece is "'25')"; the ")" and
                // the quotes are removed, leaving "25".
                iLastPage = Int32.Parse(arrStr[arrStr.Length - 1].Replace(")", "").Replace("'", ""));
            }

            return iLastPage;
        }

        /// <summary>
        /// Collects item identities from an item list page. Each table row with both an image in an
        /// unclassed cell and a link in a cell of class left becomes a DBItemInfo holding the image
        /// URL, ItemType and ItemID. Rows lacking either, such as header rows, are skipped.
        /// </summary>
        public List<DBItemInfo> ParseItemInfoListPage(string html)
        {
            List<DBItemInfo> itemList = new List<DBItemInfo>();
            // A failure outside the per-row handling ends parsing and returns the rows gathered so
            // far.
            try
            {
                HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                htmlDoc.LoadHtml(html);

                HtmlNodeCollection rowCollection;
                try
                {
                    // XPath @class= compares the whole attribute, so a table classed 'itemMain
                    // itemCard' doesn't match here and needs the second query.
                    rowCollection = htmlDoc.DocumentNode.SelectNodes("//table[@class='itemMain']//tr");

                    if (rowCollection == null)
                    {
                        rowCollection = htmlDoc.DocumentNode.SelectNodes("//table[@class='itemMain itemCard']//tr");

                    }
                }
                catch(Exception error)
                {
                    rowCollection = htmlDoc.DocumentNode.SelectNodes("//table[@class='itemMain itemCard']//tr");
                }


                if (rowCollection != null)
                {
                    foreach (HtmlNode node in rowCollection)
                    {
                        DBItemInfo itemInfo = new DBItemInfo();

                        HtmlNode imgNode = node.SelectSingleNode("./td[not(@class)]//img");
                        HtmlNode itemUrlNode = null;

                        try
                        {
                            itemUrlNode = node.SelectSingleNode("./td[@class='left']//a");
                        }
                        catch(Exception ex)
                        {
                            continue;
                        }

                        if (imgNode != null && itemUrlNode != null)
                        {
                            itemInfo.ItemImageUrl = imgNode.GetAttributeValue("src", "");

                            // For "itemview.asp?itemSeq=1006&ID=26191" this leaves "1006&26191":
                            // 1006 becomes ItemType and 26191 becomes ItemID. A link in another
                            // form skips its row only.
                            string itemSeqUrl = itemUrlNode.GetAttributeValue("href", "").Replace("itemview.asp?itemSeq=", "").Replace("ID=","");
                            try
                            {
                                // Both parts go through Convert.ToInt32, which throws on
                                // non-numeric text. The first number is cast directly to
                                // ITEM_TYPE.
                                itemInfo.ItemType = (GlobalRagInfo.ITEM_TYPE)System.Convert.ToInt32(itemSeqUrl.Split('&')[0]);
                                itemInfo.ItemID = System.Convert.ToInt32(itemSeqUrl.Split('&')[1]);
                            }
                            catch(Exception ex)
                            {
                                continue;
                            }

                            itemList.Add(itemInfo);
                        }

                    }
                }
            }
            catch(Exception error)
            {

            }
            return itemList;
        }
        //http://db.gnjoy.com/ro3/itemview.asp?itemSeq=1006&ID=26191

        public DBItemInfo ParseItemInfoPage(string html, DBItemInfo checkItem)
        {
            // Builds a new DBItemInfo for the detail page of checkItem. On a failure the partly
            // filled object is returned, and fields not yet reached keep their defaults.
            DBItemInfo detailItemInfo = new DBItemInfo();

            try
            {
                HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                htmlDoc.LoadHtml(html);

                HtmlNode itemExplainNode = htmlDoc.DocumentNode.SelectSingleNode("//div[@class='itemExplain']");

                // ItemID and ItemType come from checkItem, not the page, so the result keeps the
                // identity of the requested item. A page without the itemExplain div fails on the
                // next line, after these two are set.
                detailItemInfo.ItemID = checkItem.ItemID;
                detailItemInfo.ItemType = checkItem.ItemType;
                // 아이템이름
                detailItemInfo.ItemName = StripHTML(itemExplainNode.SelectSingleNode("./h3[not(@class)]").InnerText);
                // 아이템 상세설명
                detailItemInfo.ItemDetail = itemExplainNode.SelectSingleNode("./p[not(@class)]").InnerHtml;
                detailItemInfo.ItemImageUrl = itemExplainNode.SelectSingleNode("./p[@class='img_itemDetail']//img").GetAttributeValue("src", "");

                // Only unclassed rows of the detail table are read. Each row's th text picks the
                // field, and its td text becomes the value.
                HtmlNodeCollection infoCollection = htmlDoc.DocumentNode.SelectSingleNode("//table[@class='itemMain itemDetail']").SelectNodes("./tr[not(@class)]");
        

                foreach (HtmlNode node in infoCollection)
                {
                    HtmlNode titleNode = node.SelectSingleNode("./th[not(@class)]");
                    HtmlNode subTitleNode = node.SelectSingleNode("./td[not(@class)]");

                    if (titleNode != null && !string.IsNullOrEmpty(titleNode.InnerText))
                    {
                        
                        foreach (ITEM_CATEGORY_INFO itemInfoEnum in Enum.GetValues(typeof(ITEM_CATEGORY_INFO)))
                        {
                            // Each ITEM_CATEGORY_INFO value's string is compared with the header,
                            // ignoring case. A row whose header matches none is ignored.
                            if (string.Equals(titleNode.InnerText, GlobalRagInfo.StringEnum.GetStringValue(itemInfoEnum), StringComparison.OrdinalIgnoreCase) == true)
                            {
                                if (subTitleNode != null)
                                {
                                    string strInfo = subTitleNode.InnerText;
                                    switch (itemInfoEnum)
                                    {
                                        case ITEM_CATEGORY_INFO.AFFIX_INFO:
                                            detailItemInfo.ItemAffix = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.ATTACK_INFO:
                                            detailItemInfo.ItemAttack = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.CATEGORY_INFO:
                                            detailItemInfo.ItemCategory = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.DEFENSE_INFO:
                                            detailItemInfo.ItemDefense = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.DROP_MONSTER_INFO:
                                            // Drop monsters are read from list items and stored in
                                            // two forms: one string with a ';' after each name
                                            // (monsters A and B give 'A;B;') and a list. With no
                                            // items, neither field is changed.
                                            HtmlNodeCollection dropMonsterCollection = subTitleNode.SelectNodes("./ul[@class='dropMonster']//li");
                                            strInfo = "";
                                            List<string> dropMonsterListViewer = new List<string>();
                                            if(dropMonsterCollection != null)
                                            {
                                                foreach(HtmlNode monsterNode in dropMonsterCollection)
                                                {
                                                    strInfo = strInfo + monsterNode.InnerText + ";";
                                                    dropMonsterListViewer.Add(monsterNode.InnerText);
                                                }
                                                detailItemInfo.DropMonsterList = strInfo;
                                                detailItemInfo.DropMonsterListViwer = dropMonsterListViewer;
                                            }
                                            break;
                                        case ITEM_CATEGORY_INFO.ITEM_LEVEL_INFO:
                                            detailItemInfo.ItemLevel = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.POSITION_INFO:
                                            detailItemInfo.ItemPosition = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.PRICE_INFO:
                                            detailItemInfo.ItemPrice = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.REQUIRE_CLASS_INFO:
                                            detailItemInfo.ItemRequireClass = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.REQUIRE_LEVEL_INFO:
                                            detailItemInfo.ItemRequireLevel = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.SET_ITEM_INFO:
                                            detailItemInfo.ItemSetInfo = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.SLOT_INFO:
                                            detailItemInfo.ItemSlotCount = strInfo;
                                            break;
                                        case ITEM_CATEGORY_INFO.WEIGHT_INFO:
                                            detailItemInfo.ItemWeight = strInfo;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {

            }

            return detailItemInfo;
        }

        /// <summary>
        /// Reads the level table for one class. Each unclassed body row gives the base level from
        /// its th and six stats from its first six td cells, in the order STR, AGI, VIT, INT, DEX,
        /// LUK.
        /// </summary>
        public List<GlobalRagInfo.JobLevelStatusWeightInfo> ParseClassInfoPage(string html, GlobalRagInfo.CLASS_INFO classInfo)
        {
            List<GlobalRagInfo.JobLevelStatusWeightInfo> jobLevelStatusWeightList = new List<GlobalRagInfo.JobLevelStatusWeightInfo>();

            // A page without the statusLevel table body throws here and gives an empty list.
            try
            {
                HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                htmlDoc.LoadHtml(html);


                HtmlNodeCollection infoCollection = htmlDoc.DocumentNode.SelectSingleNode("//table[@class='statusLevel']//tbody").SelectNodes("./tr[not(@class)]");


                foreach (HtmlNode node in infoCollection)
                {
                    GlobalRagInfo.JobLevelStatusWeightInfo addInfoNode = new GlobalRagInfo.JobLevelStatusWeightInfo();
                    // A row whose texts are not plain integers, or that has fewer than six td
                    // cells, throws and is left out while the other rows are kept.
                    try {
                        // ClassType stores the enum's numeric value.
                        addInfoNode.ClassType = System.Convert.ToInt32(classInfo);

                        addInfoNode.BaseLevel = System.Convert.ToInt32(node.SelectSingleNode("./th[not(@class)]").InnerText);
                        addInfoNode.statusStr = System.Convert.ToInt32(node.SelectNodes("./td")[0].InnerText);
                        addInfoNode.statusAgi = System.Convert.ToInt32(node.SelectNodes("./td")[1].InnerText);
                        addInfoNode.statusVit = System.Convert.ToInt32(node.SelectNodes("./td")[2].InnerText);
                        addInfoNode.statusInt = System.Convert.ToInt32(node.SelectNodes("./td")[3].InnerText);
                        addInfoNode.statusDex = System.Convert.ToInt32(node.SelectNodes("./td")[4].InnerText);
                        addInfoNode.statusLuk = System.Convert.ToInt32(node.SelectNodes("./td")[5].InnerText);
                        jobLevelStatusWeightList.Add(addInfoNode);
                    }
                    catch(Exception error)
                    {

                    }
                }
            }
            catch(Exception error)
            {

            }

            return jobLevelStatusWeightList;
        }

        /// <summary>
        /// Copies the Bitmap into a new MemoryStream as BMP and decodes it from there, so the
        /// result doesn't depend on src, and src may be disposed afterwards.
        /// </summary>
        public BitmapImage Convert(System.Drawing.Bitmap src)
        {
            MemoryStream ms = new MemoryStream();
            src.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
            image.BeginInit();
            // Save leaves the stream position at the end, so it must be rewound for the decoder to
            // read from the first byte.
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            image.StreamSource = ms;
            image.EndInit();
            // Freezing makes the image read-only, which WPF requires before a Freezable can be
            // used from a thread other than the one that created it.
            image.Freeze();

            return image;
        }

        public string StripHTML(string html)
        {
            // Removes every tag and every literal &nbsp;, so '<b>Sword</b>&nbsp;' gives 'Sword'.
            // Null or empty input gives an empty string.
            if(!string.IsNullOrEmpty(html))
                return System.Text.RegularExpressions.Regex.Replace(html, @"<[^>]+>|&nbsp;", "");
            return string.Empty;
        }

        public string LineBreakHTML(string html)
        {
            // Only the exact form '<br />' becomes a line break; '<br>' and '<br/>' stay as they
            // are.
            if (!string.IsNullOrEmpty(html))
                return html.Replace("<br />", Environment.NewLine);
            return string.Empty;
        }

        private GlobalRagInfo.RagServerName CheckServerIdFromServerName(string strServerName)
        {
            // Checks the name for each server's string value in a fixed order (BAPHOMET, then
            // IGDRASIL, then DARKLOAD) and returns the first one contained. A name containing none
            // maps to ALL.
            if(strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.BAPHOMET)))
            {
                return GlobalRagInfo.RagServerName.BAPHOMET;
            }
            else if (strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.IGDRASIL)))
            {
                return GlobalRagInfo.RagServerName.IGDRASIL;
            }
            else if (strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.DARKLOAD)))
            {
                return GlobalRagInfo.RagServerName.DARKLOAD;
            }

            return GlobalRagInfo.RagServerName.ALL;
        }
    }
}
