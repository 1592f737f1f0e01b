/*
 * Members run 1 to 12, then WEB at 99. NONE is 1, so the default value 0 matches no member.
 */
namespace Game.Gui.Panel
{
    public enum EventLinkType
    {
        NONE = 1,
        ATTEND = 2,
        STORE = 3,
        DEPOSIT = 4,
        TABLELIST = 5,
        ITEM = 6,
        PHOTO = 7,
        PRIZE = 8,
        MJ = 9,
        SLOT1 = 10,
        SLOT2 = 11,
        DERBY = 12,

        WEB = 99
    }
}
