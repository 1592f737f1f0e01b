/*
 * Plain data holder of three public uint fields, with no behaviour.
 */
namespace SolbeNix
{
    public class RaceInfo
    {
        public uint rank;
        public uint prev_rank;
        public uint jackpot;
    }
}
