namespace Game.Project.Player
{
    /// <summary>
    /// Event ids both slot games share (Slot1EventType / Slot2EventType hold the same numbers up to 24).
    /// </summary>
    public enum eSlotEvent
    {
        SystemNotice = Slot1EventType.OnSystemNotice,
        PlayMachineData = Slot1EventType.OnPlayingMachineData,
        SignIn = Slot1EventType.OnReplySignIn,
    }

    /// <summary>
    /// A slot machine's state as the server sends it (Slot2Data.MachineData.MACHINE_STATE_*).
    /// </summary>
    public enum machine_state
    {
        MACHINE_STATE_FREE = Slot2Data.MachineData.MACHINE_STATE_EMPTY,
        MACHINE_STATE_PLAYING = Slot2Data.MachineData.MACHINE_STATE_PLAY,
        MACHINE_STATE_KEEPING = Slot2Data.MachineData.MACHINE_STATE_RESERVE,
    }

    /// <summary>
    /// "sign_in_type" of a machine sign-in: 1 enters the machine given by machine_no, 2 lets the server pick.
    /// </summary>
    public enum position_type
    {
        POS_TYPE_MACHINE = 1,
        POS_TYPE_AUTO = 2,
    }

    /// <summary>
    /// String-table ids of the machine grid texts (DefString.GetString); a missing row shows "#id".
    /// </summary>
    public enum slot_zenrotor
    {
        STR_WAITING = 5315,
        STR_CHANGE_MACHINE_CONFIRM = 5312,
        STR_ENTER_PLAYING_CONTENT = 5313,
        STR_ENTER_KEEPING_CONTENT = 5314,
    }

    /// <summary>
    /// The award record lists of the slot2 record panel (Slot2Data.AwardRecordData types).
    /// </summary>
    public enum enWinRecordType
    {
        ENWINRECORD_GRAND = Slot2Data.AwardRecordData.AWARD_RECORD_TYPE_JP1,
        ENWINRECORD_ALL = Slot2Data.AwardRecordData.AWARD_RECORD_TYPE_JP2,
        ENWINRECORD_PERSONAL = Slot2Data.AwardRecordData.AWARD_RECORD_TYPE_SELF,
    }
}
