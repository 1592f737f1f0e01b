/*
 * Builds role info lists for the role screens from the role design table and the player's owned
 * roles, filtered by a category number and sorted by ownership, use and list order. AllRoleList
 * takes each table row whose is_public is 1 or 2. RoleHaveList takes owned roles whose table row
 * exists and whose is_public is not 0. GetRoleCategory picks one of these or the per-category
 * filter, then sorts the result through GetRoleInfoBySort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Game.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Gui.Panel;
using Game.Project.Comparer;
using Game.Project.Definition;

namespace Game.Project.Player {
    public class RoleFormDatas {
        /// <summary>
        /// Fetched again from the table manager each time a list is built.
        /// </summary>
        private static RoleZhDesignTable _roleInfoTabel;

        public RoleFormDatas() {
        }

        public static List<RoleInfo> AllRoleList() {
            List<RoleInfo> vecRoleInfo = new List<RoleInfo>();
            _roleInfoTabel = DesignTableManager.Instance.GetDesignTable<RoleZhDesignTable>();
            int[] roleIdX = _roleInfoTabel.GetAllID();

            for (int nCnt = 0; nCnt < roleIdX.Length; nCnt++) {
                RoleZhDesignData roleZhData = _roleInfoTabel.GetDesignData(roleIdX[nCnt]);
                RoleInfo roleInforItem = new RoleInfo(roleZhData.id);

                if (roleZhData.is_public == 1 || roleZhData.is_public == 2) {
                    vecRoleInfo.Add(roleInforItem);
                }
            }

            return vecRoleInfo;
        }

        private static List<RoleInfo> RoleHaveList() {
            List<RoleListDatas> vecAccountRoleLists = SingletonBase<PlayerData>.Instance.Role.RoleLists;
            List<RoleInfo> vecRoleInfo = new List<RoleInfo>();
            _roleInfoTabel = DesignTableManager.Instance.GetDesignTable<RoleZhDesignTable>();

            for (int i = 0; i < vecAccountRoleLists.Count; i++) {
                RoleInfo roleInfo = new RoleInfo(vecAccountRoleLists[i].RoleId);
                RoleZhDesignData roleTableData = roleInfo.roleDesignInfo;
                if (roleTableData == null || roleTableData.is_public == 0) {
                    continue;
                }

                vecRoleInfo.Add(roleInfo);
            }

            return vecRoleInfo;
        }

        /// <summary>
        /// Category 1 gives all public roles, 3 owned ones and 4 public roles not owned; any other
        /// number goes to SearchCategory. Both base lists are built on every call, whatever the
        /// category.
        /// </summary>
        public static List<RoleInfo> GetRoleCategory(int category) {
            List<RoleInfo> resultList = new List<RoleInfo>();
            List<RoleInfo> allRoleList = AllRoleList();
            List<RoleInfo> ownRoleList = RoleHaveList();
            if (category == 1) {
                resultList = GetRoleInfoBySort(allRoleList);
            }
            else if (category == 3) {
                resultList = GetRoleInfoBySort(ownRoleList);
            }
            else if (category == 4) {
                // Removes owned roles from the public list by id; an owned role absent from it,
                // such as one with is_public 3, makes Find return null, and Remove then does
                // nothing.
                for (int i = 0; i < ownRoleList.Count; i++) {
                    RoleInfo item = allRoleList.Find(x => x.id == ownRoleList[i].id);
                    allRoleList.Remove(item);
                }

                resultList = GetRoleInfoBySort(allRoleList);
            }
            else {
                resultList = GetRoleInfoBySort(SearchCategory(category, allRoleList));
            }

            return resultList;
        }

        /// <summary>
        /// Category numbers map to table columns as 2 to Category3, 5 to Category4, 8 to Category5,
        /// 6 to Category6 and 7 to Category7, and a role is kept when that column is above 0. Any
        /// other number gives an empty list, and roles without a table row are skipped.
        /// </summary>
        private static List<RoleInfo> SearchCategory(int category, List<RoleInfo> vecNativeSeletionIdx) {
            List<RoleInfo> filterList = new List<RoleInfo>();

            for (int i = 0; i < vecNativeSeletionIdx.Count; i++) {
                RoleZhDesignData roleTableData = vecNativeSeletionIdx[i].roleDesignInfo;
                if (roleTableData == null) {
                    continue;
                }

                if (category == 2) {
                    if (roleTableData.Category3 > 0) {
                        filterList.Add(vecNativeSeletionIdx[i]);
                    }
                }
                else if (category == 5) {
                    if (roleTableData.Category4 > 0) {
                        filterList.Add(vecNativeSeletionIdx[i]);
                    }
                }
                else if (category == 8) {
                    if (roleTableData.Category5 > 0) {
                        filterList.Add(vecNativeSeletionIdx[i]);
                    }
                }
                else if (category == 6) {
                    if (roleTableData.Category6 > 0) {
                        filterList.Add(vecNativeSeletionIdx[i]);
                    }
                }
                else if (category == 7) {
                    if (roleTableData.Category7 > 0) {
                        filterList.Add(vecNativeSeletionIdx[i]);
                    }
                }
            }

            return filterList;
        }

        /// <summary>
        /// Sorts a copy and leaves the caller's list untouched: owned roles first, then roles in
        /// use, then ascending list order. List.Sort is not stable, so roles equal on all three
        /// keys can come out in any order.
        /// </summary>
        private static List<RoleInfo> GetRoleInfoBySort(List<RoleInfo> sortList) {
            List<RoleInfo> newSortList = new List<RoleInfo>();

            newSortList.AddRange(sortList);
            RoleComparer.ComparerStruct[] compareAry = {
                new RoleComparer.ComparerStruct(RoleSortFunc.RoleOwn, OrderType.DESC),
                new RoleComparer.ComparerStruct(RoleSortFunc.RoleUse, OrderType.DESC),
                new RoleComparer.ComparerStruct(RoleSortFunc.RoleListOrder, OrderType.ASC)
            };

            RoleComparer roleComparer = new Project.Comparer.RoleComparer(compareAry);
            newSortList.Sort(roleComparer);
            return newSortList;
        }
    }
}
