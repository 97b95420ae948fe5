using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Solvelio.Windows.Controls.ItemView;
using Xunit;

// The tests share the static TranslateHandler and ShowMessageHandler.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solvelio.Windows.Controls.Tests
{
    /// <summary>
    /// Joins an ItemContainerView as a host does: a 3 x 4 grid, every field name set, and the rows
    /// of a DataTable handed out by position.
    /// </summary>
    internal class Host
    {
        public readonly DataTable Table = new DataTable();
        public readonly ItemContainerView View = new ItemContainerView { RowCount = 3, ColumnCount = 4 };

        public Host(int itemCount)
        {
            Table.Columns.Add("Pos", typeof(int));
            Table.Columns.Add("Code");
            Table.Columns.Add("Desc");
            Table.Columns.Add("Back", typeof(int));
            Table.Columns.Add("Fore", typeof(int));
            Table.Columns.Add("Type");
            Table.Columns.Add("FontName");
            Table.Columns.Add("FontSize", typeof(float));
            Table.Columns.Add("Bold", typeof(bool));
            Table.Columns.Add("Italic", typeof(bool));
            Table.Columns.Add("Underline", typeof(bool));
            Table.Columns.Add("Strikeout", typeof(bool));
            for (int i = 1; i <= itemCount; i++)
                Table.Rows.Add(i, "C" + i, "D" + i);

            View.PositionFieldName = "Pos";
            View.ItemCodeFieldName = "Code";
            View.ItemDescriptionFieldName = "Desc";
            View.ItemBackColorFieldName = "Back";
            View.ItemForeColorFieldName = "Fore";
            View.ItemTypeIDFieldName = "Type";
            View.ItemFontNameFieldName = "FontName";
            View.ItemFontSizeFieldName = "FontSize";
            View.ItemFontBoldFieldName = "Bold";
            View.ItemFontItalicFieldName = "Italic";
            View.ItemFontUnderlineFieldName = "Underline";
            View.ItemFontStrikeoutFieldName = "Strikeout";
            View.GetItemDataEvent += (start, end) => Table.Select("Pos >= " + start + " AND Pos <= " + end, "Pos");
        }

        /// <summary>The codes of the grid cells, "_" for an empty one.</summary>
        public string Page()
        {
            return string.Join(",", Enumerable.Range(0, 12).Select(i => View[i].Code == "" ? "_" : View[i].Code));
        }

        public void Click(string code)
        {
            Raise(View.Controls[code], "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Mouse down on one cell and mouse up over another, both delivered to the first cell with
        /// coordinates relative to it, as Windows Forms does.
        /// </summary>
        public void Drag(int from, int to)
        {
            Control source = View[from], target = View[to];
            Raise(source, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(source, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1,
                target.Left - source.Left + 5, target.Top - source.Top + 5, 0));
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
