namespace Game.Core.WebApi {

    /// <summary>
    /// 定義 WebApi Request 使用的 http method
    /// </summary>
    public enum WebApiMethod {

        /// <summary>
        /// 不定義請求的 http method
        /// </summary>
        NONE,

        /// <summary>
        /// 使用 Get 模式請求
        /// </summary>
        GET,

        /// <summary>
        /// 使用 Post 模式請求
        /// </summary>
        POST

    }
}
