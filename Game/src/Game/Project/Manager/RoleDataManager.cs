/*
 * Static helpers that read and edit the role list held in PlayerData.Instance.Role.RoleLists,
 * where each role is found by RoleId and carries a Clothes dictionary keyed by cloth id as a
 * decimal string. Server payloads arrive as JSON objects with numeric string keys, which
 * ModifyListProperty and ChangeRole parse into dictionaries and apply field by field.
 * ModifyRoleList adds or updates a role and then re-sorts the list by ascending RoleId, and
 * ChangeClothUseState leaves exactly one cloth per role with useState 1. GetRoleClothes,
 * GetRoleUsingCloth and ChangeClothUseState assume the role exists, while the Check and IsNew
 * helpers return false or do nothing when it does not.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Player;
using Newtonsoft.Json;

namespace Game.Project.Manager
{
    public class RoleDataManager
    {
        public RoleDataManager() { }
        /// <summary>
        /// Linear search on RoleId; yields null when no role matches, which the existence checks
        /// below rely on.
        /// </summary>
        public static RoleListDatas GetRoleData(int nId)
        {
            RoleListDatas data = null;
            data = SingletonBase<PlayerData>.Instance.Role.RoleLists.Find((RoleListDatas x) => { return x.RoleId == nId; });
            return data;
        }
        public static Dictionary<string, ClothStatus> GetRoleClothes(int id)
        {
            // Precondition: the role must exist, since a null from GetRoleData is dereferenced
            // here.
            return GetRoleData(id).Clothes;
        }
        public static int GetRoleUsingCloth(int id)
        {
            Dictionary<string, ClothStatus> cloths = GetRoleClothes(id);
            // Returns the first key whose useState is 1, converted to int, or 0 when no cloth is
            // in use; a non-numeric key would make Convert.ToInt32 throw FormatException.
            foreach (var cloth in cloths.Keys)
            {
                if (cloths[cloth].useState == 1)
                {
                    return Convert.ToInt32(cloth);
                }
            }
            return 0;
        }
        public static void ChangeClothUseState(int id, int clothId)
        {
            Dictionary<string, ClothStatus> cloths = GetRoleClothes(id);
            string str_clothId = clothId.ToString();
            // Adding the missing key before the loop means the loop below also marks it in use.
            if(!cloths.ContainsKey(str_clothId))
            {
                cloths.Add(str_clothId, new ClothStatus());
            }
            // Only the entries' fields change, not the dictionary, so enumerating Keys stays
            // valid. Example: {"1": in use, "2": not} with clothId 2 ends as {"1": 0, "2": 1}.
            foreach (var cloth in cloths.Keys)
            {
                if (str_clothId == cloth)
                {
                    cloths[cloth].useState = 1;
                }
                else
                {
                    cloths[cloth].useState = 0;
                }
            }
        }
        public static bool CheckRoleDataExist(int id)
        {
            return GetRoleData(id) == null ? false : true;
        }
        public static bool CheckRoleClothesExist(int id, int clothId)
        {
            // Checked first because GetRoleClothes would throw on a missing role.
            if (GetRoleData(id) == null)
            {
                return false;
            }
            Dictionary<string, ClothStatus> cloths = GetRoleClothes(id);
            string str_clothId = clothId.ToString();
            return cloths.ContainsKey(str_clothId);
        }
        public static void ModifyRoleList(int id, object param = null)
        {
            // A missing role is built from param by the RoleListDatas constructor; an existing one
            // is patched by ModifyListProperty, which needs param to be non-null JSON object text.
            RoleListDatas data = GetRoleData(id);
            if (data == null)
            {
                data = new RoleListDatas(id, param);
                SingletonBase<PlayerData>.Instance.Role.RoleLists.Add(data);
            }
            else
            {
                ModifyListProperty(data, param);
            }
            // Re-sorting after every change keeps the list in ascending RoleId order, e.g. adding
            // role 2 to [1, 3] gives [1, 2, 3].
            SingletonBase<PlayerData>.Instance.Role.RoleLists.Sort(SortRoleList);
        }
        /// <summary>
        /// Comparison for List.Sort: negative, zero or positive as compA.RoleId is less than, equal
        /// to or greater than compB.RoleId.
        /// </summary>
        public static int SortRoleList(RoleListDatas compA, RoleListDatas compB)
        {
            int nSortNumA = compA.RoleId;
            int nSortNumB = compB.RoleId;

            if (nSortNumA < nSortNumB)
            {
                return -1;
            }
            else if (nSortNumA > nSortNumB)
            {
                return 1;
            }

            return 0;
        }
        private static void ModifyListProperty(RoleListDatas role, object param)
        {
            // param.ToString() must be a JSON object; each known key updates one field and absent
            // keys leave that field unchanged.
            Dictionary<string, object> dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(param.ToString());
            var key_21 = dic.ContainsKey("21");
            var key_22 = dic.ContainsKey("22");
            var key_25 = dic.ContainsKey("25");
            var key_23 = dic.ContainsKey("23");
            var key_3 = dic.ContainsKey("3");
            if (key_21)
            {
                role.OwnState = Convert.ToInt32(dic["21"]);
            }
            if (key_22)
            {
                role.RentTime = Convert.ToUInt32(dic["22"]);
            }
            // Both "22" and "25" write RentTime; when both are present "25" wins because it is
            // applied second.
            if (key_25)
            {
                role.RentTime = Convert.ToUInt32(dic["25"]);
            }
            if (key_23)
            {
                role.ParseClothes(dic["23"].ToString());
                // After replacing the clothes, re-marks the cloth found in use so only one stays
                // at useState 1.
                ChangeClothUseState(role.RoleId, GetRoleUsingCloth(role.RoleId));
            }
            // Handled after "23", so an explicit cloth id in "3" overrides the in-use state parsed
            // from the clothes data.
            if (key_3)
            {
                int clothId = Convert.ToInt32(dic["3"]);
                ChangeClothUseState(role.RoleId, clothId);
            }
        }
        public static void PrintRoleList(bool bOnCTester = false)
        {
            string str = string.Empty;
            List<RoleListDatas> lists = SingletonBase<PlayerData>.Instance.Role.RoleLists;
            for (int i = 0; i < lists.Count; i++)
            {
                RoleListDatas item = lists[i];
                str += "\nRole Id: " + item.RoleId +
                    "\nOwnState: " + item.OwnState +
                    "\nRentTime: " + item.RentTime + "\nClothes: \n";
                foreach (string key in item.Clothes.Keys)
                {
                    str += " Cloth Id: " + key + "\n   Cloth UseState: " + item.Clothes[key].useState + "\n";
                }
            }
        }

        //發送要換角請求的回應,改變CHAR資料
        public static void ChangeRole(object obj)
        {
            // obj must be JSON with the target role id under "2" and a nested object under "20"
            // holding the char number ("11"), the cloth number ("12") and that char's role data
            // keyed by the char number as a string; a missing key throws KeyNotFoundException.
            Dictionary<string, object> temp = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(obj.ToString());
            int targetRoleId = Convert.ToInt32(temp["2"]);
            Dictionary<string, object> dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(temp["20"].ToString());
            int charNo = Convert.ToInt32(dic["11"]);
            // Only the last two decimal digits are kept, e.g. 1203 % 100 gives cloth 3.
            int clothNo = Convert.ToInt32(dic["12"])%100;
            // Updates or creates the role for charNo before the cloth change; ChangeClothUseState
            // uses targetRoleId, which must already be in the list or it throws.
            ModifyRoleList(charNo, dic[charNo.ToString()]);
            ChangeClothUseState(targetRoleId, clothNo);
            SingletonBase<PlayerData>.Instance.Role.CharNo = charNo;
            SingletonBase<PlayerData>.Instance.Role.ClothNo = clothNo;
        }

        public static void DestroyRoleList()
        {
            // Empties the shared list in place, so PlayerData keeps the same list object, now with
            // no roles.
            List<RoleListDatas> Datas = SingletonBase<PlayerData>.Instance.Role.RoleLists;
            if (Datas != null)
            {
                Datas.Clear();
                Datas = null;
            }
        }

        public static bool GetRoleIsNew(int nOrderId )
        {
            RoleListDatas lastData = GetRoleData(nOrderId);

            // A missing role reads as not new.
            if ( lastData == null ) return false;
            
            return lastData.IsNewRole;
        }

        public static void SetRoleIsNew(int nOrderId, bool bIsNew = false)
        {
            RoleListDatas lastData = GetRoleData(nOrderId);

            // An unknown role is ignored without error.
            if (lastData == null) return;

            lastData.IsNewRole = bIsNew;
        }

        public static bool GetClothIsNew(int nOrderChar, int nClothId)
        {
            RoleListDatas lastData = GetRoleData(nOrderChar);

            string nKey = nClothId.ToString();
            // False for a missing role or cloth, so callers need no existence check first.
            if (lastData == null || !lastData.Clothes.ContainsKey(nKey))
                return false;
            
            return lastData.Clothes[nKey].isNew;
        }

        public static void SetClothIsNew(int nOrderChar, int nClothId, bool boolean)
        {
            // Does nothing when the role or cloth is missing; it never adds a cloth.
            if (!CheckRoleDataExist(nOrderChar))
                return;

            Dictionary<string, ClothStatus> temp = GetRoleClothes(nOrderChar);

            string nKey = nClothId.ToString();
            if (!temp.ContainsKey(nKey))
                return;
            
            temp[nKey].isNew = boolean;
        }
    }
}
