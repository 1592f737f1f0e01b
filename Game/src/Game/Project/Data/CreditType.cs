/*
 * Integer codes for credit levels and the sprite names shown for them. GetSpriteName returns an
 * empty string for None but null for any unlisted code, so callers can tell the two apart.
 */
namespace Game.Project.Data{
public static class CreditType {
    public const int None = 0;
    public const int Gold = 1;
    public const int Silver = 2;
    public const int Copper = 3;
    public const int Blocked = 9999;

    public static string GetSpriteName(int type) {
        switch (type) {
            case Gold: return "credibility_1";
            case Silver: return "credibility_2";
            case Copper: return "credibility_3";
            case Blocked: return "credibility_4";
            case None: return string.Empty;
            default: return null;
        }
    }
}
}
