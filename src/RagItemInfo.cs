/*
 * Holds one trade listing row as filled by RagHtmlParser.ParseSearchHtml: server, shop, price and
 * quantity texts, the deal-view keys, and the downloaded item image. The copy constructor copies
 * each property by plain assignment, and the Dispose members only record that disposal happened.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    public class RagItemInfo : IDisposable
    {
        private Boolean disposed = false;
        /// <summary>
        /// Starts as a new RagDealViewInfo before any detail page is parsed.
        /// </summary>
        public RagDealViewInfo DealViewInfo = new RagDealViewInfo();

        public RagItemInfo()
        {

        }

        /// <summary>
        /// ItemImage and ItemDetailInfoList are assigned by reference, so the copy shares the same
        /// image and option collection as itemInfo, and changes to that collection show in both.
        /// </summary>
        public RagItemInfo(RagItemInfo itemInfo)
        {
            this.ItemName = itemInfo.ItemName;
            this.ItemPrice = itemInfo.ItemPrice;
            this.ItemPriceLevel = itemInfo.ItemPriceLevel;
            this.ItemQuantity = itemInfo.ItemQuantity;
            this.SSI = itemInfo.SSI;
            this.ShopMapId = itemInfo.ShopMapId;
            this.ShopMapName = itemInfo.ShopMapName;
            this.ItemImageUrl = itemInfo.ItemImageUrl;
            this.ItemImage = itemInfo.ItemImage;
            this.DefaultItemImageUrl = itemInfo.DefaultItemImageUrl;
            this.Server = itemInfo.Server;
            this.ServerEnum = itemInfo.ServerEnum;
            this.ShopName = itemInfo.ShopName;
            this.DealerName = itemInfo.DealerName;
            this.IsBuyItem = itemInfo.IsBuyItem;
            this.ItemDetailInfoList = itemInfo.ItemDetailInfoList;
            this.DealViewInfo = itemInfo.DealViewInfo;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Marks the object disposed, and any later call returns at once.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization.
        /// </summary>
        ~RagItemInfo()
        {
            Dispose(false);
        }

        // 아이템 명
        public string ItemName
        {
            get; set;
        }

        // SSI
        public string SSI
        {
            get; set;
        }

        // 맵아이디 -> 서버위치
        public string ShopMapId
        {
            get; set;
        }

        public string ShopMapName
        {
            get; set;
        }

        public string ItemImageUrl
        {
            get; set;
        }

        public BitmapImage ItemImage
        {
            get; set;
        }

        public string DefaultItemImageUrl
        {
            get;set;
        }

        public string Server
        {
            get; set;
        }

        public GlobalRagInfo.RagServerName ServerEnum
        {
            get; set;
        }

        public string ItemQuantity
        {
            get; set;
        }

        public string ItemPrice
        {
            get; set;
        }

        /// <summary>
        /// Holds the class attribute of the price span, not a number.
        /// </summary>
        public string ItemPriceLevel
        {
            get;set;
        }

        public string ShopName
        {
            get; set;
        }

        public string DealerName
        {
            get; set;
        }

        /// <summary>
        /// True for rows read from the buy cell, false for sale rows.
        /// </summary>
        public bool IsBuyItem
        {
            get; set;
        }

        // 옵션 ( 카드/아이템정보)
        public ObservableCollection<string> ItemDetailInfoList
        {
            get; set;
        }
    }
}
