/*
 * Plain data holder of six uint fields and one bool, with no behaviour.
 */
namespace SolbeNix
{
    public class Mission
    {
        public uint id;
        public uint type;
        public uint now_value;
        public uint require_value;
        public uint item_id;
        public uint item_amount;
        public bool got;
    }
}
