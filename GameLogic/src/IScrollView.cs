/*
 * Recycles a fixed set of row objects to show a longer list inside an NGUI clipped panel. A caller
 * runs BeginShowList, then AddItem for each pooled Transform, then ShowList with the data row
 * range; rows are keyed by insertion order divided by _uColCount. On each panel clip move,
 * onClipMove works out the drag direction. When the top or bottom physical row leaves the
 * _uMinDis/_uMaxDis band, it jumps to the other end and SetItemInfo rebinds it to a new data
 * index. The _goTop and _goBottom markers are kept just beyond the rows so the scroll view's
 * bounds allow further dragging.
 */
using System.Collections.Generic;
using UnityEngine;

public class IScrollView : MonoBehaviour
{
	public UIPanel _UIPanel;
	public GameObject _goTop;
	public GameObject _goBottom;
	
	public int _uColCount = 1;	// 每排的数量
	public int _uColDis = 0;	// 每排之间的间隔
	public int _uMinDis = 0;
	public int _uMaxDis = 0;
	public int _uDragCount = 5;	// 滚动到边线所需拖动的数量
	
	/// <summary>
	/// Maps a row key to that row's Transforms in column order; the first entry of each list stands
	/// for the row's position.
	/// </summary>
	Dictionary<int, List<Transform>> m_dictItem = new Dictionary<int, List<Transform>>();
	UIScrollView m_scrollView;
	
	Transform m_transUIRoot;
	
	/// <summary>
	/// 99999 marks that no offset has been recorded yet; the first clip move after it only stores
	/// the offset.
	/// </summary>
	float m_fLastOffsetY = 99999;
	int m_uTopIndex = -1;		// 最上面的Item的Index
	int m_uBottomIndex = -1;	// 最下面的Item的Index
	int m_uTopShowIndex = -1;	// 最上面的显示出来的Item的Index
	int m_uBottomShowIndex = -1;// 最下面的显示出来的Item的Index
	
	int m_uMinIndex = 0;
	int m_uMaxIndex = 6;
	
	int m_uMinShowIndex = 0;
	int m_uMaxShowIndex = 6;
	
	bool m_bUpMove = false;
	bool m_bCanDrag = false;
	
	int m_uItemCount = -1;
	
	public virtual void Awake()
	{
		_UIPanel.onClipMove = onClipMove;
		m_bCanDrag = false;
		m_scrollView = _UIPanel.GetComponent<UIScrollView>();
	}
	
	public virtual void BeginShowList()
	{
		// Reset to -1 so the first AddItem yields index 0; while it stays below zero, onClipMove
		// does nothing.
		m_uItemCount = -1;
		m_bCanDrag = false;
		m_dictItem.Clear();
		if (m_transUIRoot == null)
		{
			m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
		}
	}
	
	public void AddItem(Transform go)
	{
		m_uItemCount++;
		// For example, with _uColCount 3, items 0 to 2 go to row 0 and item 3 starts row 1.
		int uKey = m_uItemCount/_uColCount;//总数除以每排的数量得到行数
		if (!m_dictItem.ContainsKey(uKey))
		{
			m_dictItem[uKey] = new List<Transform>();
		}
		m_dictItem[uKey].Add(go);
	}
	
	public void ShowList(int uMinShowIndex, int uMaxShowIndex)
	{
		int uMinIndex = 0;
		// This is the index of the last physical row: 7 items in 3 columns gives 6/3 = 2, so rows
		// 0 to 2.
		int uMaxIndex = m_uItemCount/_uColCount;
		
		m_uTopIndex = uMinIndex;
		m_uBottomIndex = uMaxIndex;
		
		m_uTopShowIndex = uMinIndex;
		m_uBottomShowIndex = uMaxIndex;
		
		m_uMinIndex = uMinIndex;
		m_uMaxIndex = uMaxIndex;
		
		m_uMinShowIndex = uMinShowIndex;
		m_uMaxShowIndex = uMaxShowIndex;
		
		_goTop.transform.localPosition = Vector3.zero;
		// The bottom marker sits _uDragCount rows past the last row; rows 0 to 2 with _uDragCount
		// 5 and _uColDis 100 put it at y = -700.
		_goBottom.transform.localPosition = Vector3.down * (m_uMaxIndex + _uDragCount) * _uColDis;
		m_bCanDrag = true;
		m_scrollView.ResetPosition();
	}
	
	protected virtual void onClipMove(UIPanel panel)
	{
		if (m_uItemCount < 0)
		{
			return;
		}
		if (!m_bCanDrag)
		{
			return;
		}
		
		if (m_fLastOffsetY == 99999)
		{
			m_fLastOffsetY = panel.clipOffset.y;
			return;
		}
		
		// A drop in clipOffset.y since the last call counts as an upward move.
		if (m_fLastOffsetY - panel.clipOffset.y > 0)
		{
			m_bUpMove = true;
		}
		else
		{
			m_bUpMove = false;
		}
		
		m_fLastOffsetY = panel.clipOffset.y;
		
		Vector3 tempPos;
		
		// The bottom marker goes below the bottom row by the number of data rows not yet shown,
		// capped at 9, so with 15 rows left it goes 9 spacings down. The top marker mirrors this
		// above the top row.
		int uBottomMinMove = Mathf.Min(9, m_uMaxShowIndex - m_uBottomShowIndex);
		_goBottom.transform.localPosition = m_dictItem[m_uBottomIndex][0].localPosition - Vector3.up * uBottomMinMove * _uColDis;
		int uTopMinMove = Mathf.Min(9, m_uTopShowIndex - m_uMinShowIndex);
		_goTop.transform.localPosition = m_dictItem[m_uTopIndex][0].localPosition - Vector3.down * uTopMinMove * _uColDis;
		
		if (m_bUpMove)
		{
			// The top row's position in UIRoot space decides whether it has left the band.
			tempPos = m_transUIRoot.InverseTransformPoint(m_dictItem[m_uTopIndex][0].transform.position);
			if (tempPos.y > _uMaxDis)
			{
				// Stops once the last data row is shown, so no row is recycled past the end.
				if (m_uBottomShowIndex >= m_uMaxShowIndex)
				{
					return;
				}
				m_uTopShowIndex++;
				m_uBottomShowIndex++;
				for (int i = 0; i < m_dictItem[m_uTopIndex].Count; ++i)
				{
					Transform trans = m_dictItem[m_uTopIndex][i];
					// Sets the row's y to one spacing below the current bottom row and keeps its
					// x.
					trans.localPosition += Vector3.up * (-trans.localPosition.y + m_dictItem[m_uBottomIndex][0].localPosition.y - _uColDis);
					
					// The data index is row times columns plus column: bottom row 4 with 3 columns
					// and column 1 gives 13.
					int uItemIndex = m_uBottomShowIndex * _uColCount + i;
					SetItemInfo(uItemIndex, trans.gameObject);
				}
				// The recycled row becomes the bottom and the next key becomes the top; from the
				// last key the order wraps to the first.
				if (m_uTopIndex + 1 <= m_uMaxIndex)
				{
					m_uBottomIndex = m_uTopIndex;
					m_uTopIndex += 1;
				}
				else
				{
					m_uTopIndex = m_uMinIndex;
					m_uBottomIndex = m_uMaxIndex;
				}
			}
		}
		else
		{
			tempPos = m_transUIRoot.InverseTransformPoint(m_dictItem[m_uBottomIndex][0].transform.position);
			if (tempPos.y < _uMinDis)
			{
				// Mirrors the upward case: it stops at the first data row, moves the bottom row
				// one spacing above the top row and rotates the keys backwards.
				if (m_uTopShowIndex <= m_uMinShowIndex)
				{
					return;
				}
				m_uTopShowIndex--;
				m_uBottomShowIndex--;
				for (int i = 0; i < m_dictItem[m_uBottomIndex].Count; ++i)
				{
					Transform trans = m_dictItem[m_uBottomIndex][i];
					trans.localPosition += Vector3.up * (-trans.localPosition.y + m_dictItem[m_uTopIndex][0].localPosition.y + _uColDis);
					int uItemIndex = m_uTopShowIndex * _uColCount + i;
					SetItemInfo(uItemIndex, trans.gameObject);
				}
				if (m_uBottomIndex - 1 >= m_uMinIndex)
				{
					m_uTopIndex = m_uBottomIndex;
					m_uBottomIndex -= 1;
				}
				else
				{
					m_uTopIndex = m_uMinIndex;
					m_uBottomIndex = m_uMaxIndex;
				}
			}
		}
	}
	
	/// <summary>
	/// Hook for subclasses to fill a recycled item with the data for uItemIndex; it does nothing
	/// here.
	/// </summary>
	public virtual void SetItemInfo(int uItemIndex, GameObject go)
	{
		
	}
}
