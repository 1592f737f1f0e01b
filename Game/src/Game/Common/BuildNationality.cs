namespace Game.Common
{
    /// <summary>
    /// 国籍。
    /// </summary>
    public enum BuildNationality
    {
        /// <summary>
        /// 台湾。
        /// </summary>
        Taiwan = 1,

        /// <summary>
        /// 日本。
        /// </summary>
        Japan
    }

    
}
