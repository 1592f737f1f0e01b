namespace Game.Project{
	public class ProductInfo{
		public int id;//序号
		public int product_id;//产品id
		public int preferential_percent;//对应优惠率
		/// <summary>
		/// Per the field note, 0 means no reduction and 1 means one reduction.
		/// </summary>
		public int preferential_count;//0是不缩减.1次缩减一次
		public int item_id;//获得的道具id
		public int sort;//排序id
		public int item_number; //给予道具个数
		public int email_string_id; //发邮件的id
	}
}
