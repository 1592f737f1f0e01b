namespace Game.Project.Player {
    /// <summary>
    /// Role list categories of RoleFormDatas.GetRoleCategory: 1 all, 3 owned, 4 not owned; the
    /// filter buttons report index + 1, so the time and other filters are 7 and 8.
    /// </summary>
    public enum CateTypeDef {
        CateAll = 1,
        CateRole = 3,
        CateNotOwned = 4,
        CateTime = 7,
        CateOther = 8,
    }

    /// <summary>
    /// Codes the companion picker reports besides a role id (role ids start at 1).
    /// </summary>
    public enum AccompanyButtonEvent {
        Close = 0,
    }
}
