namespace Game.Project
{
    /// <summary>
    /// Voice groups of AudioManager.SwitchVoiceType ("group,index"); OTHER is an action with no voice.
    /// </summary>
    public enum CommonVoiceType
    {
        OTHER = 9,
    }
}
