/*
 * Stand-in for the DevExpress WinForms grid (GridControl, BaseView, GridView, GridColumn), with
 * only the members FrmIngenico uses, built on a standard DataGridView: the grid shows its
 * DataSource through the main view's visible columns in VisibleIndex order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                GridView view = MainView as GridView;
                if (view != null)
                {
                    Columns.Clear();
                    foreach (GridColumn column in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                    {
                        DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn { Name = column.Name, DataPropertyName = column.FieldName, HeaderText = column.Caption, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
                        if (column.AppearanceHeader.Options.UseFont) gridColumn.HeaderCell.Style.Font = column.AppearanceHeader.Font;
                        Columns.Add(gridColumn);
                    }
                    ReadOnly = !view.OptionsBehavior.Editable;
                    MultiSelect = view.OptionsSelection.MultiSelect;
                }
                base.DataSource = value;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class OptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class OptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public class OptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView, ISupportInitialize
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsView OptionsView { get; } = new OptionsView();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }
}
