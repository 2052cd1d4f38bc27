/*
 * Shows the dialogue backlog in a virtualized scroller. Start marks the component ready and calls
 * initData, which copies Common.historyData newest-first into _data and makes this object the
 * scroller's delegate. The scroller asks for a cell count and a fixed 220 height, and each cell
 * that becomes visible is filled from _data at its data index.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class HistoryScrollController : MonoBehaviour, IEnhancedScrollerDelegate {
	
	const float CELL_VIEW_SIZE = 220f;
	
	List<ScrollCellData> _data;
	
	[SerializeField] private EnhancedUI.EnhancedScroller.EnhancedScroller _scroller;

	[SerializeField] private ScrollCellView _cellViewPrefab;
	

	// Use this for initialization
	bool isInit = false;
	
	void Start () {
		
		isInit = true;
		initData();
		
	}

	public void initData() {

		// When initData runs before Start, it returns without building anything; Start calls it
		// again once isInit is set.
		if (isInit==false) {
			return;
		}
		
		_data = new List<ScrollCellData>();
		// The loop walks backwards, so with three entries data index 0 holds historyData[2].
		for (int i = Common.historyData.Count - 1; i >= 0; i--) {
			_data.Add(new ScrollCellData{name = Common.historyData[i].Name, message = Common.historyData[i].Message, voice = Common.historyData[i].Voice});
		}
				
		_scroller.cellViewVisibilityChanged += (view) =>
		{
			if (view.active) ((ScrollCellView)view).SetData(_data[view.dataIndex]);
		};

		_scroller.Delegate = this;
		_scroller.ReloadData();
		
	}
	
    // 行数を返す
    public int GetNumberOfCells(EnhancedScroller scroller) { return _data.Count; }
    // 行の大きさを返す
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) { return CELL_VIEW_SIZE; }
	
    // 指定された行に表示するセルを返す
    public EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        return scroller.GetCellView(_cellViewPrefab);
    }

}
