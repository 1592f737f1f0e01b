/*
 * Plain data holder of four int fields and one bool, with no behaviour.
 */
namespace SolbeNix
{
    public class Reward
    {
        public int box_id;
        public int item_id;
        public int item_amount;
        public int vip_bonus;
        public bool get_all;
    }
}
