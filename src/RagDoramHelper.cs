/*
 * Scrapes a game item trading site over HTTP GET and turns its HTML into item lists. Each public
 * method builds query URLs, fetches pages through an HtmlHelper (SetHtmlInfo, then ReadHtml, with
 * one helper reused for every request in a call) and hands the text to a RagHtmlParser. The deal
 * searches read one list page or all of them, then send one view request per listed deal and copy
 * the view's option, dealer and map data onto each RagItemInfo. GetItemSpecificInfo pages through
 * seven category listings until one comes back empty, and GetClassInfo parses a single page. Each
 * method catches its own exceptions, so callers get whatever list had been built when a request or
 * parse failed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using HtmlAgilityPack;

namespace RagDoram {
    /// <summary>
    /// Holds no fields, so calls share no state; every method creates its own HtmlHelper and
    /// RagHtmlParser.
    /// </summary>
    public class RagDoramHelper {
        public RagDoramHelper() {
        }

        /// <summary>
        /// Fetches one page of deal listings for itemName on serverName, then one view page per
        /// listed deal to fill in its details, so a page of N rows costs N+1 requests. When
        /// searchPageNum is 0, totalSearchPageNum is reset to 0 first and then overwritten by the
        /// count parsed from the fetched page. If the list request itself fails, it stays 0 for
        /// page 0 and keeps the caller's value for any other page.
        /// </summary>
        public List<RagItemInfo> SearchItemOnePage(string itemName, int searchPageNum, GlobalRagInfo.RagServerName serverName, ref int totalSearchPageNum) {
            if (searchPageNum == 0) {
                totalSearchPageNum = 0;
            }
            List<RagItemInfo> parseRagDataList = new List<RagItemInfo>();
            RagDealViewInfo viewInfo = new RagDealViewInfo();
            try {
                HtmlHelper hHelper = new HtmlHelper();
                // The item name is URL-encoded so spaces and non-ASCII text survive the query
                // string; the server id is the enum's integer value and curpage is searchPageNum
                // as given.
                hHelper.SetHtmlInfo("http://ro.gnjoy.com/itemDeal/itemDealList.asp?svrID=" +
                                    ((int)serverName).ToString() +
                                    "&itemFullName=" +
                                    HttpUtility.UrlEncode(itemName) +
                                    "&curpage=" +
                                    searchPageNum.ToString(), 
                                    HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                    Encoding.GetEncoding("UTF-8"));
                string html = hHelper.ReadHtml();
                RagHtmlParser hParser = new RagHtmlParser();
                // Page count and rows are both read from the same HTML, so the count reflects this
                // request, not an earlier one.
                totalSearchPageNum = hParser.ParseTotalPage(html);     
                parseRagDataList = hParser.ParseSearchHtml(html);
                foreach(var it in parseRagDataList) {
                    // The view URL takes the server from the row's own ServerEnum, not from the
                    // serverName argument, together with the row's ShopMapId and SSI from the list
                    // page.
                    hHelper.SetHtmlInfo("http://ro.gnjoy.com/itemDeal/itemDealView.asp?svrID=" +
                                        ((int)(it.ServerEnum)).ToString() +
                                        "&mapID=" +
                                        it.ShopMapId +
                                        "&ssi=" +
                                        it.SSI,
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    viewInfo = hParser.ParseDealViewHtml(html);
                    // Only this method stores the whole view object in DealViewInfo; SearchAllItem
                    // copies just the three fields below.
                    it.DealViewInfo = viewInfo;
                    it.ItemDetailInfoList = viewInfo.ItemOption;
                    it.DealerName = viewInfo.ShopDealerInfo;
                    it.ShopMapName = viewInfo.MapServerInfo;
                }
            } catch (Exception ex) { }
            // If an exception stops the loop partway, rows already visited carry their details and
            // later rows keep only the list data.
            return parseRagDataList;
        }

        /// <summary>
        /// Reads the first list page to learn the total page count before fetching anything else.
        /// If there are more than 10 pages and the search is not forced, it sets isAllSearchCancel
        /// and returns an empty list after that single request. Otherwise it gathers rows from
        /// every page and then sends one view request per row, so a 3-page result with 30 rows
        /// costs 3 list requests plus 30 view requests.
        /// </summary>
        public List<RagItemInfo> SearchAllItem(string itemName, GlobalRagInfo.RagServerName serverName, bool isForcedAllSearch, out bool isAllSearchCancel) {
            RagDealViewInfo viewInfo = new RagDealViewInfo();
            List<RagItemInfo> parseRagDataList = new List<RagItemInfo>();
            isAllSearchCancel = false;
            try {
                HtmlHelper hHelper = new HtmlHelper();
                hHelper.SetHtmlInfo("http://ro.gnjoy.com/itemDeal/itemDealList.asp?svrID=" +
                                    ((int)serverName).ToString() +
                                    "&itemFullName=" +
                                    HttpUtility.UrlEncode(itemName), 
                                    HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                    Encoding.GetEncoding("UTF-8"));
                string html = hHelper.ReadHtml();
                int totalPageCount = 0;
                RagHtmlParser hParser = new RagHtmlParser();
                totalPageCount = hParser.ParseTotalPage(html);
                // Example: 11 pages with isForcedAllSearch false cancels; exactly 10 pages, or any
                // count with isForcedAllSearch true, goes ahead.
                if (totalPageCount > 10 && !isForcedAllSearch) {
                    isAllSearchCancel = true;
                    return parseRagDataList;
                }

                parseRagDataList = hParser.ParseSearchHtml(html);
                // Page 1 came from the request without curpage, so the loop starts at 2 and runs
                // through totalPageCount inclusive; with a count of 0 or 1 it makes no further
                // requests.
                for(int i = 2; i < totalPageCount + 1; i++) {
                    hHelper.SetHtmlInfo("http://ro.gnjoy.com/itemDeal/itemDealList.asp?svrID=" + 
                                        ((int)serverName).ToString() + 
                                        "&itemFullName=" +
                                        HttpUtility.UrlEncode(itemName) +
                                        "&curpage=" +
                                        i.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    // Concat plus ToList builds a new list each time, keeping rows in page order
                    // with page 1 first.
                    parseRagDataList = parseRagDataList.Concat(hParser.ParseSearchHtml(html)).ToList();   
                }
                
                foreach(var it in parseRagDataList) {
                    // Here the server id comes from matching the row's Server text, unlike
                    // SearchItemOnePage, which uses ServerEnum; text matching no known server maps
                    // to ALL.
                    hHelper.SetHtmlInfo("http://ro.gnjoy.com/itemDeal/itemDealView.asp?svrID=" +
                                        ((int)(CheckServerIdFromServerName(it.Server))).ToString() +
                                        "&mapID=" +
                                        it.ShopMapId +
                                        "&ssi=" +
                                        it.SSI,
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    viewInfo = hParser.ParseDealViewHtml(html);
                    it.ItemDetailInfoList = viewInfo.ItemOption;
                    it.ShopMapName = viewInfo.MapServerInfo;
                    it.DealerName = viewInfo.ShopDealerInfo;
                }
            } catch (Exception ex) { }
            
            return parseRagDataList;
        }

        public List<RagItemInfo> SearchTradeHistory() {
            
            return new List<RagItemInfo>();
        }

        /// <summary>
        /// Downloads the image at url, decodes it as a Bitmap and saves it in the given format, but
        /// only when no file exists at saveFilename yet. An existing file is left untouched even
        /// though the image is still downloaded and decoded. Any network, decode or file error is
        /// caught here, so a failure leaves no new file and the caller is not told.
        /// </summary>
        public void SaveImage(string url, string saveFilename, ImageFormat format) {
            try {
                // This sets the process-wide ServicePointManager protocol, so every later request
                // that uses ServicePointManager in the process is limited to TLS 1.2, not just
                // this download.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                using (WebClient imgClient = new WebClient())
                using (System.IO.Stream stream = imgClient.OpenRead(url))
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream)) {
                    if (bitmap != null) {
                        if (!System.IO.File.Exists(saveFilename)) {
                            // The target folder is created on demand so callers can pass nested
                            // paths; a bare file name is saved in the current folder.
                            string saveFolder = System.IO.Path.GetDirectoryName(saveFilename);
                            if (!string.IsNullOrEmpty(saveFolder) && !System.IO.Directory.Exists(saveFolder)) {
                                System.IO.Directory.CreateDirectory(saveFolder);
                            }
                            // The file extension in saveFilename is not checked; the bytes are
                            // written in whatever encoding format names.
                            bitmap.Save(saveFilename, format);
                        }
                    }
                }
            }
            catch(Exception ex) {
            }
        }

        /// <summary>
        /// Builds an item catalogue from seven category listings in a fixed order:
        /// ItemWeaponUrlString, ItemDefenseUrlString, ItemClothUrlString, ItemShadowUrlString,
        /// ItemCardUrlString, ItemConsumptionUrlString and ItemGeneralUrlString. For each category,
        /// pages are requested from 1 upward with the page number appended to the category URL, and
        /// each listed row gets its own detail request. Results are appended in category, page and
        /// row order into one list.
        /// </summary>
        public List<DBItemInfo> GetItemSpecificInfo(string itemName, int searchPageNum, GlobalRagInfo.RagServerName serverName) {
            List<DBItemInfo> itemList = new List<DBItemInfo>();
            try {
                HtmlHelper hHelper = new HtmlHelper();
                DBItemInfo viewInfo = new DBItemInfo();
                RagHtmlParser hParser = new RagHtmlParser();


                List<DBItemInfo> parsedDataList = new List<DBItemInfo>();
                string html;
                // The only ways out are a page that parses to null or to no rows, or an exception;
                // an exception also skips every later category, since all seven loops share one
                // try block.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemWeaponUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        // itemSeq is the row's ItemType converted with Convert.ToInt32, and ID is
                        // its ItemID.
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        // The parser receives the list row along with the detail HTML, and its
                        // return value, not the row, is what gets stored.
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                // Clears the weapon rows before the next category; each loop assigns a fresh parse
                // result to parsedDataList on its first page.
                parsedDataList.Clear();

                // Same paging and detail scheme as above, for ItemDefenseUrlString.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemDefenseUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

                // Same scheme for ItemClothUrlString.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemClothUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

                // Same scheme for ItemShadowUrlString.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemShadowUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

                // Same scheme for ItemCardUrlString.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemCardUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

                // Same scheme for ItemConsumptionUrlString.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemConsumptionUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

                // Same scheme for ItemGeneralUrlString, the last category; after it ends, itemList
                // holds every category gathered so far.
                for(int curPage = 1; true; curPage++) {
                    hHelper.SetHtmlInfo(GlobalRagInfo.ItemGeneralUrlString +
                                        curPage.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                    html = hHelper.ReadHtml();
                    parsedDataList = hParser.ParseItemInfoListPage(html);
                    if (parsedDataList == null || parsedDataList.Count == 0) {
                        break;
                    }

                    foreach (var it in parsedDataList) {
                        hHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq=" +
                                        ((Convert.ToInt32(it.ItemType)).ToString()) +
                                        "&ID=" +
                                        it.ItemID.ToString(),
                                        HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                        Encoding.GetEncoding("UTF-8"));
                        html = hHelper.ReadHtml();
                        viewInfo = hParser.ParseItemInfoPage(html, it);
                        itemList.Add(viewInfo);
                    }

                    
                }
                parsedDataList.Clear();

            } catch (Exception ex) {
            }

            return itemList;
        }

        /// <summary>
        /// Maps a row's server text to the enum by checking whether it contains each server's
        /// StringEnum value, in the order BAPHOMET, IGDRASIL, DARKLOAD; the first match wins and
        /// text matching none gives ALL. A null strServerName throws when Contains is called, which
        /// ends SearchAllItem through its catch.
        /// </summary>
        private GlobalRagInfo.RagServerName CheckServerIdFromServerName(string strServerName) {
            if (strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.BAPHOMET))) {
                return GlobalRagInfo.RagServerName.BAPHOMET;
            }
            else if (strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.IGDRASIL))) {
                return GlobalRagInfo.RagServerName.IGDRASIL;
            }
            else if (strServerName.Contains(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.RagServerName.DARKLOAD))) {
                return GlobalRagInfo.RagServerName.DARKLOAD;
            }
            else {
                return GlobalRagInfo.RagServerName.ALL;
            }

        }

        /// <summary>
        /// Fetches a single page at the caller's url and passes its HTML and classInfo to
        /// ParseClassInfoPage; if the request or parse throws, the list returned is empty.
        /// </summary>
        public List<GlobalRagInfo.JobLevelStatusWeightInfo> GetClassInfo(string url, GlobalRagInfo.CLASS_INFO classInfo) {
            List<GlobalRagInfo.JobLevelStatusWeightInfo> jobLevelStatusWeightList = new List<GlobalRagInfo.JobLevelStatusWeightInfo>();
            try {
                HtmlHelper hHelper = new HtmlHelper();
                hHelper.SetHtmlInfo(url, 
                                    HttpRequestType.HTTP_REQUEST_TYPE_GET,
                                    Encoding.GetEncoding("UTF-8"));
                string html = hHelper.ReadHtml();
                RagHtmlParser hParser = new RagHtmlParser();
                jobLevelStatusWeightList = hParser.ParseClassInfoPage(html, classInfo);
            } catch (Exception ex) {
            }

            return jobLevelStatusWeightList;
        }
    }
}
