/*
 * Folder holding fx particle prefabs, under the art path.
 */
using Game.Core.Common;

namespace Game.Core.Fx {
public static class FxPathDefine {
    public static readonly string Root = FilePath.ArtPath + "/fx/particle";
}
}
