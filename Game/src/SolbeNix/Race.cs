/*
 * Plain data holder of four public uint fields, with no behaviour.
 */
namespace SolbeNix
{
    public class Race
    {
        public uint id;
        public uint race_type;
        public uint start_time;
        public uint end_time;
    }
}
