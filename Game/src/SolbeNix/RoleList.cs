namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Manager;

    /// <summary>
    /// The player's roles: uint32[0] = role in use, uint32[1] = outfit in use, string[0] = JSON
    /// {"roleId": {"21": own state, "22": rent time, "23": {clothId: {"24": use, "26": new}},
    /// "25": new}}.
    /// </summary>
    public class RoleListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3)
        {
        }
    }

    public sealed class RoleList : RoleListRT
    {
        protected override void Invoke(uint p1, uint p2, string p3)
        {
            var role = SingletonBase<PlayerData>.Instance.Role;
            role.CharNo = (int)p1;
            role.ClothNo = (int)p2;
            role.RoleLists.Clear();
            if (string.IsNullOrEmpty(p3) || p3 == "[]")
            {
                return;
            }
            var roles = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(p3);
            foreach (var kv in roles)
            {
                RoleDataManager.ModifyRoleList(Convert.ToInt32(kv.Key), kv.Value.ToString(Formatting.None));
            }
        }
    }

    /// <summary>
    /// One role changed: uint32[0] = role id, string[0] = the changed keys (as in RoleList).
    /// </summary>
    public class UpdateRoleInfoRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class UpdateRoleInfo : UpdateRoleInfoRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            if (!string.IsNullOrEmpty(p2))
            {
                RoleDataManager.ModifyRoleList((int)p1, p2);
            }
        }
    }

    /// <summary>
    /// A rented role's time ran out: uint32[0] = role id; the role is marked not owned.
    /// </summary>
    public class RoleRentFinishMessageRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class RoleRentFinishMessage : RoleRentFinishMessageRT
    {
        protected override void Invoke(uint p1)
        {
            var data = RoleDataManager.GetRoleData((int)p1);
            if (data != null)
            {
                data.OwnState = 0;
                data.RentTime = 0;
            }
        }
    }
}
