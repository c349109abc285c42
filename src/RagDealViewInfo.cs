/*
 * Plain holder for one deal's display data: map/server text, shop/dealer text and a list of option
 * strings.
 */
using System;
using System.Collections.ObjectModel;

namespace RagDoram
{
    public class RagDealViewInfo
    {
        public string MapServerInfo;
        public string ShopDealerInfo;
        /// <summary>
        /// Observable, so a bound list can track additions.
        /// </summary>
        public ObservableCollection<String> ItemOption = new ObservableCollection<String>();
        public RagDealViewInfo()
        {
        }

        public RagDealViewInfo(string map_server_info, string shop_dealer_info, ObservableCollection<String> option_list)
        {
            this.MapServerInfo = map_server_info;
            this.ShopDealerInfo = shop_dealer_info;
            this.ItemOption = option_list;
        }
    }
}
