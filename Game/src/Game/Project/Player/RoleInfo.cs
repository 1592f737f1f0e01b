using Game.Core;
using Game.Core.Common;
using Game.Core.Form;
using Game.Project.Manager;

using Game.Form.Row;
using Game.Form.Table;

namespace Game.Project.Player
{
    public class RoleInfo
    {

        public int id;

        private RoleZhDesignData _roleDesignInfo;

        public RoleInfo(int roleId)
        {
            this.id = roleId;
        }

        /// <summary>
        /// 角色设计数据
        /// </summary>
        public RoleZhDesignData roleDesignInfo
        {
            get
            {
                // Loaded on first access and cached; a null lookup result isn't kept, so a missing
                // row is queried again each time.
                if (_roleDesignInfo == null)
                {
                    _roleDesignInfo = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleZhDesignTable>().GetDesignData(id);
                }
                return _roleDesignInfo;
            }
        }

		/// <summary>
		/// 是当前使用角色
		/// </summary>
		/// <returns><c>true</c>, if char no was usered, <c>false</c> otherwise.</returns>
		public bool isUseRole{
			get{
                // Compares against the design row's id rather than id, so this forces the design
                // data to load.
                if (SingletonBase<PlayerData>.Instance.Role.CharNo == roleDesignInfo.id)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 拥有角色 角色合成后没有合成角色ID
		/// </summary>
		/// <returns><c>true</c>, if own role data was ownered, <c>false</c> otherwise.</returns>
		public bool isOwnRole{
			get{
				// Owned means only that a role record exists for this id.
				RoleListDatas data = RoleDataManager.GetRoleData(id);
				if(data == null)
				{
					return false;
					
				}
				return true;
			}
		}

    } // RoleInfo

} // Game.Project.Player
