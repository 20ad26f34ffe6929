using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace sz.Utils
{
    /// <summary>
    /// A binding list that a DataGridView can sort by clicking a column header. Its columns are the
    /// properties of T (ITypedList), not of the first item: Mono's grid would take the first item's
    /// and fail on items of a sibling type.
    /// </summary>
    public class SzBindingList<T> : BindingList<T>, ITypedList
    {
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public SzBindingList(List<T> pList) : base(pList) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return _isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor pProp, ListSortDirection pDirection)
        {
            List<T> items = (List<T>)Items;
            List<T> sorted = items.OrderBy(i => pProp.GetValue(i), Comparer<object>.Default).ToList();
            if (pDirection == ListSortDirection.Descending)
            {
                sorted.Reverse();
            }
            items.Clear();
            items.AddRange(sorted);
            _sortProperty = pProp;
            _sortDirection = pDirection;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] pListAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(T));
        }

        public string GetListName(PropertyDescriptor[] pListAccessors)
        {
            return typeof(T).Name;
        }
    }
}
