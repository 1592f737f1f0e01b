/*
 * Holds one int event number, ShowLuckyDeposit, equal to 1.
 */
namespace Game.Project
{
    public static class LuckyDepositEventType
    {
        public const int ShowLuckyDeposit = 1;
    }
}
