/*
 * Builds an in-memory DataTable of sample items and binds an ItemContainerView to its columns by
 * name. The view asks for rows through GetItemDataEvent with an inclusive position range, and the
 * handler answers with a position-sorted Select on the table. Moves reported through
 * PositionChangedEvent are written back into the Position column by code, so later page loads see
 * the new order. The first page loads when the form is shown, and each resize refits the cells and
 * reloads the current page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solvelio.Windows.Controls.ItemView;

namespace ItemContainerExample
{
    /// <summary>
    /// Hosts an ItemContainerView over an in-memory table of items.
    /// Arguments: [N] [prior] [virtual] [parent]; N items at positions 1..N (default 15).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // A first argument that is not an integer falls back to 15, so running with only
            // "prior" still gives 15 items; a zero or negative N makes CreateTable add no rows.
            int count = args.Length > 0 && int.TryParse(args[0], out int n) ? n : 15;
            DataTable table = CreateTable(count);

            var view = new ItemContainerView { RowCount = 3, ColumnCount = 4, Location = new Point(8, 8) };
            // Sizes the panel to fit the grid at the current item size, before the anchors let it
            // grow with the form.
            view.Size = view.ComputerSize(view.ItemSize);
            view.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            // The flags may appear in any order and at any argument position, since Contains
            // searches the whole array.
            view.IsNeedShowPrior = args.Contains("prior");
            view.Isvirtual = args.Contains("virtual");
            if (args.Contains("parent"))
            {
                // With a parent code set, a PREV cell sits after the data cells, so one fewer item
                // fits on each page.
                view.ParentItemCode = "Menu";
                view.ParentItemForeColor = Color.WhiteSmoke;
            }

            // Each name must match a column made in CreateTable; if any of these names is null, a
            // load fills no cells at all.
            view.PositionFieldName = "Position";
            view.ItemCodeFieldName = "Code";
            view.ItemDescriptionFieldName = "Description";
            view.ItemBackColorFieldName = "BackColor";
            view.ItemForeColorFieldName = "ForeColor";
            view.ItemTypeIDFieldName = "TypeId";
            view.ItemFontNameFieldName = "FontName";
            view.ItemFontSizeFieldName = "FontSize";
            view.ItemFontBoldFieldName = "Bold";
            view.ItemFontItalicFieldName = "Italic";
            view.ItemFontUnderlineFieldName = "Underline";
            view.ItemFontStrikeoutFieldName = "Strikeout";

            // start and end are inclusive positions; sorting by Position hands rows back in cell
            // order.
            view.GetItemDataEvent += (start, end) =>
                table.Select("Position >= " + start + " AND Position <= " + end, "Position");
            // The position comes from the view's SelectedItem, which points at the clicked cell
            // once the click is handled.
            view.ItemClickEvent += (sender, e) =>
                Console.WriteLine("click " + ((ItemView)sender).Code + " at " + view.SelectedItem.Position);
            view.PositionChangedEvent += (item, from, to) =>
            {
                // Find works because Code is the primary key; a move into the staging column
                // reports 0 as the new position, which leaves the row outside every page's range.
                table.Rows.Find(item.Code)["Position"] = to;
                Console.WriteLine("move " + item.Code + " " + from + " -> " + to);
            };

            var check = new Button { Text = "Check", Location = new Point(8, view.Bottom + 8), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            // In design mode DataCheck returns false while any staging cell still holds an item.
            check.Click += (s, e) => Console.WriteLine("check " + view.DataCheck());
            var reset = new Button { Text = "Reset", Location = new Point(check.Right + 8, check.Top), Anchor = check.Anchor };
            // Null clears the designed items of every type; a type string clears only items of
            // that type.
            reset.Click += (s, e) => view.ResetDesignItems(null);

            var form = new Form { Text = "ItemContainerView", ClientSize = new Size(view.Right + 8, check.Bottom + 8) };
            form.Controls.AddRange(new Control[] { view, check, reset });
            // Setting PageIndex, even to its current value, reloads that page, so content is laid
            // again onto the refitted cells.
            view.Resize += (s, e) =>
            {
                view.ResizeItems();
                view.PageIndex = view.PageIndex;
            };
            form.Shown += (s, e) => view.PageIndex = 1;
            Application.Run(form);
        }

        /// <summary>
        /// The first three columns must stay in this order, because Rows.Add fills position, code
        /// and description by place.
        /// </summary>
        private static DataTable CreateTable(int count)
        {
            var table = new DataTable();
            table.Columns.Add("Position", typeof(int));
            table.PrimaryKey = new[] { table.Columns.Add("Code") };
            table.Columns.Add("Description");
            table.Columns.Add("BackColor", typeof(int));
            table.Columns.Add("ForeColor", typeof(int));
            table.Columns.Add("TypeId");
            table.Columns.Add("FontName");
            table.Columns.Add("FontSize", typeof(float));
            table.Columns.Add("Bold", typeof(bool));
            table.Columns.Add("Italic", typeof(bool));
            table.Columns.Add("Underline", typeof(bool));
            table.Columns.Add("Strikeout", typeof(bool));
            for (int i = 1; i <= count; i++)
            {
                DataRow row = table.Rows.Add(i, "I" + i, "Item " + i);
                // Every fourth item is a drink: 4, 8, 12.
                row["TypeId"] = i % 4 == 0 ? "drink" : "food";
                // Items 2, 7 and 12 get a blue back color and items 3, 8 and 13 get red text,
                // stored as ARGB ints to fit the int columns.
                if (i % 5 == 2)
                    row["BackColor"] = Color.LightSkyBlue.ToArgb();
                if (i % 5 == 3)
                    row["ForeColor"] = Color.DarkRed.ToArgb();
                // Only items 4, 10, 16 and so on get their own font; other rows leave the font
                // columns null and use the view's font.
                if (i % 6 == 4)
                {
                    row["FontName"] = "Courier New";
                    row["FontSize"] = 12f;
                    row["Italic"] = true;
                }
            }
            return table;
        }
    }
}
