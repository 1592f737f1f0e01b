/*
 * Static helpers that read the PlayerData singleton for money, bankruptcy and role state. They
 * sort amounts into four money steps with display text and validate nicknames. They also build
 * folder, atlas and sprite names for role images: the SetMM* methods combine GetRoleAtlasType,
 * GetAtlasName, GetAtlasPath and GetSpriteName, then load through SetAtlas, whose callback decides
 * on any fallback. The voice helpers turn a role's design row into clip names.
 */
using UnityEngine;
using TitanUtil;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Form;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Common;
using Game.Core.Conf;
using Game.Conf;
using Game.Form.Table;
using System;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Project;
using Game.Project.Definition;
using System.Text.RegularExpressions;
using System.Text;
using Game.Form.Row;
using Game.Project.Manager;
// Prvoide static functions which can be called by lua codes.
public static class GameFunc
{
	/// <summary>
	/// Kind of role image. Each value picks a folder in GetAtlasPath and a name pattern in
	/// GetAtlasName and GetSpriteName.
	/// </summary>
	public enum RoleAtlasType{
		HALF_FIRST		= 0,
		HALF 	 		= 1,
		INGAME_SIDE	    = 2,
	    INGAME_FACE     = 3,
		ICON			= 4,
	};


    //檢查金額是否足夠
    public static bool IsMoneyEnough(uint moneyType, uint moneyAmount)
    {
        // GetMoney returns 0 for an unknown type, so in that case only an amount of 0 counts as
        // enough.
        double nowMoneyAmount = GetMoney(moneyType);
        return nowMoneyAmount>= moneyAmount;
    }

    //取得金錢數值
    public static double GetMoney(uint moneyType)
    {
        // Type 2 reads Gold and type 1 reads Bonus. Any other type is logged and yields 0.
        string _moneyType = moneyType.ToString();
        switch (_moneyType)
        {
            case "2":
                return Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Info.Gold;
            case "1":
                return Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Info.Bonus;
            default:
                DebugTracer.Error(DebugTracer.KEY_ERROR, "unknown money type:%s.", _moneyType);
                return 0;
        }
    }

    //金額轉換：1~4  ex:100=>1   55000=>2  ...
    public static string GetMoneyStep(double moneyAmount)
    {
        string step;
        // The bounds are half-open: 49999 gives "1", 50000 gives "2", 199999 gives "2", 200000
        // gives "3", and 600000 or more gives "4".
        if(moneyAmount<50000)
        {
            step="1";
        }
        else if(moneyAmount>=50000 && moneyAmount<200000)
        {
            step="2";
        }
        else if(moneyAmount>=200000 && moneyAmount<600000)
        {
            step = "3";
        }
        else
        {
            step = "4";
        }
        return step;
    }

    //金錢數額文字說明
    public static string GetMoneyStepText(string step)
    {
        // Steps 1 to 4 map to text ids 1201 to 1204. Any other step is logged and returns an empty
        // string.
        string text = string.Empty;
        switch(step)
        {
            case "1":
                text = DefString.GetString(1201);
                break;
            case "2":
                text = DefString.GetString(1202);
                break;
            case "3":
                text = DefString.GetString(1203);
                break;
            case "4":
                text = DefString.GetString(1204);
                break;
            default:
                DebugTracer.Error(DebugTracer.KEY_ERROR, "unknown money step:%s.", step);
                break;
        }
        return text;
    }

	//玩家是否破產
	private static bool IsBankruptcy()
	{
		double currentGold = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Info.Gold;
		double bankruptGold = SingletonBase<DefineValue>.Instance.GetBankruptcyProtectGoldAmount();
		// Strictly below the protect threshold, so gold equal to the threshold does not count as
		// bankrupt.
		return bankruptGold > currentGold;
	}

	//檢查是否可使用破產保護
	public static bool CheckBankruptcyProtect()
	{
		int countdown = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.BankruptcyProtect.CalaulateCountdown();
		bool enable = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.BankruptcyProtect.Enabled;
		// All three conditions must hold: the countdown has run out (0 or below), the player is
		// bankrupt, and the protection is enabled.
		if (countdown <= 0 && IsBankruptcy() && enable)
		{
			return true;
		}
		return false;
	}

    //檢查暱稱
    public static bool CheckName(string name)
    {
        // Deletes the allowed characters: ASCII letters, digits, underscore and CJK ideographs
        // U+4E00 to U+9FFF. Anything left over rejects the name.
        string str = Regex.Replace(name, "[a-zA-Z_0-9]", string.Empty);
        str = Regex.Replace(str, @"[\u4E00-\u9FFF]", string.Empty);
        if (str.Length > 0)
        {
            return false;
        }
        // Weighted length: each char counts its UTF-8 byte size capped at 2, so ASCII counts 1 and
        // a CJK ideograph counts 2. Example: "ab" plus four ideographs is 2+8=10 and passes; five
        // ideographs plus one letter is 11 and fails; an empty name is 0 and fails.
        int length = 0;
        int bytenum = 0;
        foreach (char c in name)
        {
            bytenum = Encoding.UTF8.GetByteCount(c.ToString());
            if(bytenum > 2)
            {
                bytenum = 2;
            }
            length += bytenum;
        }
        if (length > 10 || length < 1)
        {
            return false;
        }
        return true;
    }

    public static bool IsNameEqual(string name1, string name2)
    {
        // Case-insensitive comparison, under the culture rules of String.Compare.
        return String.Compare(name1, name2, true) == 0? true:false;
    }
    
    public static RoleZhDesignData GetRoleDesignData(int roleId)
    {
        RoleZhDesignTable table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleZhDesignTable>();
        // Returns null when the table is not loaded or has no row for roleId.
        return null == table ? null : table.GetDesignData(roleId);
    }

	//取得資料夾路徑
	public static string GetAtlasPath(RoleAtlasType roleAtlasType)
	{
		string path;
		switch(roleAtlasType)
		{
		case RoleAtlasType.HALF_FIRST:
			path = GuiPathDefine.CHARACTERHALFFIRSTROOT;
			break;
		case RoleAtlasType.HALF:
			path = GuiPathDefine.CHARACTERHALFROOT;
			break;
		case RoleAtlasType.INGAME_SIDE:
        // Both in-game types share one folder; GetSpriteName tells them apart.
        case RoleAtlasType.INGAME_FACE:
			path = GuiPathDefine.CHARACTERHALFINGAMEROOT;
			break;
		case RoleAtlasType.ICON:
			path = GuiPathDefine.CHARACTERICONROOT;
			break;
		default:
			path = "MM_half_0_0";
			break;
		}
		return path;
	}

	//取得圖集名稱
	public static string GetAtlasName(RoleAtlasType roleAtlasType, int roleId, int clothesId=0)
	{
		string atlasName;
		if(roleAtlasType==RoleAtlasType.ICON)
		{
			// Icons use one shared atlas. In-game atlases are per role and clothes: role 3 with
			// clothes 2 and face gives "mm_face_3_2".
			atlasName = "icon_MM";
		}
		else if(roleAtlasType==RoleAtlasType.INGAME_FACE)
		{
			atlasName = string.Format("mm_face_{0}_{1}", roleId, clothesId);
		}
		else if(roleAtlasType==RoleAtlasType.INGAME_SIDE)
		{
			atlasName = string.Format("mm_side_{0}_{1}", roleId, clothesId);
		}
		else
		{
			// Half-body atlas names come from the role's design row, so clothesId is not used
			// here. A missing table or row returns null, which callers treat as the signal to fall
			// back.
			RoleAtlasDesignTable m_designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleAtlasDesignTable>();
			if(null == m_designTable)
			{
				return null;
			}
			
			RoleAtlasDesignData m_design = m_designTable.GetDesignData(roleId);
			
			if(m_design == null)
			{
				return null;
			}
			
			switch(roleAtlasType)
			{
			case RoleAtlasType.HALF_FIRST:
				atlasName = m_design.mm_half_first;
				break;
			case RoleAtlasType.HALF:
				atlasName = m_design.mm_half;
				break;
			default:
				atlasName = null;
				break;
			}
		}
		return atlasName;
	}

	//取得圖名
	public static string GetSpriteName(RoleAtlasType roleAtlasType, int roleId, int clothesId = 0, bool face=false, int emotion=1)
	{
		string spriteName;
		switch(roleAtlasType)
		{
		case RoleAtlasType.HALF_FIRST:
		case RoleAtlasType.HALF:
			spriteName = string.Format("MM_half_{0}_{1}", roleId, clothesId);
			break;
		case RoleAtlasType.INGAME_SIDE:
        case RoleAtlasType.INGAME_FACE:
			// Example: face true, role 3, clothes 2, emotion 1 gives "face_3_2_1"; with face false
			// it gives "side_3_2_1".
			spriteName = string.Format("{0}_{1}_{2}_{3}", face?"face":"side", roleId, clothesId, emotion);
			break;
		case RoleAtlasType.ICON:
			spriteName = string.Format("icon_MM_{0}", roleId);
			// Emotion 1 selects the "_2" variant: role 5 gives "icon_MM_5_2", while any other
			// emotion gives "icon_MM_5".
			if(emotion == 1)
			{
				spriteName += "_2";
			}
			break;
		default:
			spriteName = "MM_half_0_0";
			break;
		}
		return spriteName;
	}

	//取得角色圖類型
	public static RoleAtlasType GetRoleAtlasType(int clothesId, bool isInGame, bool face = false)
	{
		if(isInGame)
		{
			return  face? RoleAtlasType.INGAME_FACE: RoleAtlasType.INGAME_SIDE;
		}
		// Outside the game, clothes 1 uses the first-outfit atlas and any other clothes use the
		// regular half atlas.
		return  clothesId == 1? RoleAtlasType.HALF_FIRST: RoleAtlasType.HALF;
	}

	//取得目前半身圖集
	public static string GetNowMMAtlasName()
	{
		// Uses the player's current CharNo and ClothNo. A null name falls back to the "photo"
		// atlas.
		string atlasName = GetAtlasName(GetRoleAtlasType(Game.Core.Common.SingletonBase<PlayerData>.Instance.Role.ClothNo, false), 
		                                               		 			Game.Core.Common.SingletonBase<PlayerData>.Instance.Role.CharNo);
		if(atlasName == null)
		{
			atlasName = "photo";
		}
		return atlasName;
	}

	//MM半身圖
	public static void SetMMHalfAtlas(UISprite sprite, int roleId, int clothesId)
	{
		string spriteName;
		// clothesId only selects HALF_FIRST or HALF here; the atlas name itself comes from the
		// design row.
		string atlasName = GetAtlasName(GetRoleAtlasType(clothesId, false), roleId);

		string folderName;
		if (!string.IsNullOrEmpty(atlasName))
		{
			folderName = GetAtlasPath(GetRoleAtlasType(clothesId, false));
			// HALF and HALF_FIRST share one sprite-name format, so HALF is passed for both.
			spriteName = GetSpriteName(RoleAtlasType.HALF, roleId, clothesId, false, 1);
		}
		else
		{
			// No atlas for this role, so the placeholder sprite in the replacement folder is used
			// directly.
			atlasName = "photo";
			folderName = GuiPathDefine.CHARACTERHALFREPLACEROOT;
			spriteName = "MM_half_0_0";
		}

		SetAtlas(sprite, folderName, atlasName, spriteName, (success, args)=>{
			// A failed load also falls back; sprite.atlas is only read after a successful load.
			if (!success || null == sprite.atlas.GetSprite(spriteName))
			{
				// The fallback load passes no callback, so a failing placeholder is not retried.
				SetAtlas(sprite, GuiPathDefine.CHARACTERHALFREPLACEROOT, "photo", "MM_half_0_0");
			}
		});
	}

	//MMicon圖
	public static void SetMMIconAtlas(UISprite sprite, int roleId, int emotion = 0)
	{
		string atlasName = GetAtlasName(RoleAtlasType.ICON, roleId);
		string folderName = GetAtlasPath(RoleAtlasType.ICON);
		string spriteName = GetSpriteName(RoleAtlasType.ICON, roleId, 0, false, emotion);

		SetAtlas(sprite, folderName, atlasName, spriteName, (success, args)=>{
			if (!success)
			{
				// Icons have no placeholder; a failed load just hides the sprite.
				sprite.enabled = false;
			}
		});
	}

	//MM半身圖 遊戲中
	public static void SetMMHalfInGameAtlas(UISprite sprite, int roleId, int clothesId, bool face, int emotion)
	{
        // face is passed here so that the atlas name uses face or side.
        string atlasName = GetAtlasName(GetRoleAtlasType(clothesId, true, face), roleId, clothesId);
		string spriteName;
		string folderName;
		if (null != atlasName)
		{
			// Without face these calls yield INGAME_SIDE. Both in-game types share the folder, and
			// GetSpriteName takes face separately, so the result matches the face case.
			folderName = GetAtlasPath(GetRoleAtlasType(clothesId, true));
			spriteName = GetSpriteName(GetRoleAtlasType(clothesId, true), roleId, clothesId, face, emotion);
		}
		else
		{
			atlasName = "MM_ingame_1_2_1";
			folderName = GuiPathDefine.CHARACTERHALFINGAMEROOT;
			spriteName = face? "MM_half_face_2_1_1" : "MM_half_side_2_1_1";
		}

		// Failure is only logged; no fallback is loaded.
		SetAtlas(sprite, folderName, atlasName, spriteName, (success, args)=>{
			if (!success)
			{
				Log.Warn("Set Atlas Fail !");
				return;
			}
			
		});
	}
	
	//設置圖集
	public static void SetAtlas(UISprite sprite, string path, string atlasName, string spriteName, AssignAtlasCtrl.CompleteCallback doneCb=null)
	{
		// Packs the request into AssignAtlasData and hands it to the AssignAtlasCtrl on the
		// sprite's GameObject. doneCb may be null, as in the fallback load in SetMMHalfAtlas.
		AssignAtlasCtrl atlasCtrl = sprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
		AssignAtlasData assiagnatlasData = new AssignAtlasData();
		assiagnatlasData.path = path;
		assiagnatlasData.atlasName = atlasName;
		assiagnatlasData.spriteName = spriteName;
		assiagnatlasData.cb = doneCb;
		atlasCtrl.SetAtlas(assiagnatlasData);
	}

	//取得MM的語音
	public static AudioBuilder GetMMVoiceBuilder(int roleId)
	{
		// Returns null when the role has no design row. Otherwise each clip name listed for the
		// role's voice_type is added in order.
		RoleZhDesignData role_design = GetRoleDesignData(roleId);
		if (role_design == null)
		{
			DebugTracer.Error(DebugTracer.KEY_ERROR, "Get role data fail.[roldId:({0})]", roleId);
			return null;
		}
		AudioBuilder audioBuilder = new AudioBuilder(Game.Core.Audio.AudioType.Voice);
		List<string> clip = Game.Project.Manager.AudioManager.VoiceNameList(role_design.voice_type);
		for (int i = 0; i < clip.Count; i++ )
		{
			audioBuilder.AddClipToBuild(clip[i]);
		}
		
		return audioBuilder;
	}
	
	//取得語音名稱
	public static string GetMMVoiceName(int roleId, string action, string tileNum = null)
	{
		int atype;
		int btype;
		// Discard voices use type 1, with the tile number as subtype (0 when none). Other actions
		// get "a,b" from SwitchVoiceType, and a first part of OTHER means no voice. Example:
		// voice_type 2 discarding tile "15" gives "mj_2_1_15_1".
		if("DISCARD" == action)
		{
			atype = 1;
			if(tileNum != null)
			{
				btype = Convert.ToInt32(tileNum);
			}
			else
			{
				btype = 0;
			}
			
		}
		else
		{
			string[] parts = Game.Project.Manager.AudioManager.SwitchVoiceType(action).Split(',');
			if(Convert.ToInt32(parts[0]) == (int)Game.Project.CommonVoiceType.OTHER)
			{
				return null;
			}
			atype = Convert.ToInt32(parts[0]);
			btype = Convert.ToInt32(parts[1]);
		}
		// The role lookup comes after the action checks, so an OTHER action returns null without
		// reading the table.
		RoleZhDesignData role_design = GetRoleDesignData(roleId);
		if(role_design == null)
		{
			return null;
		}
		return string.Format("mj_{0}_{1}_{2}_1", role_design.voice_type, atype, btype);
	}

	//取得道具內容
	public static Game.Project.Data.ItemDetail GetItemDetial(int itemId, int itemAmount)
	{
		// The ints are cast to uint before the lookup.
		return ItemManager.CreateItemDetail((uint)itemId, (uint)itemAmount);
	}

	//轉成List類型
	public static List<object> NewList(LuaInterface.LuaTable lua_table)
	{
		// Copies the values from lua_table.ToArray() into a new list.
		List<object> list = new List<object>(lua_table.ToArray());
		return list;
	}

	/// <summary>
	/// Extension that writes each element's ToString on its own line, or "list is empty\n" for an
	/// empty list.
	/// </summary>
	public static string ZenrotorDump<T>(this List<T> list)
	{
		string info = string.Empty;
		if(list.Count == 0)
		{
			info = "list is empty\n";
			return info;
		}
		for( int i=0;i<list.Count;i++)
		{
			T obj = list[i];
			info = info + obj.ToString() + "\n";
		}
		
		return info;
	}
}
