/*
 * Key functions for RoleComparer. RoleListOrder compares roleDesignInfo.listOrder, RoleUse
 * compares isUseRole and RoleOwn compares isOwnRole, each with CompareTo. Putting RoleUse or
 * RoleOwn before RoleListOrder groups roles by that flag and keeps the design list order within
 * each group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Player;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class RoleSortFunc
    {
        public RoleSortFunc()
        {
        }
        public static int RoleListOrder(RoleInfo x, RoleInfo y)
        {
            return x.roleDesignInfo.listOrder.CompareTo(y.roleDesignInfo.listOrder);
        }
        public static int RoleUse(RoleInfo x, RoleInfo y)
        {
            return x.isUseRole.CompareTo(y.isUseRole);
        }
        public static int RoleOwn(RoleInfo x, RoleInfo y)
        {
            return x.isOwnRole.CompareTo(y.isOwnRole);
        }
    }
}
