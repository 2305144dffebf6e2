// Stand-in for the vendor's themed WinForms controls (Sage.Common.Controls, absent): the controls and
// members the shared data service's dialogs (parts 014, 036) use, over the plain WinForms controls.
// Themes are not drawn: UseThemes is kept, theme colours come from the system colours.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Common.Controls
{
    public partial class Panel
    {
        public bool UseThemes { get; set; }
    }

    public partial class Label
    {
        public bool UseThemes { get; set; }
    }

    public partial class Button
    {
        // Whether an '&' in the text makes a hot key.
        public bool UseHotKey { get { return UseMnemonic; } set { UseMnemonic = value; } }
    }

    public class ThemedForm : Form
    {
        public bool UseThemes { get; set; }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
    }

    public class TabPage : System.Windows.Forms.TabPage
    {
        public bool UseThemes { get; set; }
    }

    public class LinkLabel : System.Windows.Forms.LinkLabel, ISupportInitialize
    {
        public bool UseThemes { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadioButton : System.Windows.Forms.RadioButton
    {
        // The value the button stands for in its group.
        public object Value { get; set; }
        public bool UseThemes { get; set; }
    }

    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public bool UseThemes { get; set; }
    }

    // A text box whose input is limited by a mask of '9's (digits), e.g. "99999".
    public class MaskedTextBox : System.Windows.Forms.TextBox
    {
        private string format = string.Empty;

        public string Format
        {
            get { return format; }
            set { format = value ?? string.Empty; MaxLength = format.Length > 0 ? format.Length : 32767; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (format.Length > 0 && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    public class ThemedTextBox : System.Windows.Forms.TextBox
    {
        public bool UseThemes { get; set; }
    }

    public class PictureBox : System.Windows.Forms.PictureBox
    {
        public bool UseThemes { get; set; }
    }

    // Reads colours of a theme class; without themes here, the matching system colour.
    public class ThemeSupport : IDisposable
    {
        private readonly string themeClass;

        public ThemeSupport(Control control, string themeClass)
        {
            this.themeClass = themeClass;
        }

        public Color GetThemeColor(int part, int state, int property)
        {
            if (themeClass == "LinkLabel")
                return state == 3 ? SystemColors.GrayText : SystemColors.HotTrack;
            return property == 3803 ? SystemColors.ControlText : SystemColors.Control;
        }

        public void Dispose() { }
    }

    public enum MultiSelect
    {
        None,
        Single,
        Multiple
    }

    public class GridColumn
    {
        internal ColumnHeader Header = new ColumnHeader();
        public string Caption { get { return Header.Text; } set { Header.Text = value; } }
        public int Width { get { return Header.Width; } set { Header.Width = value; } }
        // Sized to fill the grid's remaining width.
        public bool AutoSize { get; set; }
    }

    public class ListSubItem
    {
        public ListSubItem(string text) { Text = text; }
        public string Text { get; set; }
    }

    public class ListItem
    {
        internal Grid Owner;

        public ListItem(string text)
        {
            Text = text;
            SubItems = new SubItemCollection(this);
            SubItems.Add(new ListSubItem(text));
        }

        public string Text { get; set; }
        public SubItemCollection SubItems { get; private set; }

        // The cell last clicked in this row (the first cell until one is clicked).
        public ListSubItem SelectedSubItem { get; internal set; }

        public class SubItemCollection : List<ListSubItem>
        {
            private readonly ListItem item;
            internal SubItemCollection(ListItem item) { this.item = item; }
            public new void Add(ListSubItem subItem)
            {
                base.Add(subItem);
                if (item.Owner != null) item.Owner.Refresh(item);
            }
        }
    }

    // A list grid with columns of captions, over a details ListView.
    public class Grid : ListView
    {
        private readonly List<ListItem> items = new List<ListItem>();

        public Grid()
        {
            View = View.Details;
            Columns = new ColumnCollection(this);
            Items = new ItemCollection(this);
            MouseDown += (s, e) =>
            {
                ListViewHitTestInfo hit = HitTest(e.Location);
                if (hit.Item == null) return;
                ListItem item = items[hit.Item.Index];
                int cell = hit.SubItem == null ? 0 : hit.Item.SubItems.IndexOf(hit.SubItem);
                item.SelectedSubItem = item.SubItems[Math.Max(0, Math.Min(cell, item.SubItems.Count - 1))];
            };
        }

        public new ColumnCollection Columns { get; private set; }
        public new ItemCollection Items { get; private set; }
        public bool FixedSize { get; set; }
        public bool AllowColumnReorder { get { return base.AllowColumnReorder; } set { base.AllowColumnReorder = value; } }
        public MultiSelect AllowMultiSelect { get { return MultiSelect ? Sage.Common.Controls.MultiSelect.Multiple : Sage.Common.Controls.MultiSelect.Single; } set { MultiSelect = value == Sage.Common.Controls.MultiSelect.Multiple; } }

        public new List<ListItem> SelectedItems
        {
            get
            {
                List<ListItem> selected = new List<ListItem>();
                foreach (int index in base.SelectedIndices) selected.Add(items[index]);
                return selected;
            }
        }

        internal void Refresh(ListItem item)
        {
            ListViewItem row = base.Items[items.IndexOf(item)];
            row.SubItems.Clear();
            row.Text = item.Text;
            for (int i = 1; i < item.SubItems.Count; i++) row.SubItems.Add(item.SubItems[i].Text);
            FitColumns();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitColumns();
        }

        private void FitColumns()
        {
            int used = 0;
            GridColumn auto = null;
            foreach (GridColumn column in Columns) { if (column.AutoSize) auto = column; else used += column.Width; }
            if (auto != null) auto.Width = Math.Max(50, ClientSize.Width - used);
        }

        public class ColumnCollection : List<GridColumn>
        {
            private readonly Grid grid;
            internal ColumnCollection(Grid grid) { this.grid = grid; }
            public new void Add(GridColumn column)
            {
                base.Add(column);
                ((ListView)grid).Columns.Add(column.Header);
            }
        }

        public class ItemCollection : IEnumerable<ListItem>
        {
            private readonly Grid grid;
            internal ItemCollection(Grid grid) { this.grid = grid; }
            public int Count { get { return grid.items.Count; } }
            public ListItem this[int index] { get { return grid.items[index]; } }

            public int Add(ListItem item)
            {
                item.Owner = grid;
                item.SelectedSubItem = item.SubItems[0];
                grid.items.Add(item);
                ((ListView)grid).Items.Add(new ListViewItem(item.Text));
                grid.Refresh(item);
                return grid.items.Count - 1;
            }

            public IEnumerator<ListItem> GetEnumerator() { return grid.items.GetEnumerator(); }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }
}
