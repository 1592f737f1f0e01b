/*
 * Sort direction codes: ASC is 1 and DESC is 2, so the default 0 matches neither.
 */
namespace Game.Project.Definition
{
    public enum OrderType
    {
        ASC = 1,
        DESC = 2
    }
}
