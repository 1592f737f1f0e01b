namespace Game.Gui.Panel
{
    /// <summary>
    /// String-table ids of the slot1 lobby texts (DefString.GetString); a missing row shows "#id".
    /// </summary>
    public enum eText
    {
        BtnAutoMatch = 5331,
        Btn_keepinf = 5332,
        Slot1MachineNoXX = 5333,
    }
}
