/*
 * Fixed numeric codes for the slot machine: event ids, server error codes, an award case and a
 * machine notify command. The event ids are sparse rather than ordinal. Slot1Event builds its
 * constants from Slot1EventId, so renumbering a member here changes the ids those events are
 * raised with.
 */
namespace Game.Project.Player
{
    /// <summary>
    /// 拉霸机事件编号
    /// </summary>
    public enum Slot1EventId
    {
        ADD_MACHINE = 1,
        UPDATE_PRICE_RECORD = 2,
        KEEPING_DATA_CHANGE = 4,
        LOBBY_RECONNECT = 5,
        LOBBY_ROOM_SWITCH = 6,
        JP1_CHANGE = 11,
        JP2_CHANGE = 12,
        UPDATE_FREE_PLAY_TIMES = 21,
        ALLOW_SPIN = 22,
        PLAYING_MACHINE_DATA = 23,
        UPDATE_BET_LIST_BY_MACHINE_NOTICE = 24,
        UPDATE_TICKET = 25,
        GAME_RECONNECT = 26,
        BET_SUCCESS = 103,
        ERROR_CODE = 104,
        PLAY_SUCCESS = 104,
    }

    /// <summary>
    /// 拉霸机服务器错误码
    /// </summary>
    public enum Slot1ErrorCode
    {
        ERROR_NONE = 0,
        ERROR_SLOT1_KEEP_FULL = 1,
        ERROR_SLOT1_MACHINE_OCCUPIED = 2,
        ERROR_SLOT1_MACHINE_HAS_RESERVED = 3,
        ERROR_SLOT1_PLAYER_MONEY_NOT_ENOUGH = 4,
        ERROR_SLOT1_RESERVE_OPERATION_FREQUENTLY = 5,
        ERROR_SLOT1_MACHINE_PLAY_AGAIN = 1,
    }

    public enum slot1_award_case
    {
        case_scatter = 20,
    }

    public enum slot1_machine_notify_cmd
    {
        allow_spin = 1,
    }
}
