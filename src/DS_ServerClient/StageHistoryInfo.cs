/*
 * Stage progress records: StageHistoryInfo counts clears per stage, and SpotInfo lays up to nine
 * stages out on a 3 by 3 grid stored row by row in Map. A stage opens when it is the start stage
 * or when a left, right, upper or lower neighbour is cleared, so access spreads outward from
 * StartStageIndex as stages are cleared. ClearMap fills every cell with StageId 0, which marks an
 * empty cell. Both constructors call it, so Map is never null after construction.
 */
using System;
using System.Linq;

namespace DS_ServerClient
{
    /// <summary>
    /// 진행한 스테이지 히스토리 카운트 정보
    /// </summary>
    public class StageHistoryInfo
    {
        public StageHistoryInfo() { }
        public StageHistoryInfo(Int32 stageId, Int32 clearCount)
        {
            Id = stageId;
            Count = clearCount;
        }
        public Int32 Id { get; set; }
        public Int32 Count { get; set; }
    }

    public class SpotStageInfo
    {
        public Int32 StageId;
        public Boolean Cleared;

        public SpotStageInfo() { }
        public SpotStageInfo(Int32 stageId)
        {
            StageId = stageId;
        }
        public SpotStageInfo(Int32 stageId, Boolean cleared)
        {
            StageId = stageId;
            Cleared = cleared;
        }
    }

    public class SpotInfo
    {
        public Int32 SpotId { get; set; }
        public Int32 ClearCount { get; set; }
        /// <summary>
        /// Nine cells, with index = y * 3 + x; index 5 is row 1, column 2.
        /// </summary>
        public SpotStageInfo[] Map; // 스테이지 맵

        public Int32 StartStageIndex;   // 시작 스테이지
        public Int32 BossStageIndex;    // 보스 스테이지

        public SpotInfo()
        {
            ClearMap();
        }
        public SpotInfo(Int32 spotId, Int32 clearCount)
        {
            ClearMap();

            SpotId = spotId;
            ClearCount = clearCount;
        }
        /// <summary>
        /// Marks the first cell holding stageId as cleared; returns false and changes nothing when
        /// no cell has that id.
        /// </summary>
        public Boolean MarkUpStageCleared(Int32 stageId)
        {
            var m_markUpStage = Map.FirstOrDefault(e => e.StageId == stageId);
            if(m_markUpStage != null)
            {
                m_markUpStage.Cleared = true;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns the cell index of stageid, or StartStageIndex when stageid is not on the map, so
        /// callers always get a usable index.
        /// </summary>
        public Int32 GetStageIndex(Int32 stageid)
        {
            var StageInx = System.Array.FindIndex(Map, x => x.StageId == stageid);
            if (StageInx < 0)
                return StartStageIndex;

            return StageInx;
        }
        /// <summary>
        /// Converts a cell index to grid coordinates: index 7 gives y = 2 and x = 1.
        /// </summary>
        public void offset(Int32 index, out Int32 x, out Int32 y)
        {
            y = index / 3;
            x = index % 3;
        }
        /// <summary>
        /// Coordinates outside 0 to 2 count as not cleared, which lets neighbour checks at the grid
        /// edge pass out-of-range positions safely to the bounds test.
        /// </summary>
        public Boolean IsClearedStage(Int32 x, Int32 y)
        {
            if (x < 0 || x > 2 || y < 0 || y > 2)
                return false;

            var inx = ((y * 3) + x);
            return Map[inx].Cleared;
        }
        /// <summary>
        /// index must be 0 to 8. The start index is open even when its cell is empty, and any other
        /// empty cell is closed. Otherwise a cell opens when a neighbour is cleared: index 4 checks
        /// cells 3, 5, 1 and 7, while index 2 checks only cells 1 and 5, because x + 1 = 3 is
        /// rejected instead of wrapping to the next row.
        /// </summary>
        public Boolean IsOpenedStageIndex(Int32 index)
        {
            if (StartStageIndex == index)
                return true;

            if (Map[index].StageId == 0)
                return false;

            Int32 m_x, m_y;
            offset(index, out m_x, out m_y);

            return IsClearedStage(m_x - 1, m_y) || IsClearedStage(m_x + 1, m_y)
                || IsClearedStage(m_x, m_y - 1) || IsClearedStage(m_x, m_y + 1);
        }

        /// <summary>
        /// Ids that are not on the map count as closed, unlike GetStageIndex, which falls back to
        /// the start index.
        /// </summary>
        public Boolean IsOpenedStage(Int32 stageid)
        {
            var StageInx = System.Array.FindIndex(Map, x => x.StageId == stageid);
            if (StageInx < 0)
                return false; //스테이지 ID가 없는 경우

            return IsOpenedStageIndex(StageInx);
        }
        public void ClearMap()
        {
            Map = new SpotStageInfo[9];
            for (var i = 0; i < 9; i++)
            {
                Map[i] = new SpotStageInfo(0, false);
            }
            StartStageIndex = 0;
            BossStageIndex = 0;
        }
    }
}
