using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using sz.Utils;

namespace sz.UI
{
    /// <summary>
    /// Filters a bound list by two criteria of its items. The criteria lists get the "all" entry of
    /// each criterion and then every value that the items hold, sorted. The list keeps its items in
    /// their original order (or its sort) and shows only those that match both criteria.
    /// </summary>
    public class SzDataSelector<T> where T : SzISelectable
    {
        private readonly SzBindingList<T> _list;
        private readonly List<T> _originalList;
        private readonly string _strAllCrit1 = "";
        private readonly string _strAllCrit2 = "";
        private string _curFilteredCrit1;
        private string _curFilteredCrit2;

        public event EventHandler SelectionChanged;

        public SzDataSelector(SzBindingList<T> pList, BindingList<string> pListCrit1, BindingList<string> pListCrit2)
        {
            _list = pList;
            _originalList = new List<T>(pList);
            if (_originalList.Count > 0)
            {
                _strAllCrit1 = _originalList[0].strAllCrit1;
                _strAllCrit2 = _originalList[0].strAllCrit2;
            }
            _curFilteredCrit1 = _strAllCrit1;
            _curFilteredCrit2 = _strAllCrit2;
            FillCritList(pListCrit1, _strAllCrit1, _originalList.Select(i => i.selCrit1));
            FillCritList(pListCrit2, _strAllCrit2, _originalList.Select(i => i.selCrit2));
        }

        /// <summary>Value of criterion 1 that the list is filtered by (the "all" text when unfiltered).</summary>
        public string curFilteredCrit1
        {
            get { return _curFilteredCrit1; }
        }

        public string curFilteredCrit2
        {
            get { return _curFilteredCrit2; }
        }

        /// <summary>Number of items shown.</summary>
        public int CountCurrentList
        {
            get { return _list.Count; }
        }

        /// <summary>Number of items given at creation.</summary>
        public int CountOriginalList
        {
            get { return _originalList.Count; }
        }

        /// <summary>Filters by a new value of criterion 1; the filter of criterion 2 stays.</summary>
        public void filterList(string pCrit1)
        {
            filterList(pCrit1, _curFilteredCrit2);
        }

        /// <summary>Filters by both criteria; an empty value or the "all" text lets every value pass.</summary>
        public void filterList(string pCrit1, string pCrit2)
        {
            _curFilteredCrit1 = string.IsNullOrEmpty(pCrit1) ? _strAllCrit1 : pCrit1;
            _curFilteredCrit2 = string.IsNullOrEmpty(pCrit2) ? _strAllCrit2 : pCrit2;
            bool wasRaising = _list.RaiseListChangedEvents;
            _list.RaiseListChangedEvents = false;
            _list.Clear();
            foreach (T item in _originalList)
            {
                if (Matches(item.selCrit1, _curFilteredCrit1, _strAllCrit1) && Matches(item.selCrit2, _curFilteredCrit2, _strAllCrit2))
                {
                    _list.Add(item);
                }
            }
            _list.RaiseListChangedEvents = wasRaising;
            IBindingList sortable = _list;
            if (sortable.IsSorted)
            {
                sortable.ApplySort(sortable.SortProperty, sortable.SortDirection);
            }
            _list.ResetBindings();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private static bool Matches(string pValue, string pFilter, string pStrAll)
        {
            return pFilter == pStrAll || pValue == pFilter;
        }

        private static void FillCritList(BindingList<string> pCritList, string pStrAll, IEnumerable<string> pValues)
        {
            pCritList.Clear();
            if (!pValues.Any())
            {
                return;
            }
            pCritList.Add(pStrAll);
            foreach (string value in pValues.Where(v => v != null).Distinct().OrderBy(v => v, StringComparer.CurrentCultureIgnoreCase))
            {
                pCritList.Add(value);
            }
        }
    }
}
