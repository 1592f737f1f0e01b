namespace Game.Project
{
    /// <summary>
    /// Voice group of a table action (AudioManager.SwitchVoiceType's first number); OTHER has no voice.
    /// </summary>
    public enum CommonVoiceType
    {
        OTHER = 9,
    }
}
