// The game's generated binder (missing from the project, rewritten): registers every *Wrap class in the Lua
// module of its type. A wrap is found by its class name, so the binder builds while some wraps do not yet;
// those are left out and listed in Unbound.
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;

public static class LuaBinder
{
    // module path, then the wrap classes registered in it
    static readonly string[][] Modules =
    {
        new[] { "", "TitanRpcUtilforLuaWrapWrap", "TitanServerRpcSenderWrap", "HLUAWrap", "HLuaBehaviourWrap", "UISpriteWrap", "UILabelWrap", "UIEventListenerWrap" },
        new[] { "rpc", "rpc_RpcWrap" },
        new[] { "com.telveza.mars", "com_telveza_mars_TelephoneVerifyPlatformWrap" },
        new[] { "System.Collections.Generic", "System_Collections_Generic_List_Game_Project_Data_DailyRewardDataWrap",
            "System_Collections_Generic_Dictionary_string_UnityEngine_Vector3Wrap", "System_Collections_Generic_Dictionary_double_UISpriteWrap" },
        new[] { "UnityEngine", "UnityEngine_ComponentWrap", "UnityEngine_GameObjectWrap", "UnityEngine_TransformWrap" },
        new[] { "Game.Common", "Game_Common_GameTimeWrap", "Game_Common_DefStringWrap" },
        new[] { "Game.Core.Audio", "Game_Core_Audio_BuildAudioRequestWrap" },
        new[] { "Game.Core.Event",
            "Game_Core_Event_EventDispatcher_Game_Project_Player_MjLobbyPopupEventWrap",
            "Game_Core_Event_EventDispatcher_Game_Project_Player_PlatformLobbyPopupEventWrap",
            "Game_Core_Event_EventDispatcher_Game_Project_Player_Slot1LobbyPopupEventWrap",
            "Game_Core_Event_EventDispatcher_Game_Project_Player_RankingEventWrap", "Game_Core_Event_EventDispatcher_Game_Project_Player_InfoEventWrap" },
        new[] { "Game.Core.Gui.Panel", "Game_Core_Gui_Panel_PanelManagerWrap" },
        new[] { "Game.Gui.Component", "Game_Gui_Component_UiSlotDiskWrap", "Game_Gui_Component_GridItemPersonalInfoTitleWrap",
            "Game_Gui_Component_UiMarqueeWrap", "Game_Gui_Component_UiChatMessageWrap",
            "Game_Gui_Component_UiLobbyCertificateWrap" },
        new[] { "Game.Gui.Panel", "Game_Gui_Panel_PanelRankingWrap" },
        new[] { "Game.Core.Scene", "Game_Core_Scene_SceneManagerWrap", "Game_Core_Scene_SceneGlobalWrap", "Game_Core_Scene_SceneBaseWrap" },
        new[] { "Game.Project", "Game_Project_PlayerDataWrap", "Game_Project_LuckyDepositWrap" },
        new[] { "Game.RpcImplement", "Game_RpcImplement_RpcSenderWrap" },
        new[] { "Game.Form.Row", "Game_Form_Row_RankingDesignDataWrap", "Game_Form_Row_RankingRewardDesignDataWrap" },
        new[] { "Game.Project.Definition", "Game_Project_Definition_ItemTypeWrap" },
        new[] { "Game.Project.Global.Popup",
            "Game_Project_Global_Popup_GetItemWrap", "Game_Project_Global_Popup_MessageBoxWrap",
            "Game_Project_Global_Popup_PhoneIdentifyWrap", "Game_Project_Global_Popup_PlatformMessageBoardWrap" },
        new[] { "Game.Project.Manager", "Game_Project_Manager_BgmNameWrap", "Game_Project_Manager_ItemManagerWrap" },
        new[] { "Game.Project.Mj.GameInfoData", "Game_Project_Mj_GameInfoData_SignUpAgainInfoWrap" },
        new[] { "Game.Project.Player",
            "Game_Project_Player_BankruptcyProtectDataWrap", "Game_Project_Player_BankruptcyProtectEventTypeWrap",
            "Game_Project_Player_BankruptcyProtectEventWrap", "Game_Project_Player_DailyMissionEventTypeWrap",
            "Game_Project_Player_DailyMissionWrap", "Game_Project_Player_DailyRewardWrap", "Game_Project_Player_EvaluationWrap",
            "Game_Project_Player_EventInfoWrap", "Game_Project_Player_FriendEventTypeWrap", "Game_Project_Player_InfoEventTypeWrap",
            "Game_Project_Player_InfoEventWrap", "Game_Project_Player_InfoWrap", "Game_Project_Player_MessageEventTypeWrap",
            "Game_Project_Player_MessageWrap", "Game_Project_Player_MjLobbyPopupEventTypeWrap", "Game_Project_Player_MjLobbyPopupEventWrap",
            "Game_Project_Player_PlatformLobbyPopupEventTypeWrap", "Game_Project_Player_PlatformLobbyPopupEventWrap",
            "Game_Project_Player_PlayerFriendWrap", "Game_Project_Player_PlayerRankingWrap", "Game_Project_Player_PrepaidPromotionWrap",
            "Game_Project_Player_RoleDataWrap", "Game_Project_Player_RoleEventTypeWrap", "Game_Project_Player_Slot1LobbyPopupEventTypeWrap",
            "Game_Project_Player_Slot1LobbyPopupEventWrap", "Game_Project_Player_Slot2LobbyPopupEventTypeWrap",
            "Game_Project_Player_Slot2LobbyPopupEventWrap", "Game_Project_Player_SystemNoticeWrap", "Game_Project_Player_RankingEventWrap" },
        new[] { "Game.Project.Player.Acc", "Game_Project_Player_Acc_PlayerAccWrap" },
        new[] { "Game.Project.Player.Backpack", "Game_Project_Player_Backpack_BackpackDataWrap", "Game_Project_Player_Backpack_BackpackEventTypeWrap" },
        new[] { "Game.Project.Player.Bank", "Game_Project_Player_Bank_BankDataWrap" },
        new[] { "Game.Project.Player.GamePlatform",
            "Game_Project_Player_GamePlatform_GamePlatformEventTypeWrap", "Game_Project_Player_GamePlatform_GamePlatformEventWrap",
            "Game_Project_Player_GamePlatform_PlatformInfoWrap", "Game_Project_Player_GamePlatform_PlayerGamePlatformWrap" },
        new[] { "Game.Project.Player.Slot2Data", "Game_Project_Player_Slot2Data_KeepingMachineDataWrap" },
        new[] { "Game.Scene", "Game_Scene_SceneNameDefineWrap" },
    };

    /// <summary>Wrap classes of the list that are not in this build (their game classes do not compile yet).</summary>
    public static readonly List<string> Unbound = new List<string>();

    public static void Bind(LuaState L)
    {
        Unbound.Clear();
        Assembly asm = typeof(LuaBinder).Assembly;
        L.BeginModule(null);
        foreach (string[] module in Modules)
        {
            string[] path = module[0].Length == 0 ? new string[0] : module[0].Split('.');
            foreach (string part in path) L.BeginModule(part);
            for (int i = 1; i < module.Length; i++)
            {
                Type wrap = asm.GetType(module[i]);
                MethodInfo register = wrap == null ? null : wrap.GetMethod("Register", BindingFlags.Public | BindingFlags.Static);
                if (register == null) { Unbound.Add(module[i]); continue; }
                ((Action<LuaState>)register.CreateDelegate(typeof(Action<LuaState>)))(L);
            }
            foreach (string part in path) L.EndModule();
        }
        L.EndModule();
    }
}
