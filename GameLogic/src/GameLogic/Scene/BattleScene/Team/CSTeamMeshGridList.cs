/*
 * Keeps a grid of cells centred on the world origin, where each entity is a member of the one cell
 * it stands in and an observer of the square of cells its view range covers, so entities gain and
 * lose each other through AddViewRange and RemoveViewRange as they move. UpdateMember turns a
 * world position into a cell and moves membership between cells. It then updates only the strips
 * of observed cells that enter or leave the view square. An entity observes cells in every layer
 * of its f_lstRegardfulLayer. Its membership lives in the layer UpdateMember is called on, and
 * f_lastGridPos and f_bLastVisibleState carry its state between calls. Cells come from a shared
 * pool and go back to it in ClearMeshGrids.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Entity;
using GameLogic.Common;



namespace GameLogic.Scene.BattleScene.Team
{
    /// <summary>
    /// 单个单元格
    /// </summary>
    class CSTeamMeshGrid
    {
        /// <summary>
        /// Pool-issued number; it stays with the cell when the cell is recycled, since Reset does
        /// not touch it.
        /// </summary>
        int m_ID;
        /// <summary>
        /// Ids of the entities standing in this cell; AddMember keeps them unique.
        /// </summary>
        List<int> m_lstMembersId = new List<int>();
        /// <summary>
        /// Ids of entities whose view square covers this cell; they are told whenever a member
        /// enters or leaves.
        /// </summary>
        List<int> m_lstObserversId = new List<int>();

        public CSTeamMeshGrid()
        {
            m_ID = CSTeamGridObjPool.f_Inst.GenID();
        }

        //accessor
        public int f_ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        //methods
        public void Reset()
        {
            m_lstMembersId.Clear();
            m_lstObserversId.Clear();
        }
        /// <summary>
        /// 添加成员
        /// </summary>
        /// <param name="member"></param>
        public void AddMember(CSBaseEntity member)
        {
            // Every observer except the member itself is told first, even when the member was
            // already listed; ids with no live entity are skipped.
            for (int i = m_lstObserversId.Count, j = 0; j < i; j++)
            {
                CSBaseEntity entity = CSEntityMgr.f_Inst.GetEntityById(m_lstObserversId[j]);
                if (entity != null && (object)entity != (object)member)
                {
                    entity.AddViewRange(member);
                }
            }
            // The duplicate check keeps repeated adds from listing the same id twice, so one
            // Remove takes it out.
            if (!(m_lstMembersId.Contains(member.f_uEntityId)))
            {
                m_lstMembersId.Add(member.f_uEntityId);
            }
        }

        /// <summary>
        /// 移除成员
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public bool RemoveMember(CSBaseEntity member)
        {
            // Observers other than the member drop it from their view before its id leaves the
            // list.
            for (int i = m_lstObserversId.Count, j = 0; j < i; j++)
            {
                CSBaseEntity entity = CSEntityMgr.f_Inst.GetEntityById(m_lstObserversId[j]);
                if (entity != null && (object)entity != (object)member)
                {
                    entity.RemoveViewRange(member);
                    member.f_lastGridPos = null;
                }
            }
            // Returns false when the id was not listed, though the observers have still been told.
            return m_lstMembersId.Remove(member.f_uEntityId);
        }

        /// <summary>
        /// 添加观察者
        /// </summary>
        /// <param name="uEntityId"></param>
        public void AddObserver(int uEntityId)
        {
            // Each observer id is kept once, so repeated AddGridInfo calls over the same cell stay
            // harmless and one Remove clears it.
            if (!(m_lstObserversId.Contains(uEntityId)))
            {
                m_lstObserversId.Add(uEntityId);
            }
        }

        /// <summary>
        /// 移除观察者
        /// </summary>
        /// <param name="uEntityId"></param>
        /// <returns></returns>
        public bool RemoveObserver(int uEntityId)
        {
            return m_lstObserversId.Remove(uEntityId);
        }
        //accessor
        public List<int> f_lstMembersId
        {
            get { return m_lstMembersId; }
        }
    }
    /// <summary>
    ///对象池
    /// </summary>
    class CSTeamGridObjPool
    {
        /// <summary>
        /// Created on first access through f_Inst, with no locking.
        /// </summary>
        static CSTeamGridObjPool ms_Inst;
        Queue<CSTeamMeshGrid> m_queGrid;
        /// <summary>
        /// Counter behind GenID; starts at 0 and rises by one per cell created, not per reuse.
        /// </summary>
        int m_ID;

        CSTeamGridObjPool()
        {
            m_queGrid = new Queue<CSTeamMeshGrid>();
        }
        //access
        public static CSTeamGridObjPool f_Inst
        {
            get
            {
                if (ms_Inst == null)
                    ms_Inst = new CSTeamGridObjPool();
                return ms_Inst;
            }
        }
        //methods
        public int GenID()
        {
            return m_ID++;
        }
        /// <summary>
        /// 回收
        /// </summary>
        /// <param name="grid"></param>
        public void PushObj(CSTeamMeshGrid grid)
        {
            // Reset empties both id lists so a reused cell starts with no members or observers.
            grid.Reset();
            m_queGrid.Enqueue(grid);
        }
        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public CSTeamMeshGrid PopObj()
        {
            // An empty queue means every pooled cell is in use, so a new one is made and gets a
            // fresh ID.
            if (m_queGrid.Count == 0)
            {
                return new CSTeamMeshGrid();
            }
            return m_queGrid.Dequeue();
        }
    }

    /// <summary>
    /// 单层网格
    /// </summary>
    class CSTeamMeshGridList
    {
        int m_uWidth;       //长
        int m_uHeight;      //宽
        /// <summary>
        /// World units per cell side, the divisor in UpdateMember.
        /// </summary>
        float m_fGridSize;
        /// <summary>
        /// Indexed [x, y] with x in 0..width-1 and y in 0..height-1; null after ClearMeshGrids.
        /// </summary>
        CSTeamMeshGrid[,] m_arrMembers;

        public CSTeamMeshGridList(int uWidth, int uHeight, float fGridSize)
        {
            m_uWidth = uWidth;
            m_uHeight = uHeight;
            m_fGridSize = fGridSize;
            m_arrMembers = new CSTeamMeshGrid[uWidth, uHeight];
            for (int i = 0; i < uWidth; i++)
            {
                for (int j = 0; j < uHeight; j++)
                {
                    m_arrMembers[i, j] = CSTeamGridObjPool.f_Inst.PopObj();
                }
            }
        }
        /// <summary>
        /// 清空网格图
        /// </summary>
        public void ClearMeshGrids()
        {
            for (int i = 0; i < m_uWidth; i++)
            {
                for (int j = 0; j < m_uHeight; j++)
                {
                    // Cells go back to the pool emptied; members keep their f_lastGridPos values.
                    CSTeamGridObjPool.f_Inst.PushObj(m_arrMembers[i, j]);
                    m_arrMembers[i, j] = null;
                }
            }
            // With the array null, UpdateMember and RemoveMember return at once.
            m_arrMembers = null;
        }
        /// <summary>
        /// 更新成员信息
        /// </summary>
        /// <param name="member"></param>
        public void UpdateMember(CSBaseEntity member, bool bIsNew = false)
        {
            if (m_arrMembers == null) return;
            Vector3 curPos = member.f_position;
            CSPosition lastPos = member.f_lastGridPos;
            // Maps world x to a column centred on the origin: with width 9 and cell size 2, x = 0
            // gives floor(0 + 0.5) + 4 = 4, the middle column, and x = -1.1 gives floor(-0.05) + 4
            // = 3; with width 10, x = 3 gives floor(1.5) + 5 = 6. World z maps to rows the same
            // way.
            int x = Mathf.FloorToInt(curPos.x / m_fGridSize + m_uWidth % 2 * 0.5f) + m_uWidth / 2;
            int y = Mathf.FloorToInt(curPos.z / m_fGridSize + m_uHeight % 2 * 0.5f) + m_uHeight / 2;
            // Positions beyond the map are clamped onto the border cells instead of being dropped.
            x = Mathf.Clamp(x, 0, m_uWidth - 1);
            y = Mathf.Clamp(y, 0, m_uHeight - 1);
            CSPosition newGridPos = new CSPosition(x, y);
            bool cur = member.CheckVisible();
            bool last = member.f_bLastVisibleState;
            // Only a member that was visible at its last update is listed in its old cell, so only
            // then is it taken out.
            if (last && lastPos != null)
            {
                // Still visible in the same cell: nothing changes, and the observed square is left
                // alone too.
                if (cur && lastPos.x == newGridPos.x && lastPos.y == newGridPos.y)
                    return;
                m_arrMembers[lastPos.x, lastPos.y].RemoveMember(member);
            }
            // An invisible member goes into no cell, so no one sees it, but its own observed area
            // still follows it below.
            if (cur)
            {
                m_arrMembers[newGridPos.x, newGridPos.y].AddMember(member);
            }
            // Must run before f_lastGridPos is overwritten, since it needs the old cell to work
            // out which strips to drop.
            UpdateGridInfo(member, lastPos, newGridPos, bIsNew);
            member.f_lastGridPos = newGridPos;
            member.f_bLastVisibleState = cur;
        }
        /// <summary>
        /// 改变自身范围信息
        /// </summary>
        /// <param name="member"></param>
        /// <param name="lastPos"></param>
        public void ChangeRangeUpdateGridInfo(CSBaseEntity member, CSPosition lastPos)
        {
            // View ranges count the centre cell as 1, so a range of r gives a square of side 2(r -
            // 1) + 1.
            int curViewRange = member.f_Property.f_uViewRange - 1;
            int curConut = curViewRange * 2 + 1;
            int lastViewRange = member.f_Property.f_uLastViewRange - 1;
            int lastCount = lastViewRange * 2 + 1;
            // Growing from range 2 (3 by 3) to 3 (5 by 5) around (10, 10) adds columns x = 8 and x
            // = 12 over y = 8..12, then rows y = 8 and y = 12 over x = 9..11: 5 + 5 + 3 + 3 = 16
            // cells, which is 25 - 9.
            if (curViewRange > lastViewRange)
            {
                AddGridInfo(member, lastPos.x - curViewRange, lastPos.y - curViewRange, curViewRange - lastViewRange, curConut);
                AddGridInfo(member, lastPos.x + lastViewRange + 1, lastPos.y - curViewRange, curViewRange - lastViewRange, curConut);
                AddGridInfo(member, lastPos.x - lastViewRange, lastPos.y - curViewRange, lastCount, curViewRange - lastViewRange);
                AddGridInfo(member, lastPos.x - lastViewRange, lastPos.y + lastViewRange + 1, lastCount, curViewRange - lastViewRange);
            }
            else if (curViewRange < lastViewRange)
            {
                // Shrinking drops the same ring shape with the old and new squares swapped.
                RemoveGridInfo(member, lastPos.x - lastViewRange, lastPos.y - lastViewRange, lastViewRange - curViewRange, lastCount);
                RemoveGridInfo(member, lastPos.x + curViewRange + 1, lastPos.y - lastViewRange, lastViewRange - curViewRange, lastCount);
                RemoveGridInfo(member, lastPos.x - curViewRange, lastPos.y - lastViewRange, curConut, lastViewRange - curViewRange);
                RemoveGridInfo(member, lastPos.x - curViewRange, lastPos.y + curViewRange + 1, curConut, lastViewRange - curViewRange);
            }
        }
        /// <summary>
        /// 根据位置变化信息更新网格信息
        /// </summary>
        void UpdateGridInfo(CSBaseEntity member, CSPosition lastPos, CSPosition curPos, bool bIsNew)
        {
            int viewRange = member.f_Property.f_uViewRange - 1;
            int count = viewRange * 2 + 1;
            // A new member, or one with no previous cell, observes its whole square.
            if (bIsNew || lastPos == null)
            {
                AddGridInfo(member, curPos.x - viewRange, curPos.y - viewRange, count, count);
            }
            else
            {
                if (lastPos.x == curPos.x && lastPos.y == curPos.y)
                    return;

                // Each delta is capped at the square side, so a jump longer than the square drops
                // the whole old square and adds the whole new one.
                int xSub = Mathf.Min(Mathf.Abs(curPos.x - lastPos.x), count);
                int ySub = Mathf.Min(Mathf.Abs(curPos.y - lastPos.y), count);

                int curY = curPos.y - viewRange;
                int lastY = lastPos.y - viewRange;
                int lastX = lastPos.x - viewRange;
                // Column strips first: the xSub columns leaving on the trailing side are removed
                // at full height from the old square, and as many entering on the leading side are
                // added at full height in the new one.
                if (lastPos.x > curPos.x)
                {
                    RemoveGridInfo(member, lastPos.x + viewRange - xSub + 1, lastY, xSub, count);
                    AddGridInfo(member, curPos.x - viewRange, curY, xSub, count);
                }
                else if (lastPos.x < curPos.x)
                {
                    // lastX becomes the left edge of the columns both squares share, where the row
                    // strips below start, so corner cells are not handled twice.
                    lastX = curPos.x - viewRange;
                    RemoveGridInfo(member, lastPos.x - viewRange, lastY, xSub, count);
                    AddGridInfo(member, curPos.x + viewRange - xSub + 1, curY, xSub, count);
                }

                // Worked move with range 2 (side 3) from (5, 5) to (6, 7): remove column x = 4
                // over y = 4..6 and add x = 7 over y = 6..8, then over shared columns x = 5..6
                // remove rows y = 4..5 and add rows y = 7..8.
                if (lastPos.y > curPos.y)
                {
                    RemoveGridInfo(member, lastX, lastPos.y + viewRange - ySub + 1, count - xSub, ySub);
                    AddGridInfo(member, lastX, curY, count - xSub, ySub);
                }
                else if (lastPos.y < curPos.y)
                {
                    RemoveGridInfo(member, lastX, lastY, count - xSub, ySub);
                    AddGridInfo(member, lastX, curPos.y + viewRange - ySub + 1, count - xSub, ySub);
                }
            }
        }
        /// <summary>
        /// Works on every layer the member observes, clipping the rectangle to this grid's width
        /// and height; each cell in it drops the member as observer while the member drops every
        /// entity listed there.
        /// </summary>
        void RemoveGridInfo(CSBaseEntity member, int uStartX, int uStartY, int uWidth, int uHeight)
        {
            List<CSTeamMeshGridList> arrLayers = member.f_lstRegardfulLayer;
            CSTeamMeshGrid[,] arrMember;
            int uRegardfulCount = arrLayers.Count;
            int uId = member.f_uEntityId;
            for (int i = 0; i < uRegardfulCount; i++)
            {
                arrMember = arrLayers[i].m_arrMembers;
                for (int j = uStartX; j < uStartX + uWidth && j < m_uWidth; j++)
                {
                    // Negative start coordinates come from squares near the border; those columns
                    // and rows are skipped.
                    if (j < 0) { continue; }
                    for (int k = uStartY; k < uStartY + uHeight && k < m_uHeight; k++)
                    {
                        if (k < 0) { continue; }

                        CSTeamMeshGrid grid = arrMember[j, k];
                        grid.RemoveObserver(uId);
                        //移除自身观察范围
                        for (int p = grid.f_lstMembersId.Count, l = 0; l < p; l++)
                        {
                            CSBaseEntity entity = CSEntityMgr.f_Inst.GetEntityById(grid.f_lstMembersId[l]);
                            if (entity != null)
                                member.RemoveViewRange(entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of RemoveGridInfo: each covered cell gains the member as observer and the member
        /// gains every live entity listed there.
        /// </summary>
        void AddGridInfo(CSBaseEntity member, int uStartX, int uStartY, int uWidth, int uHeight)
        {
            List<CSTeamMeshGridList> arrLayers = member.f_lstRegardfulLayer;
            CSTeamMeshGrid[,] arrMember;
            int uRegardfulCount = arrLayers.Count;
            int uId = member.f_uEntityId;
            for (int i = 0; i < uRegardfulCount; i++)
            {
                arrMember = arrLayers[i].m_arrMembers;
                for (int j = uStartX; j < uStartX + uWidth && j < m_uWidth; j++)
                {
                    if (j < 0) { continue; }
                    for (int k = uStartY; k < uStartY + uHeight && k < m_uHeight; k++)
                    {
                        if (k < 0) { continue; }

                        CSTeamMeshGrid grid = arrMember[j, k];
                        grid.AddObserver(uId);
                        for (int p = grid.f_lstMembersId.Count, l = 0; l < p; l++)
                        {
                            CSBaseEntity entity = CSEntityMgr.f_Inst.GetEntityById(grid.f_lstMembersId[l]);
                            if (entity != null)
                                member.AddViewRange(entity);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 移除成员
        /// </summary>
        public void RemoveMember(CSBaseEntity member)
        {
            // A member never placed, or already removed, has no f_lastGridPos and is skipped.
            if (m_arrMembers == null || member.f_lastGridPos == null) return;
            CSPosition lastPos = member.f_lastGridPos;
            // RemoveObserver reads f_lastGridPos, so it must run before the position is cleared
            // below.
            RemoveObserver(member);
            m_arrMembers[lastPos.x, lastPos.y].RemoveMember(member);
            member.f_lastGridPos = null;
        }
        /// <summary>
        /// 移除观察者（在角色死亡时删除，万一死亡逻辑处理有错误）
        /// </summary>
        void RemoveObserver(CSBaseEntity observer)
        {
            // Only observer ids are dropped here; the entity's own view list is not changed, and
            // the square is computed from its current view range.
            if (observer.f_lstRegardfulLayer == null || observer.f_lstRegardfulLayer.Count == 0) return;
            CSPosition lastPos = observer.f_lastGridPos;
            int uId = observer.f_uEntityId;
            int uViewRange = observer.f_Property.f_uViewRange - 1;
            // Bounds are clamped to the grid, so the loops below need no per-cell checks.
            int uStartX = Mathf.Max(0, lastPos.x - uViewRange);
            int uEndX = Mathf.Min(m_uWidth - 1, lastPos.x + uViewRange);
            int uStartY = Mathf.Max(0, lastPos.y - uViewRange);
            int uEndY = Mathf.Min(m_uHeight - 1, lastPos.y + uViewRange);
            for (int i = uStartX; i <= uEndX; i++)
            {
                for (int j = uStartY; j <= uEndY; j++)
                {
                    for (int k = 0; k < observer.f_lstRegardfulLayer.Count; k++)
                    {
                        observer.f_lstRegardfulLayer[k].f_arrMembers[i, j].RemoveObserver(uId);
                    }
                }
            }
        }
        //acceccor
        public CSTeamMeshGrid[,] f_arrMembers
        {
            get { return m_arrMembers; }
        }


    }

    /// <summary>
    /// 网格位置
    /// </summary>
    class CSPosition
    {

        int m_x;
        int m_y;

        /// <summary>
        /// Immutable cell coordinate; UpdateMember makes a new one each time, and the grid code
        /// compares coordinates by value.
        /// </summary>
        public CSPosition(int x, int y)
        {
            m_x = x;
            m_y = y;
        }
        public int x { get { return m_x; } }
        public int y { get { return m_y; } }
    }
}
