/*
 * Leaderboard response: data holds the caller's own entry in current, the ranked rows in rankList,
 * and the caller's position in rank.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class CurrentRank
    {
        public int level;
        public string name;
        public string avatar;
        public string userId;
        /// <summary>
        /// coin is long in both rank types, unlike the int coin in MainPageInfoEntity and
        /// UserInfoEntity.
        /// </summary>
        public long coin;
    }

    [Serializable]
    public class RankListItem
    {
        public int level;
        public string name;
        /// <summary>
        /// RankListItem differs from CurrentRank only by this id field.
        /// </summary>
        public int id;
        public string avatar;
        public string userId;
        public long coin;
    }

    [Serializable]
    public class RankListEntityData
    {
        public CurrentRank current;
        public List<RankListItem> rankList;
        public int rank;
    }

    [Serializable]
    public class RankListEntityRoot
    {
        public int code;
        public string message;
        public RankListEntityData data;
    }
}
