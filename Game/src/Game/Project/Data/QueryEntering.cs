/*
 * Has one member, Normal, set to 1, so the default 0 matches nothing.
 */
namespace Game.Project.Data
{
    public enum QueryEntering
    {
        Normal = 1
    }
}
