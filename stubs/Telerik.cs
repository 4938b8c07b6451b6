// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI), which no registry here serves.
// Each control is the plain WinForms control that Mono runs, with only the members that
// FormMain and its InitializeComponent call.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadPageView : TabControl { }

    public class RadPageViewPage : TabPage { }

    public class RadButton : Button { }

    public class RadGroupBox : GroupBox { }

    public enum RadSortOrder { None, Ascending, Descending }

    public class RadGridView : DataGridView
    {
        public new GridViewColumnCollection Columns
        {
            get { return new GridViewColumnCollection(base.Columns); }
        }
    }

    public class GridViewColumnCollection
    {
        private readonly DataGridViewColumnCollection columns;

        public GridViewColumnCollection(DataGridViewColumnCollection columns)
        {
            this.columns = columns;
        }

        public GridViewDataColumn this[int index]
        {
            get { return new GridViewDataColumn(columns[index]); }
        }

        public void AddRange(params DataGridViewColumn[] items)
        {
            columns.AddRange(items);
        }
    }

    public class GridViewDataColumn
    {
        private readonly DataGridViewColumn column;

        public GridViewDataColumn(DataGridViewColumn column)
        {
            this.column = column;
        }

        /// <summary>
        /// This sorts the grid's rows by this column. multiSortMode is not used, since the grid
        /// sorts by one column at a time.
        /// </summary>
        public void Sort(RadSortOrder sortOrder, bool multiSortMode)
        {
            column.DataGridView.Sort(column, sortOrder == RadSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }
    }
}
