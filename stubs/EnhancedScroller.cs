// Stand-in for the EnhancedScroller package (namespace EnhancedUI.EnhancedScroller): not the package.
// With no screen to scroll, ReloadData shows every row through the delegate; cell views are
// instantiated from the prefab once and reused on the next reload.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public bool active;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;

        readonly List<EnhancedScrollerCellView> views = new List<EnhancedScrollerCellView>();
        int used;

        public void ReloadData()
        {
            foreach (var view in views)
            {
                view.active = false;
                view.gameObject.SetActive(false);
            }
            used = 0;
            for (int i = 0; i < Delegate.GetNumberOfCells(this); i++)
            {
                var view = Delegate.GetCellView(this, i, i);
                view.dataIndex = i;
                view.active = true;
                view.gameObject.name = "Cell" + i;
                view.gameObject.SetActive(true);
                cellViewVisibilityChanged?.Invoke(view);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // Views are reused by position whatever prefab is passed, and new ones go under the
            // scroller itself; the package matches recycled views by cellIdentifier and parents
            // new ones to its container.
            if (used < views.Count) return views[used++];
            var view = Instantiate(cellPrefab);
            view.transform.SetParent(transform);
            views.Add(view);
            used++;
            return view;
        }
    }
}
