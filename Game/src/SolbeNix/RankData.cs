/*
 * Plain data holder of three string and five uint public fields, with no behaviour.
 */
namespace SolbeNix
{
    public class RankData
    {
        public string id;
        public string name;
        public string acc_id;
        public uint rank;
        public uint score;
        public uint role_id;
        public uint title_id;
        public uint title_expired_time;
    }
}
