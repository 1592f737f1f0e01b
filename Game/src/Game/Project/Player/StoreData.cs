/*
 * A plain record for one store entry, filled positionally by its constructor. StoreManager keys
 * entries by id, orders them by sort, and treats a discount below 100 as on sale.
 */
namespace Game.Project.Player
{
    public class StoreData
    {
        /// <summary>
        /// Used as the dictionary key in StoreManager, so two entries with the same id replace each
        /// other.
        /// </summary>
        public string id;
        public int store_id;
        public int amount;
        public int price;
        public int discount;
        public int sell_type;
        public int vip;
        public int sort;
        /// <summary>
        /// The constructor takes ten values in a fixed order. Swapping two int arguments compiles
        /// silently, so check the order at call sites.
        /// </summary>
        public bool buy;
        public int itemId;
        
        public StoreData(string id, int store_id, int amount, int price, int discount, int sell_type, int vip, int sort, bool buy, int itemId)
        {
            this.id = id;
            this.store_id = store_id;
            this.amount = amount;
            this.price = price;
            this.discount = discount;
            this.sell_type = sell_type;
            this.vip = vip;
            this.sort = sort;
            this.buy = buy;
            this.itemId = itemId;
        }
    }
}
