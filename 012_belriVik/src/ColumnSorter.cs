using System;
using System.Collections;
using System.Windows.Forms;

namespace belriVik
{
    /// <summary>
    /// Sorts a list view by the clicked column: ascending first, descending on a second click of the
    /// same column. Numbers compare as numbers, anything else as text.
    /// </summary>
    class ColumnSorter : IComparer
    {
        private readonly int _column;
        private readonly SortOrder _order;

        private ColumnSorter(int column, SortOrder order)
        {
            _column = column;
            _order = order;
        }

        public static void Sort(ListView listView, ColumnClickEventArgs e)
        {
            ColumnSorter current = listView.ListViewItemSorter as ColumnSorter;
            SortOrder order = current != null && current._column == e.Column && current._order == SortOrder.Ascending
                ? SortOrder.Descending : SortOrder.Ascending;
            listView.ListViewItemSorter = new ColumnSorter(e.Column, order);
            listView.Sort();
        }

        public int Compare(object x, object y)
        {
            string a = Text((ListViewItem)x), b = Text((ListViewItem)y);
            double na, nb;
            int result = double.TryParse(a, out na) && double.TryParse(b, out nb)
                ? na.CompareTo(nb) : string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            return _order == SortOrder.Descending ? -result : result;
        }

        private string Text(ListViewItem item)
        {
            return _column < item.SubItems.Count ? item.SubItems[_column].Text : "";
        }
    }
}
