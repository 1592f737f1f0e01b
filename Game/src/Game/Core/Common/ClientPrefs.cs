/*
 * Stores each client setting as a text entry in Unity's PlayerPrefs, whatever its type. Typed
 * properties convert through private helpers that write and read invariant-culture text. Every
 * setter ends in SetString, which writes the value and saves PlayerPrefs at once, so a change
 * survives even if the app stops right after. Readers never throw on bad data: an absent key, or
 * text that does not parse as the wanted type, gives the property's default.
 */
using System.Globalization;
using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// The client's own settings, each kept in PlayerPrefs under the property's name.
    /// </summary>
    public static class ClientPrefs
    {
        // Launch flags (0 = not yet shown this run).
        public static int OpenApp { get { return GetInt("OpenApp", 0); } set { SetInt("OpenApp", value); } }
        public static int OpenAppForEvent { get { return GetInt("OpenAppForEvent", 0); } set { SetInt("OpenAppForEvent", value); } }
        // 0 means the first-login popup is still to be shown.
        public static int GameFirstLogin { get { return GetInt("GameFirstLogin", 1); } set { SetInt("GameFirstLogin", value); } }
        /// <summary>
        /// Defaults to 1 on a fresh install, the same reading as an unparsable value.
        /// </summary>
        public static int IsPushNotificationOn { get { return GetInt("IsPushNotificationOn", 1); } set { SetInt("IsPushNotificationOn", value); } }
        public static int AutoCleanCacheCount { get { return GetInt("AutoCleanCacheCount", 0); } set { SetInt("AutoCleanCacheCount", value); } }
        public static int ShowBankruptcyGuide { get { return GetInt("ShowBankruptcyGuide", 0); } set { SetInt("ShowBankruptcyGuide", value); } }
        public static int RankingPanelOpened { get { return GetInt("RankingPanelOpened", 0); } set { SetInt("RankingPanelOpened", value); } }
        public static int OpenedFriendPanel { get { return GetInt("OpenedFriendPanel", 0); } set { SetInt("OpenedFriendPanel", value); } }

        /// <summary>
        /// Volumes read 1 when unset; values are kept in the round-trip format, so the float read
        /// back equals the one written.
        /// </summary>
        public static float VolumeMain { get { return GetFloat("VolumeMain", 1f); } set { SetFloat("VolumeMain", value); } }
        public static float VolumeBgm { get { return GetFloat("VolumeBgm", 1f); } set { SetFloat("VolumeBgm", value); } }
        public static float VolumeSfx { get { return GetFloat("VolumeSfx", 1f); } set { SetFloat("VolumeSfx", value); } }
        public static float VolumeVoice { get { return GetFloat("VolumeVoice", 1f); } set { SetFloat("VolumeVoice", value); } }

        // "true"/"false", read with Convert.ToBoolean.
        public static string ShowServerMsg { get { return GetString("ShowServerMsg", "true"); } set { SetString("ShowServerMsg", value); } }
        public static string EnableLockInfoUI { get { return GetString("EnableLockInfoUI", "false"); } set { SetString("EnableLockInfoUI", value); } }
        public static string EnableLockInfoUIDetail { get { return GetString("EnableLockInfoUIDetail", "false"); } set { SetString("EnableLockInfoUIDetail", value); } }

        /// <summary>
        /// These return the default only when the key is absent; a stored empty text comes back as
        /// empty.
        /// </summary>
        public static string DownLoadData { get { return GetString("DownLoadData", string.Empty); } set { SetString("DownLoadData", value); } }
        public static string LocalNotificationIds { get { return GetString("LocalNotificationIds", string.Empty); } set { SetString("LocalNotificationIds", value); } }
        public static string ShowPhotoClothesNew { get { return GetString("ShowPhotoClothesNew", string.Empty); } set { SetString("ShowPhotoClothesNew", value); } }
        public static string LoginAcc { get { return GetString("LoginAcc", string.Empty); } set { SetString("LoginAcc", value); } }
        public static string LoginAuid { get { return GetString("LoginAuid", string.Empty); } set { SetString("LoginAuid", value); } }
        public static string LoginPwd { get { return GetString("LoginPwd", string.Empty); } set { SetString("LoginPwd", value); } }
        public static string BindPhoneFailInfo { get { return GetString("BindPhoneFailInfo", string.Empty); } set { SetString("BindPhoneFailInfo", value); } }
        public static string IsMobileBindForBankEditor { get { return GetString("IsMobileBindForBankEditor", string.Empty); } set { SetString("IsMobileBindForBankEditor", value); } }
        public static string isPhoneIdentifyEffectiveForBankEditor { get { return GetString("isPhoneIdentifyEffectiveForBankEditor", string.Empty); } set { SetString("isPhoneIdentifyEffectiveForBankEditor", value); } }

        // Values that DefineValue may take from PlayerPrefs instead of its design table.
        public static string DefineValueLoadFromPlayerPrefsList { get { return GetString("DefineValueLoadFromPlayerPrefsList", string.Empty); } set { SetString("DefineValueLoadFromPlayerPrefsList", value); } }
        /// <summary>
        /// Kept as raw text, empty until set; this class does not parse them.
        /// </summary>
        public static string HeartbeatTimeout { get { return GetString("HeartbeatTimeout", string.Empty); } set { SetString("HeartbeatTimeout", value); } }
        public static string HeartbeatLostCount { get { return GetString("HeartbeatLostCount", string.Empty); } set { SetString("HeartbeatLostCount", value); } }

        // Every value is kept as text, as the PlayerPrefs overwrite list writes it; text that does not
        // parse reads as the default.
        private static int GetInt(string key, int def)
        {
            int value;
            // Example: a stored "42" reads 42, while "4.2", "abc" or an absent key read def, and
            // so does a number outside the int range, since TryParse fails on it.
            return int.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : def;
        }

        private static void SetInt(string key, int value)
        {
            // Invariant culture makes the text GetInt parses the same on every device, whatever
            // its locale.
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        private static float GetFloat(string key, float def)
        {
            float value;
            return float.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : def;
        }

        private static void SetFloat(string key, float value)
        {
            // The "R" format keeps enough digits to round-trip, so 0.1f is written such that
            // float.TryParse yields the same 0.1f; small values may come out in exponent form such
            // as "1E-05", which NumberStyles.Float accepts.
            SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static string GetString(string key, string def)
        {
            return PlayerPrefs.GetString(key, def);
        }

        private static void SetString(string key, string value)
        {
            // A null value is stored as an empty text, which the typed getters then read as their
            // defaults.
            PlayerPrefs.SetString(key, value ?? string.Empty);
            // Saving on every write makes each setter touch storage; setting several values in a
            // row saves once per value.
            PlayerPrefs.Save();
        }
    }
}
