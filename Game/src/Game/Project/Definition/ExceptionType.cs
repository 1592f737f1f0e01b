namespace Game.Project.Definition
{
    //異常例外發生的類型
    public class ExceptionType
    {
        /// <summary>
        /// MM檔的全檔下載發生錯誤
        /// </summary>
        public const int MM_ALLFILE_DOWNLOAD_ERROR = 1;
        /// <summary>
        /// MM檔的用戶檔下載發生錯誤
        /// </summary>
        public const int MM_HALFFILE_DOWNLOAD_ERROR = 2;
        /// <summary>
        /// 在DesignTableManager.CheckAssetDataFin中發生異常
        /// </summary>
        public const int DESIGN_TABLE_MANAGER_CHECK_ASSET_DATA_FIN_ERROR = 3;
        /// <summary>
        /// 在AssignAtlasToSprite中讀取atlas過程中發生異常
        /// </summary>
        public const int ASSIGN_ATLAS_TO_SPRITE_LOAD_ERROR = 4;
        /// <summary>
        /// 在AssignAtlasToSprite中指定Atlas過程中發生異常
        /// </summary>
        public const int ASSIGN_ATLAS_TO_SPRITE_GAME_OBJECT_ERROR = 5;
        /// <summary>
        /// 在AssignAtlasToSprite中preload過程中發生異常
        /// </summary>
        public const int ASSIGN_ATLAS_TO_SPRITE_PRELOAD_ATLAS_ERROR = 6;
        /// <summary>
        /// 在下載Asset過程中回傳WWW物件有錯誤訊息
        /// </summary>
        public const int DOWNLOAD_ASSET_BUNDLE_HOLDER_ERROR = 7;
        /// <summary>
        /// 第一次進遊戲需要下載rd和mm的過程中發生錯誤
        /// </summary>
        public const int FIRST_FILE_DOWNLOAD_ERROR = 8;
        /// <summary>
        /// 初始化AudioRequestHelper時，預設回應物件為空值，設定時發生錯誤
        /// </summary>
        public const int BUILD_AUDIO_REQUEST_ERROR = 9;
        /// <summary>
        /// MM檔的用戶檔 + 全檔下載過程發生錯誤
        /// </summary>
        public const int MM_FULL_FILE_DOWNLOAD_ERROR = 10;
        /// <summary>
        /// 發生AsyncOperDone中呼叫OnErrorCaptured發生錯誤
        /// </summary>
        public const int ASYNC_OP_ON_ERROR_CAPTURED_ERROR = 11;
        /// <summary>
        /// 處理Mars通知錯誤訊息發生錯誤
        /// </summary>
        public const int MARS_PROCESS_NET_ERROR = 12;
        /// <summary>
        /// Session SendPacket Error
        /// </summary>
        public const int ON_SESSION_SEND_NOT_CONNECTED_ERROR = 13;
        /// <summary>
        /// On Session Disconnected Error
        /// </summary>
        public const int ON_SESSION_DISCONNECTED_ERROR = 14;
        /// <summary>
        /// 設定config時發生找不到web api holder檔的錯誤
        /// </summary>
        public const int CONFIG_SETUP_AGENT_WEB_API_HOLDER_FILE_NOT_FOUND_ERROR = 15;
        /// <summary>
        /// 設定config時發生base url的錯誤
        /// </summary>
        public const int CONFIG_SETUP_AGENT_WEB_API_BAES_ERROR = 16;
        /// <summary>
        /// On Session Logout Error
        /// </summary>
        public const int ON_SESSION_LOGOUT_ERROR = 17;
        /// <summary>
        /// 在下載Asset過程中發生錯誤
        /// </summary>
        public const int DOWNLOAD_ASSET_BUNDLE_ERROR = 18;
        /// <summary>
        /// 在AssignFontToLabel讀取Font過程中發生異常
        /// </summary>
        public const int ASSIGN_FONT_TO_LABEL_LOAD_ERROR = 19;
        /// <summary>
        /// 讀取Panel失敗
        /// </summary>
        public const int LOAD_PANEL_ERROR = 20;
        /// <summary>
        /// Session重連超過次數
        /// </summary>
        public const int SESSION_RECONNECTED_CNT_EXCEED = 21;
    }
}
