-- GamePlatformDesign: the game platforms (ids of Game.Project.Player.GamePlatform.GamePlatformEnum) with
-- their name and the scenes (Game.Scene.SceneNameDefine) of their lobby and of their table.
return {
    { id = 1, name = "lobby",   lobby_scene = "platformlobby" },
    { id = 2, name = "mahjong", lobby_scene = "lobby",         play_scene = "play" },
    { id = 3, name = "slot1",   lobby_scene = "slot1lobby",    play_scene = "slot1play", machine = true },
    { id = 4, name = "slot2",   lobby_scene = "slot2lobby",    play_scene = "slot2play", machine = true },
    { id = 5, name = "derby",   lobby_scene = "derbybet",      play_scene = "derbyplay" },
}
