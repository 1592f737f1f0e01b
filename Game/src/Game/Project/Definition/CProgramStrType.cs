/*
 * Holds two string keys, "1" and "2", telling two kinds of string apart.
 */
namespace Game.Project.Definition {
    public static class CProgramStrType {
        public const string STRING_ID = "1";
        public const string RAW_STRING = "2";
    }
}
