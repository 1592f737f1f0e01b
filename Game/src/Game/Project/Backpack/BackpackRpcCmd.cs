/*
 * Numbers backpack RPC commands, data keys and item fields. Each request is odd and its reply is
 * the next even number.
 */
namespace Game.Project.Backpack
{
    public enum BackpackRpcCmd
    {
        RequestList = 1,
        ReplyList = 2,
        RequestCompositeList = 3,
        ReplyCompositeList = 4,
    }

    public enum BackpackRpcError
    {
        Success
    }

    /// <summary>
    /// Rpc data pattern key
    /// </summary>
    public static class RpcDataPatter
    {
        /// <summary>
        /// Keys are digit strings, not ints: 1 to 4 here, then 11 and 20.
        /// </summary>
        public const string Capacity = "1";
        public const string Count = "2";
        public const string ItemList = "3";
        public const string CarriesList = "4";

        // request backpack
        public const string AddItems = "11";

        // replay backpack
        public const string BackpackExtend = "20";
    }

    /// <summary>
    /// Rpc item pattern key
    /// </summary>
    public enum RpcItemPattern
    {
        /// <summary>
        /// Members take implicit values 0 through 9 in the order listed, so inserting a member
        /// renumbers every one after it.
        /// </summary>
        sid,
        iid,
        amount,
        newest,
        level, 
        maxLevel,
        exp,
        evolve, 
        locked,
        isCarry
    }
}
