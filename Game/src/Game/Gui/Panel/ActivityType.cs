/*
 * Members run 1 through 9, so default(ActivityType), which is 0, names none of them.
 */
namespace Game.Gui.Panel
{
    public enum ActivityType
    {
        LOBBY = 1,
        ATTEND = 2,
        STORE = 3,
        DEPOSIT = 4,
        TABLELIST = 5,
        ITEM = 6,
        PHOTO = 7,
        PRIZE = 8,
        FB = 9
    }
}
