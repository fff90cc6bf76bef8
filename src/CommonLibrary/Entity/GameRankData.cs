using System;

namespace CommonLibrary.Entity
{
    /// <summary>
    /// One row of the game ranking (UI_Rank reads name, level and avatar). It has the same fields
    /// as RankListItem.
    /// </summary>
    [Serializable]
    public class GameRankData : RankListItem
    {
    }
}
