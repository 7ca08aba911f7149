using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer {

        public enum ColumnType
        {
            String,
            Integer
        }

        private delegate int ListViewComparerHanlder<T1,T2,T3>(T1 p1,T2 p2,T3 p3);

        /// <summary>
        /// Each ColumnType needs an entry here, or DoComparer throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<ColumnType, ListViewComparerHanlder<string, string, bool>> compareDelegates;

        static ListViewColumnSorter()
        {
            compareDelegates = new Dictionary<ColumnType, ListViewComparerHanlder<string, string, bool>>();
            compareDelegates[ColumnType.Integer] = IntegerCompare;
            compareDelegates[ColumnType.String] = StringCompare;
        }

        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int columnToSort;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private System.Windows.Forms.SortOrder sortOrder;
        private List<ColumnType> colTypes;

        private bool isStringCompareIgnoreCase;

        /// <summary>
        /// Case is ignored by default.
        /// </summary>
        private ListViewColumnSorter()
        {
            this.colTypes = new List<ColumnType>();
            this.isStringCompareIgnoreCase = true;
        }

        /// <summary>
        /// Types are given in column order. Assigning ListViewItemSorter makes the ListView sort at
        /// once, but sortOrder starts as None, so every pair compares as equal.
        /// </summary>
        public ListViewColumnSorter(ListView lvi, params ColumnType[] types)
            : this()
        {            
            if (types != null) {
                for (int i = 0; i < types.Length; i++) {
                    this.colTypes.Add(types[i]);
                }
            }
            lvi.ListViewItemSorter = this;
            lvi.ColumnClick += new ColumnClickEventHandler(lvi_ColumnClick);
        }

        void lvi_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView listView = sender as ListView;
            // Clicking the current column flips the order; clicking another column starts
            // ascending.
            SetSortColIndex(e.Column, true);
            listView.Sort();
        }

        private void NormallyChangeOrderOfSort()
        {
            // None, like any value other than Ascending or Descending, becomes Ascending.
            switch (this.sortOrder)
            {
                case SortOrder.Ascending:
                    this.sortOrder = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    this.sortOrder = SortOrder.Ascending;
                    break;
                default:
                    this.sortOrder = SortOrder.Ascending;
                    break;
            }
        }

        public void SetColType(int colIndex, ColumnType type)
        {
            if (colIndex >= this.colTypes.Count || colIndex < 0)
                throw new ArgumentException("Invalid column : " + colIndex);
            this.colTypes[colIndex] = type;
        }

        public void AddColType(ColumnType colType)
        {
            this.colTypes.Add(colType);
        }

        public void RemoveColType(int colIndex)
        {
            // Later columns shift down one index, and their types must still line up with the
            // ListView columns.
            this.colTypes.RemoveAt(colIndex);
        }

        public void ClearOrder()
        {
            // With None, Compare treats every pair as equal, so Sort() applies no ordering.
            sortOrder = SortOrder.None;
            columnToSort = 0;
        }

        public void SetSortColIndex(int colIndex, bool simulateClickToChangeSortOrder)
        {
            if (colIndex < 0 && colIndex >= this.colTypes.Count)
                throw new ArgumentException("Invalid column : " + colIndex);
            if (simulateClickToChangeSortOrder)
            {
                if (colIndex == this.columnToSort)
                    NormallyChangeOrderOfSort();
                else
                    this.sortOrder = SortOrder.Ascending;
            }
            this.columnToSort = colIndex;
        }

        public bool IsStringCompareIgnoreCase
        {
            get { return isStringCompareIgnoreCase; }
            set { isStringCompareIgnoreCase = value; }
        }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { this.sortOrder = value; }
        }

        #region IComparer 成员

        public int Compare(object x, object y)
        {
            if (this.sortOrder == SortOrder.None)
                return 0;
            
            int result = DoComparer((ListViewItem)x, (ListViewItem)y);
            // Descending negates the result, so blank cells that come first ascending come last
            // descending.
            if (this.sortOrder == SortOrder.Ascending)            
                return result;
            else return -result;
        }

        #endregion

        private int DoComparer(ListViewItem listviewX, ListViewItem listviewY)
        {            
            // Compare the two items
            string valueX = null;
            string valueY = null;
            // An item with fewer subitems than the sort column is compared as null.
            if (this.columnToSort < listviewX.SubItems.Count)
                valueX = listviewX.SubItems[columnToSort].Text;

            if (this.columnToSort < listviewY.SubItems.Count)
                valueY = listviewY.SubItems[columnToSort].Text;

            // Every sortable column needs a type entry. A column index past the end of colTypes
            // throws ArgumentOutOfRangeException.
            ColumnType type = colTypes[columnToSort];            
            ListViewComparerHanlder<string, string, bool> comparerMethod = compareDelegates[type];
            return comparerMethod(valueX, valueY, this.isStringCompareIgnoreCase);
        }


        private static int StringCompare(string x, string y,bool ignoreCase) {
            return string.Compare(x, y, ignoreCase);
        }

        /// <summary>
        /// Ascending order is blanks first, then integers by value, then non-numeric text by string
        /// comparison, as in "", "2", "10", "abc". The third parameter is the ignore-case flag.
        /// </summary>
        private static int IntegerCompare(string x, string y,bool parameter) {
            if (string.IsNullOrEmpty(x)) {
                if (string.IsNullOrEmpty(y)) return 0;
                else return -1;
            }
            else if (string.IsNullOrEmpty(y)) 
                return 1;            
            else {
                int ix, iy;
                bool isX = int.TryParse(x, out ix);
                bool isY = int.TryParse(y, out iy);
                if(!isX) {
                    if(!isY)
                        return string.Compare(x,y,parameter);
                    else 
                        return 1;
                }                    
                else if(!isY)
                    return -1;
                else
                    return ix.CompareTo(iy);
            }
        }
    }
}
