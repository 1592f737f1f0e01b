/// <summary>
/// Holds a transform path into the horse model.
/// </summary>
public static class HorseCtrlDefine
{
    /// <summary>
    /// The path uses slashes and runs from the root bone down to the hp_top node.
    /// </summary>
    public const string HORSE_HEAD_ROAD = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Neck3/Bip001 Head/hp_top";	
}
