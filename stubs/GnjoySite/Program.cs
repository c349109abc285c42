// Stand-in for the game's web site, which cannot be reached here. It was written from the
// program's own parser (RagHtmlParser's XPath queries) and serves only the pages the program
// requests, each built from site-data.json and the request's query. The program reaches it
// through the standard HTTP proxy setting, so the site's addresses in the program stay as they
// are: every host the program names is answered here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GnjoySite
{
    public class Item
    {
        public int type { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        public string category { get; set; }
        public string slots { get; set; }
        public string attack { get; set; }
        public string itemLevel { get; set; }
        public string requireLevel { get; set; }
        public string requireClass { get; set; }
        public string weight { get; set; }
        public string setInfo { get; set; }
        public string defense { get; set; }
        public string affix { get; set; }
        public string position { get; set; }
        public string price { get; set; }
        public string detail { get; set; }
        public List<string> dropMonsters { get; set; } = new List<string>();
    }

    public class Deal
    {
        public int itemId { get; set; }
        public int server { get; set; }
        public int map { get; set; }
        public int count { get; set; }
        public long price { get; set; }
        public bool buy { get; set; }
        public string shop { get; set; }
        public string dealer { get; set; }
        public List<string> options { get; set; } = new List<string>();
    }

    public class SiteData
    {
        public int itemListPageSize { get; set; }
        public int dealPageSize { get; set; }
        public Dictionary<int, string> servers { get; set; }
        public Dictionary<int, string> maps { get; set; }
        public List<Item> items { get; set; }
        public List<Deal> deals { get; set; }
        public Dictionary<int, List<int[]>> classStatus { get; set; }
    }

    /// <summary>One listing on the market: a deal entry stands for `count` listings.</summary>
    public class Listing
    {
        public Deal Deal;
        public Item Item;
        public string Ssi;
    }

    public static class SiteServer
    {
        /// <summary>
        /// Every item picture request gets these same bytes, whatever the item, where the real site
        /// answers with that item's own picture.
        /// </summary>
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABgAAAAYCAYAAADgdz34AAAAGElEQVR42u3BAQ0AAADCoPdP7ewBFAAANwkYAAEY02pdAAAAAElFTkSuQmCC");
        static readonly byte[] BlankGif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

        // Category list pages by file name; the value is the program's ITEM_TYPE number.
        static readonly Dictionary<string, int> ListPages = new Dictionary<string, int>
        {
            { "itemweaponlist.asp", 1 }, { "itemdefenselist.asp", 2 }, { "itemclotheslist.asp", 3 },
            { "itemshadowlist.asp", 4 }, { "itemcardlist.asp", 5 }, { "itemspeciallist.asp", 6 },
            { "itemeventlist.asp", 7 },
        };

        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>Builds the site; pass "--urls http://127.0.0.1:PORT" to choose where it listens.</summary>
        public static WebApplication Create(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            SiteData data = JsonSerializer.Deserialize<SiteData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "site-data.json")));
            app.Run(context => Serve(context, data));
            return app;
        }

        static Task Serve(HttpContext context, SiteData data)
        {
            string path = context.Request.Path.Value.ToLowerInvariant();
            string file = path.Substring(path.LastIndexOf('/') + 1);
            IQueryCollection query = context.Request.Query;
            string html = null;

            if (path == "/itemdeal/itemdeallist.asp")
                html = DealList(data, Number(query["svrID"], 1), query["itemFullName"].ToString(), Number(query["curpage"], 1));
            else if (path == "/itemdeal/itemdealview.asp")
                html = DealView(data, Number(query["svrID"], 1), query["ssi"].ToString());
            else if (path.StartsWith("/guide/runemidgarts/") && ListPages.ContainsKey(file))
                html = ItemList(data, ListPages[file], Number(query["curpage"], 1));
            else if (path == "/guide/runemidgarts/itemview.asp")
                html = ItemView(data, Number(query["itemSeq"], 0), Number(query["ID"], 0));
            else if (path == "/seriescalc.asp")
                html = ClassStatus(data, Number(context.Request.QueryString.Value.Split('=').Last(), 0));
            else if (path.StartsWith("/images/item/") && file.EndsWith(".png") && data.items.Any(it => it.id.ToString() + ".png" == file))
                return Send(context, "image/png", BlankPng);
            else if (file == "no-img.gif")
                return Send(context, "image/gif", BlankGif);

            if (html == null)
            {
                context.Response.StatusCode = 404;
                return Task.CompletedTask;
            }
            return Send(context, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>" + html + "</body></html>"));
        }

        static Task Send(HttpContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            return context.Response.Body.WriteAsync(body, 0, body.Length);
        }

        static int Number(string text, int fallback)
        {
            int value;
            return int.TryParse(text, out value) ? value : fallback;
        }

        static string Enc(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }

        static string ImageUrl(Item item)
        {
            return "http://ro.gnjoy.com/images/item/" + item.id + ".png";
        }

        /// <summary>Every listing in data order; the n-th deal entry's listings have ssi n0001, n0002, ...</summary>
        static List<Listing> Listings(SiteData data)
        {
            List<Listing> listings = new List<Listing>();
            for (int n = 0; n < data.deals.Count; n++)
            {
                Deal deal = data.deals[n];
                Item item = data.items.First(it => it.id == deal.itemId);
                for (int i = 1; i <= deal.count; i++)
                {
                    listings.Add(new Listing { Deal = deal, Item = item, Ssi = ((n + 1) * 10000 + i).ToString() });
                }
            }
            return listings;
        }

        /// <summary>Listings whose item name contains the keyword, on one server (1 = all), a page at a time.</summary>
        static string DealList(SiteData data, int server, string keyword, int page)
        {
            List<Listing> found = Listings(data).Where(l => (server == 1 || l.Deal.server == server) && l.Item.name.Contains(keyword)).ToList();
            int totalPages = (found.Count + data.dealPageSize - 1) / data.dealPageSize;
            page = Math.Max(page, 1);

            StringBuilder html = new StringBuilder("<table class=\"listTypeOfDefault dealList\"><thead><tr><th>서버</th><th>아이템</th><th>수량</th><th>가격</th><th>상점</th></tr></thead><tbody>");
            int row = 0;
            foreach (Listing l in found.Skip((page - 1) * data.dealPageSize).Take(data.dealPageSize))
            {
                html.Append("<tr><td>" + Enc(data.servers[l.Deal.server]) + "</td>");
                html.Append("<td class=\"item\"><a href=\"#\" onclick=\"javascript:CallItemDealView(" + l.Deal.server + "," + l.Deal.map + ",'" + l.Ssi + "'," + row++ + ")\">");
                html.Append("<img src=\"" + ImageUrl(l.Item) + "\" alt=\"" + Enc(l.Item.name) + "\"/></a></td>");
                html.Append("<td class=\"quantity\">1</td>");
                html.Append("<td class=\"price\"><span class=\"price_lv" + l.Deal.price.ToString().Length + "\">" + l.Deal.price.ToString("#,0") + "</span></td>");
                html.Append("<td class=\"shop " + (l.Deal.buy ? "buy" : "sale") + "\">" + Enc(l.Deal.shop) + "</td></tr>");
            }
            html.Append("</tbody></table>");
            if (totalPages > 1)
            {
                html.Append("<div class=\"pageNav\"><a class=\"pageNav_last\" href=\"javascript:CallItemDealList('" + Enc(keyword) + "','" + totalPages + "')\">끝</a></div>");
            }
            return html.ToString();
        }

        /// <summary>One listing's map and server, dealer, and options (the cards in the item).</summary>
        static string DealView(SiteData data, int server, string ssi)
        {
            Listing l = Listings(data).FirstOrDefault(it => it.Ssi == ssi && (server == 1 || it.Deal.server == server));
            if (l == null)
                return null;

            StringBuilder html = new StringBuilder("<table class=\"dealView\"><tr><th>위치</th><th>판매자</th></tr>");
            html.Append("<tr><td>" + Enc(data.maps[l.Deal.map] + " (" + data.servers[l.Deal.server] + ")") + "</td><td>" + Enc(l.Deal.dealer) + "</td></tr></table>");
            html.Append("<table class=\"dealOption\"><tr><td class=\"listCell\"><ul>");
            foreach (string option in l.Deal.options)
            {
                html.Append("<li>" + Enc(option) + "&nbsp;</li>");
            }
            html.Append("</ul></td></tr></table>");
            return html.ToString();
        }

        /// <summary>One page of a category list; past the last page the table has its header row only.</summary>
        static string ItemList(SiteData data, int type, int page)
        {
            StringBuilder html = new StringBuilder("<table class=\"" + (type == 5 ? "itemMain itemCard" : "itemMain") + "\"><tr><th>그림</th><th>이름</th></tr>");
            page = Math.Max(page, 1);
            foreach (Item item in data.items.Where(it => it.type == type).Skip((page - 1) * data.itemListPageSize).Take(data.itemListPageSize))
            {
                html.Append("<tr><td><img src=\"" + ImageUrl(item) + "\" alt=\"\"/></td>");
                html.Append("<td class=\"left\"><a href=\"itemview.asp?itemSeq=" + item.type + "&ID=" + item.id + "\">" + Enc(item.name) + "</a></td></tr>");
            }
            html.Append("</table>");
            return html.ToString();
        }

        /// <summary>An item's page: name, picture and description, then one row per known field.</summary>
        static string ItemView(SiteData data, int type, int id)
        {
            Item item = data.items.FirstOrDefault(it => it.id == id && it.type == type);
            if (item == null)
                return null;

            StringBuilder html = new StringBuilder("<div class=\"itemExplain\"><h3>" + Enc(item.name) + "</h3>");
            html.Append("<p class=\"img_itemDetail\"><img src=\"" + ImageUrl(item) + "\"/></p>");
            // The description is stored as HTML (with <br> line breaks), as the site has it.
            html.Append("<p>" + item.detail + "</p></div><table class=\"itemMain itemDetail\">");
            string[,] rows =
            {
                { "분류", item.category }, { "슬롯 개수", item.slots }, { "공격력", item.attack },
                { "무기레벨", item.itemLevel }, { "착용레벨", item.requireLevel }, { "직업계열", item.requireClass },
                { "무게", item.weight }, { "세트아이템", item.setInfo }, { "방어력", item.defense },
                { "접사", item.affix }, { "위치", item.position }, { "가격", item.price },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                if (rows[i, 1] != null)
                    html.Append("<tr><th>" + rows[i, 0] + "</th><td>" + Enc(rows[i, 1]) + "</td></tr>");
            }
            if (item.dropMonsters.Count > 0)
            {
                html.Append("<tr><th>드롭몬스터</th><td><ul class=\"dropMonster\">");
                html.Append(string.Concat(item.dropMonsters.Select(m => "<li>" + Enc(m) + "</li>")));
                html.Append("</ul></td></tr>");
            }
            html.Append("</table>");
            return html.ToString();
        }

        /// <summary>A class's stat bonus per base level: one row per level with six stat cells.</summary>
        static string ClassStatus(SiteData data, int classId)
        {
            if (!data.classStatus.ContainsKey(classId))
                return null;

            StringBuilder html = new StringBuilder("<table class=\"statusLevel\"><thead><tr class=\"head\"><th>Lv</th><th>STR</th><th>AGI</th><th>VIT</th><th>INT</th><th>DEX</th><th>LUK</th></tr></thead><tbody>");
            foreach (int[] row in data.classStatus[classId])
            {
                html.Append("<tr><th>" + row[0] + "</th>" + string.Concat(row.Skip(1).Select(v => "<td>" + v + "</td>")) + "</tr>");
            }
            html.Append("</tbody></table>");
            return html.ToString();
        }
    }
}
