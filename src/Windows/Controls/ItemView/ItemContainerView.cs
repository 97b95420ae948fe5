/*
 * Shows a paged grid of ItemView buttons inside a Panel and lets the user rearrange them by
 * dragging. The buttons are filled from DataRows that a GetItemDataEvent subscriber returns for a
 * range of position numbers. Setting RowCount or ColumnCount rebuilds the cells through
 * CreateItems, and in design mode it also adds one transfer cell per row in a column to the right
 * of the grid. Setting PageIndex runs LoadItem, which sizes the page in the shared SpaceAvailable
 * field, fetches rows, reserves trailing cells for PREV, Prior, Next and virtual placeholders, and
 * writes each row onto the cell its position maps to. Clicking a data cell updates SelectedItem
 * and raises ItemClickEvent, while a drag between two cells swaps their contents and raises
 * PositionChangedEvent with old and new positions.
 */
using System;

using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using Solvelio.CommonInterface;

namespace Solvelio.Windows.Controls.ItemView
{
    public class ItemContainerView : Panel
    {
        #region Field define
        public static TranslateDelegate TranslateHandler;
        public static ShowMessageDelegate ShowMessageHandler;
        private EventHandler ItemClickEventHandler;
        private GetItemDataEventHandler GetItemDataHandler;
        private PositionChangedEventHandler PositionChangedEventHandler;
        /// <summary>
        /// Number of grid cells that hold data on the current page; LoadItem sets it, and
        /// ClearItemContent, the PREV placement and the Position loop all index from it, so it only
        /// means something after a load.
        /// </summary>
        private int SpaceAvailable;
        /// <summary>
        /// Transfer cells built by CreateItems in design mode, one per row; they are added after
        /// the grid cells, so LoadItem's indexes never reach them. Stays null until CreateItems has
        /// run in design mode.
        /// </summary>
        private ItemView[] designItems;
        private bool hasNextPage;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Owned instance that the SelectedItem setter copies into, so anyone holding this
        /// reference sees each later selection.
        /// </summary>
        private ItemView selectedItem = new ItemView();
        private bool isNeedShowPrior = false;
        private Color borderColor = Color.Red;
        private int borderWidth = 2;
        private int padding = 2;
        private Color priorPageBackColor = Color.Brown;
        private Color nextPageBackColor = Color.Brown;
        private Color priorLevelBackColor = Color.Brown;
        private Color transferItemBackColor = Color.FromArgb(113, 113, 113);
        /// <summary>
        /// Starts at -1 so that the first value of 1 or more counts as a first load in the
        /// PageIndex setter.
        /// </summary>
        private int pageIndex = -1;
        private string parentItemCode = string.Empty;
        private Color parentItemBackColor = Color.Black;
        private Color parentItemForeColor = Color.Black;
        private Color defaultBackColor = Color.White;
        private Color defaultForeColor = Color.Black;
        /// <summary>
        /// True while LoadItem rewrites cells; OnPaint draws nothing in that window.
        /// </summary>
        private bool ItemLoading = false;
        private int itemMargin = 1;
        private Size itemSize = new Size(90, 55);
        private Color itemHasDataBackColor = SystemColors.Control;
        private Color itemEmptyBackColor = Color.FromArgb(113, 113, 113);
        private Color itemForeColor = SystemColors.ControlText;
        private Font itemFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// Scratch item that holds the target cell's values while item_MouseUp swaps two cells.
        /// </summary>
        private ItemView tmpItemView = new ItemView();
        /// <summary>
        /// Drag state written by item_MouseDown and read and reset by item_MouseUp;
        /// draggedPointInScreen is the pressed cell's top-left corner in screen coordinates.
        /// </summary>
        private bool dragged = false;
        private ItemView draggedItem = null;
        private ItemView targetItem = null;
        private Point draggedPointInScreen;
        #endregion Field define

        #region Control constructor

        /// <summary>
        /// Starts in design mode, so cells built afterwards get drag handlers and a transfer
        /// column; IsDesignMode has to change before RowCount and ColumnCount are set, because
        /// CreateItems reads the flag only when it builds.
        /// </summary>
        public ItemContainerView()
        {
            InitializeComponent();
            this.IsDesignMode = true;
            this.TranslateServie = new Translate();
            this.MessageBoxService = new MessageBoxService();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion Control constructor

        #region Control implement

        /// <summary>
        /// 重绘控件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Skipping the paint while ItemLoading is set avoids drawing a page whose cells are
            // half rewritten.
            if (ItemLoading)
            {
                return;
            }
            base.OnPaint(e);

            Pen pen = new Pen(this.BorderColor);
            try
            {
                pen.Width = BorderWidth;
                // A pen draws centred on the rectangle edge, so the rectangle is inset by half the
                // width rounded up: width 2 gives offset 1, width 3 gives 2.
                int offset = BorderWidth / 2 + BorderWidth % 2;
                e.Graphics.DrawRectangle(pen, new Rectangle(offset, offset, this.Width - BorderWidth - 1, this.Height - BorderWidth - 1));

                if (IsDesignMode && ColumnCount > 1)
                {
                    // The divider sits just right of the last grid column: with BorderWidth 2,
                    // ItemMargin 1, item width 90 and 4 columns, 4 + 92 * 4 + 1 = 373, a few
                    // pixels left of where CreateItems places the transfer column.
                    int headerLength = BorderWidth + ItemMargin * 2;
                    int lineXLocation = headerLength + (ItemSize.Width + ItemMargin * 2) * ColumnCount + BorderWidth / 2;
                    e.Graphics.DrawLine(pen, lineXLocation, offset, lineXLocation, this.Height - BorderWidth + 1);
                }
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }

        /// <summary>
        /// 根据按钮容器大小重新计算按钮大小并重建按钮
        /// </summary>
        public void ResizeItems()
        {
            // Nothing to size until both counts are set. Width is split over ColumnCount + 1
            // slots, the extra one for the transfer column, after three borders, two paddings and
            // the margins: width 500, BorderWidth 2, Padding 2, ItemMargin 1 and 4 columns leave
            // 480, so items become 96 wide.
            if (RowCount < 1 || ColumnCount < 1)
            {
                return;
            }
            //基数
            int baseWidth = this.Width - BorderWidth - this.Padding - ItemMargin * 2 * (ColumnCount - 1) - ItemMargin * 2 - BorderWidth - ItemMargin * 2 - this.Padding - BorderWidth;
            // Height has no extra slot: 300 high with 3 rows leaves 288, so each item is 96 tall.
            int baseHeight = this.Height - BorderWidth - this.Padding - ItemMargin * 2 * (RowCount - 1) - this.Padding - BorderWidth;
            // ItemSize only affects cells built after it changes, which is why CreateItems
            // follows.
            this.ItemSize = new System.Drawing.Size(baseWidth / (ColumnCount + 1), baseHeight / (RowCount));
            //重建
            CreateItems();
        }

        /// <summary>
        /// 翻译接口
        /// </summary>
        public ITranslate TranslateServie
        {
            get { return translateService; }
            set { translateService = value; }
        }
        /// <summary>
        /// Supplies the captions for PREV, Prior and Next in LoadItem and the warning text in
        /// DataCheck; the constructor installs a default.
        /// </summary>
        private ITranslate translateService;

        /// <summary>
        /// 提示框服务
        /// </summary>
        public IMessageBox MessageBoxService
        {
            get { return messageBoxService; }
            set { messageBoxService = value; }
        }
        /// <summary>
        /// Shows DataCheck's warning; the constructor installs a default that callers can replace.
        /// </summary>
        private IMessageBox messageBoxService;

        /// <summary>
        /// 计算正常控件大小
        /// </summary>
        /// <param name="itemSize">按钮大小</param>
        /// <returns>控件大小</returns>
        public Size ComputerSize(Size itemSize)
        {
            // Size that fits ColumnCount grid columns plus one transfer column of the given item
            // size, with three borders across and two down; Padding is not counted. Item 90x55,
            // BorderWidth 2, ItemMargin 1, 4 columns and 3 rows give 470 by 177.
            int marginPair = ItemMargin * 2;
            int width = BorderWidth + marginPair + itemSize.Width * ColumnCount + marginPair * (ColumnCount - 1)
                + marginPair + BorderWidth + marginPair + itemSize.Width + marginPair + BorderWidth;

            int height = BorderWidth + marginPair + itemSize.Height * RowCount + marginPair * (RowCount - 1) + marginPair + BorderWidth;

            return new Size(width, height);
        }

        /// <summary>
        /// Indexes Controls directly, so 0 to RowCount * ColumnCount - 1 are grid cells in
        /// row-major order and higher indexes are transfer cells; a control that is not an ItemView
        /// comes back as null.
        /// </summary>
        public ItemView this[int index]
        {
            get
            {
                if (index < 0 || index >= this.Controls.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return this.Controls[index] as ItemView;
            }
        }

        /// <summary>
        /// The setter copies Code, Description and Position instead of keeping the clicked cell, so
        /// the selection keeps its values after that cell is reloaded or swapped.
        /// </summary>
        public ItemView SelectedItem
        {
            get { return selectedItem; }
            set
            {
                this.selectedItem.Code = value.Code;
                this.selectedItem.Description = value.Description;
                this.selectedItem.Position = value.Position;
            }
        }

        /// <summary>
        /// Enables a Prior cell on pages above 1; it shifts every later page's range by one, so
        /// changing it between loads changes which positions those pages cover.
        /// </summary>
        public bool IsNeedShowPrior
        {
            get { return isNeedShowPrior; }
            set { isNeedShowPrior = value; }
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        public event EventHandler ItemClickEvent
        {
            // The Synchronized accessors of all three events lock on this instance while the
            // delegate is combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ItemClickEventHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ItemClickEventHandler -= value; }
        }

        /// <summary>
        /// 获取按钮数据事件
        /// </summary>
        public event GetItemDataEventHandler GetItemDataEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                GetItemDataHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                GetItemDataHandler -= value;
            }
        }

        /// <summary>
        /// 按钮拖动后触发数据库数据更新事件
        /// </summary>
        public event PositionChangedEventHandler PositionChangedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                PositionChangedEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                PositionChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Read by CreateItems and OnPaint; changing it does not rebuild existing cells.
        /// </summary>
        private bool isDesignMode = false;

        public bool IsDesignMode
        {
            get { return isDesignMode; }
            set { isDesignMode = value; }
        }

        /// <summary>
        /// 数据更新数据库字段属性
        /// </summary>
        private string positionFieldName;

        /// <summary>
        /// Column names LoadItem reads from each DataRow; the position column must convert to an
        /// integer, which decides the page cell the row lands on.
        /// </summary>
        public string PositionFieldName
        {
            get { return positionFieldName; }
            set { positionFieldName = value; }
        }
        private string itemCodeFieldName;

        public string ItemCodeFieldName
        {
            get { return itemCodeFieldName; }
            set { itemCodeFieldName = value; }
        }
        private string itemDescriptionFieldName;

        public string ItemDescriptionFieldName
        {
            get { return itemDescriptionFieldName; }
            set { itemDescriptionFieldName = value; }
        }
        private string itemBackColorFieldName;

        public string ItemBackColorFieldName
        {
            get { return itemBackColorFieldName; }
            set { itemBackColorFieldName = value; }
        }
        private string itemForeColorFieldName;

        public string ItemForeColorFieldName
        {
            get { return itemForeColorFieldName; }
            set { itemForeColorFieldName = value; }
        }
        private string itemTypeIDFieldName;

        public string ItemTypeIDFieldName
        {
            get { return itemTypeIDFieldName; }
            set { itemTypeIDFieldName = value; }
        }
        private string itemFontNameFieldName;

        public string ItemFontNameFieldName
        {
            get { return itemFontNameFieldName; }
            set { itemFontNameFieldName = value; }
        }
        private string itemFontSizeFieldName;

        public string ItemFontSizeFieldName
        {
            get { return itemFontSizeFieldName; }
            set { itemFontSizeFieldName = value; }
        }
        private string itemFontBoldFieldName;

        public string ItemFontBoldFieldName
        {
            get { return itemFontBoldFieldName; }
            set { itemFontBoldFieldName = value; }
        }
        private string itemFontItalicFieldName;

        public string ItemFontItalicFieldName
        {
            get { return itemFontItalicFieldName; }
            set { itemFontItalicFieldName = value; }
        }
        private string itemFontUnderlineFieldName;

        public string ItemFontUnderlineFieldName
        {
            get { return itemFontUnderlineFieldName; }
            set { itemFontUnderlineFieldName = value; }
        }
        private string itemFontStrikeoutFieldName;

        public string ItemFontStrikeoutFieldName
        {
            get { return itemFontStrikeoutFieldName; }
            set { itemFontStrikeoutFieldName = value; }
        }

        /// <summary>
        /// 按钮容器属性设置
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }

        public int Padding
        {
            get { return padding; }
            set { padding = value; }
        }

        public Color PriorPageBackColor
        {
            get { return priorPageBackColor; }
            set { priorPageBackColor = value; }
        }

        public Color NextPageBackColor
        {
            get { return nextPageBackColor; }
            set { nextPageBackColor = value; }
        }

        public Color PriorLevelBackColor
        {
            get { return priorLevelBackColor; }
            set { priorLevelBackColor = value; }
        }

        public Color TransferItemBackColor
        {
            get { return transferItemBackColor; }
            set { transferItemBackColor = value; }
        }

        private bool isvirtual;

        /// <summary>
        /// In virtual mode the last three grid cells become disabled placeholders and Next moves up
        /// to the fourth-last cell.
        /// </summary>
        public bool Isvirtual
        {
            get { return isvirtual; }
            set { isvirtual = value; }
        }

        private int rowCount;

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                // Each count change rebuilds every cell, so setting RowCount and then ColumnCount
                // builds once both are positive, and a loaded page is lost until PageIndex is set
                // again.
                CreateItems();
            }
        }

        private int columnCount;

        public int ColumnCount
        {
            get { return columnCount; }
            set
            {
                columnCount = value;
                CreateItems();
            }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                // Values below 1 are only stored. A value of 1 or more with cells present reloads
                // the page, and the first such load also acts as a click on the top-left cell, so
                // SelectedItem and ItemClickEvent subscribers start from it with null event
                // arguments.
                int oldPageIndex = pageIndex;
                pageIndex = value;
                if (pageIndex < 1)
                    return;
                if (this.Controls.Count == 0)
                    return;

                // 加载数据库按钮数据
                LoadItem();

                //首次加载页码时，自动点击第一个按钮，获取信息
                if (oldPageIndex < 1 && this.Controls.Count > 0)
                {
                    item_Click(this.Controls[0], null);
                    if (ItemClickEventHandler != null)
                    {
                        ItemClickEventHandler(this.Controls[0], null);
                    }
                }
            }
        }

        public string ParentItemCode
        {
            get { return parentItemCode; }
            set
            {
                // Null is ignored and the previous code kept; an empty string turns parent mode
                // off, which frees the PREV cell and the parent colours.
                if (value != null)
                {
                    parentItemCode = value;
                }
            }
        }

        public Color ParentItemBackColor
        {
            get
            {
                return parentItemBackColor;
            }
            set
            {
                parentItemBackColor = value;
            }
        }

        public Color ParentItemForeColor
        {
            get
            {
                return parentItemForeColor;
            }
            set
            {
                parentItemForeColor = value;
            }
        }

        public Color DefaultBackColor
        {
            get
            {
                return defaultBackColor;
            }
            set
            {
                defaultBackColor = value;
            }
        }

        public Color DefaultForeColor
        {
            get
            {
                return defaultForeColor;
            }
            set
            {
                defaultForeColor = value;
            }
        }

        #endregion

        #region Control method
        /// <summary>
        /// 数据检测
        /// </summary>
        /// <returns>返还是否通过</returns>
        public bool DataCheck()
        {
            // Outside design mode there are no transfer cells to check. In design mode any
            // transfer cell still holding a code fails the check after a translated message, so
            // all items have to be moved out of the transfer column first.
            if (IsDesignMode == false)
                return true;
            foreach (ItemView item in designItems)
            {
                if (!(string.IsNullOrEmpty(item.Code)))
                {
                    this.MessageBoxService.Show(TranslateServie.GetTranslation("Temp button must be arranged"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 重置状态
        /// </summary>
        public void ResetDesignItems(string typeID)
        {

            // Empties transfer cells and gives them the container's back colour; a non-empty
            // typeID limits this to cells whose TypeId matches, while null or empty clears every
            // one.
            foreach (ItemView view in designItems)
            {
                if (!string.IsNullOrEmpty(typeID))//中转按钮不位于主菜单，按钮类型不一致不能中转
                {
                    if (view.TypeId != typeID)
                        continue;
                }
                view.Code = "";
                view.Description = "";
                view.Position = 0;
                view.ItemEmptyBackColor = this.BackColor;
            }
        }
        #endregion

        /// <summary>
        /// Set by LoadItem from its look-ahead query; nextPage_Click reads it to wrap to page 1
        /// when no page follows.
        /// </summary>
        private bool HasNextPage
        {
            get
            {
                return hasNextPage;
            }
            set { hasNextPage = value; }
        }

        public int ItemMargin
        {
            get { return itemMargin; }
            set { itemMargin = value; }
        }

        public Size ItemSize
        {
            get { return itemSize; }
            set { itemSize = value; }
        }

        /// <summary>
        /// Initial data colour that CreateItems gives each new grid cell.
        /// </summary>
        public Color ItemHasDataBackColor
        {
            get { return itemHasDataBackColor; }
            set { itemHasDataBackColor = value; }
        }

        /// <summary>
        /// Given to new grid cells by CreateItems and reapplied to emptied data cells by
        /// ClearItemContent.
        /// </summary>
        public Color ItemEmptyBackColor
        {
            get { return itemEmptyBackColor; }
            set { itemEmptyBackColor = value; }
        }

        public Color ItemForeColor
        {
            get { return itemForeColor; }
            set { itemForeColor = value; }
        }

        /// <summary>
        /// Font instance assigned to function cells and to rows that carry no font of their own.
        /// </summary>
        public Font ItemFont
        {
            get { return itemFont; }
            set { itemFont = value; }
        }

        /// <summary>
        /// 根据方法获取数据加载按钮
        /// </summary>
        private void LoadItem()
        {
            //检查数据库字段是否设置
            if ((!string.IsNullOrEmpty(PositionFieldName) && !string.IsNullOrEmpty(ItemCodeFieldName)
                && !string.IsNullOrEmpty(ItemDescriptionFieldName) && !string.IsNullOrEmpty(ItemBackColorFieldName)
                && !string.IsNullOrEmpty(ItemForeColorFieldName) && !string.IsNullOrEmpty(ItemFontNameFieldName)
                && !string.IsNullOrEmpty(ItemFontSizeFieldName) && !string.IsNullOrEmpty(ItemFontBoldFieldName)
                && !string.IsNullOrEmpty(ItemFontItalicFieldName) && !string.IsNullOrEmpty(ItemFontUnderlineFieldName)
                && !string.IsNullOrEmpty(ItemFontStrikeoutFieldName)) == false)
            {
                // Eleven field names are required (ItemTypeIDFieldName is optional); if any is
                // missing nothing loads and the cells keep their previous content.
                return;
            }

            // Cleared again on both normal exits, the empty-data return and the end of the method.
            ItemLoading = true;
            // SpaceAvailable is the current page's size, set before its range. Page 1 gives up
            // the PREV cell and the virtual placeholders, and Next below when a next page follows.
            // Later pages always show Next, and Prior when it is asked for.
            bool isFirstPage = this.PageIndex == 1;
            //src初始化前下表都从1开始
            if (isFirstPage)
            {
                // With 3 rows and 4 columns page 1 starts from 12 cells, or 11 with a parent code,
                // and 3 fewer in virtual mode.
                if (!string.IsNullOrEmpty(ParentItemCode))
                    SpaceAvailable = RowCount * ColumnCount - 1;
                else
                    SpaceAvailable = RowCount * ColumnCount;
                if (this.Isvirtual)
                    SpaceAvailable -= 3;
            }
            else
            {
                SpaceAvailable = RowCount * ColumnCount - (this.Isvirtual ? 4 : 1);
                if (!string.IsNullOrEmpty(ParentItemCode))
                    SpaceAvailable--;
                if (isNeedShowPrior)
                    SpaceAvailable--;
            }

            // First estimate, corrected once the next page is known: with 11 cells, page 2 covers
            // positions 12 to 22.
            var startIndex = (this.PageIndex - 1) * SpaceAvailable + 1;
            var endIndex = this.PageIndex * SpaceAvailable;
            // With Prior shown, page 1 holds one item more than the later pages.
            if (isNeedShowPrior && !isFirstPage)
            {
                startIndex++;
                endIndex++;
            }
            DataRow[] drows = null;
            if (GetItemDataHandler != null)
            {
                //丢弃下一页第一个数据
                drows = GetItemDataHandler(startIndex, endIndex + 1);
            }
            #region 判断当前有无数据显示和有无下一页按钮
            // With no subscriber or no rows, the whole data area is emptied and the trailing
            // function cells keep whatever they held before.
            if (drows == null || drows.Length == 0)
            {
                ClearItemContent(SpaceAvailable);
                ItemLoading = false;
                return;
            }
            else
            {
                //判断当前页面是否有下一页，如果存在下一页，则需要重新获取
                if (GetItemDataHandler(startIndex + SpaceAvailable, endIndex + SpaceAvailable).Length > 0)
                {
                    //有下一页
                    HasNextPage = true;
                    // A next page exists, so the Next cell is taken and SpaceAvailable is
                    // recomputed from scratch: on page 1 of a plain 3 x 4 grid it drops from 12 to
                    // 11, and the look-ahead above used 13 to 24.
                    SpaceAvailable = RowCount * ColumnCount - 1;
                    if (this.Isvirtual)
                    {
                        SpaceAvailable = RowCount * ColumnCount - 4;
                    }
                    //父按钮不为空
                    if (!string.IsNullOrEmpty(ParentItemCode))
                    {
                        SpaceAvailable--;
                    }

                    if (isNeedShowPrior && PageIndex > 1) SpaceAvailable--;
                    // With Prior enabled the range is rebuilt and rows fetched again. In a 3 x 4
                    // grid without parent, page 1 holds 1 to 11 and page 2 has 10 cells, so its
                    // start is 10 + 1 + 0 + 1 = 12 and its end 11 + 10 = 21.
                    if (isNeedShowPrior)
                    {
                        if (PageIndex == 1) startIndex = 1;
                        else startIndex = SpaceAvailable + 1 + (PageIndex - 1 - 1) * SpaceAvailable + 1;

                        if (PageIndex > 1) endIndex = SpaceAvailable + 1 + (pageIndex - 1) * SpaceAvailable;
                        else endIndex = PageIndex * SpaceAvailable;

                        drows = GetItemDataHandler(startIndex, endIndex);
                    }
                    else endIndex = PageIndex * SpaceAvailable;
                }
                else
                {
                    //没有下一页
                    HasNextPage = false;
                }
            }

            #endregion

            #region  设置上翻页下翻页按钮文字
            // The Next button takes the last grid cell. In virtual mode it moves up three cells,
            // and the last three become disabled "No" placeholders. Prior sits just before Next,
            // and PREV sits right after the data cells.
            int nextIndex = RowCount * ColumnCount - 1;
            // In a 3 x 4 grid Next sits at index 11, or at 8 in virtual mode, with 9 to 11 as
            // placeholders.
            if (this.Isvirtual)
            {
                nextIndex = RowCount * ColumnCount - 4;
            }
            // Next shows whenever there is more than one page, the last page included, where
            // nextPage_Click wraps to page 1. On a single page the else branch gives PREV the Next
            // index.
            if ((HasNextPage || PageIndex > 1))
            {
                if (!string.IsNullOrEmpty(ParentItemCode))
                {
                    // PREV only has the container's click handlers detached; nothing here attaches
                    // a new one, and item_MouseDown and item_MouseUp refuse it by code.
                    ItemView prevView = (ItemView)this.Controls[this.SpaceAvailable];
                    prevView.Code = "PREV";
                    prevView.Description = this.TranslateServie.GetTranslation("PREV");
                    prevView.ItemHasDataBackColor = this.PriorLevelBackColor;
                    prevView.ForeColor = this.ItemForeColor;
                    prevView.Font = this.ItemFont;
                    ClearClickEvent(prevView);
                }
                //是否添加Prior按钮
                if (isNeedShowPrior && PageIndex > 1)
                {
                    ItemView priorView = (ItemView)this.Controls[nextIndex - 1];
                    priorView.Code = "Prior";
                    priorView.Description = this.TranslateServie.GetTranslation("Prior");
                    priorView.ItemHasDataBackColor = this.PriorPageBackColor;
                    priorView.ForeColor = this.ItemForeColor;
                    priorView.Font = this.ItemFont;
                    ClearClickEvent(priorView);
                    priorView.Click += new EventHandler(priorPage_Click);
                    priorView.Enabled = true;
                }

                ItemView nextView = (ItemView)this.Controls[nextIndex];
                nextView.Code = "Next";
                nextView.Description = this.TranslateServie.GetTranslation("Next");
                nextView.ItemHasDataBackColor = this.NextPageBackColor;
                nextView.ForeColor = this.ItemForeColor;
                nextView.Font = this.ItemFont;
                ClearClickEvent(nextView);
                nextView.Click += new EventHandler(nextPage_Click);
                nextView.Enabled = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(ParentItemCode))
                {
                    ItemView prevView = (ItemView)this.Controls[nextIndex];
                    prevView.Code = "PREV";
                    prevView.Description = this.TranslateServie.GetTranslation("PREV");
                    prevView.ItemHasDataBackColor = this.PriorLevelBackColor;
                    prevView.ForeColor = this.ItemForeColor;
                    prevView.Font = this.ItemFont;
                    ClearClickEvent(prevView);
                }
            }
            #endregion 
            
            // Runs after the function cells are placed and clears only indexes below
            // SpaceAvailable, so PREV, Prior and Next, which sit at or above it, survive. It also
            // detaches item_Click, so the loop at the end attaches it only once per cell.
            ClearItemContent(this.SpaceAvailable);
            if (this.Isvirtual)
            {
                // Placeholders get codes No9, No10 and No11 in a 3 x 4 grid, are disabled and
                // refuse drags.
                for (int i = nextIndex + 1; i <= nextIndex + 3; i++)
                {
                    ItemView itemView = (ItemView)this.Controls[i];
                    itemView.Code = "No" + i;
                    itemView.ItemHasDataBackColor = this.NextPageBackColor;
                    itemView.ForeColor = this.ItemForeColor;
                    itemView.Enabled = false;
                    itemView.EnableDragEnter = false;
                    itemView.Font = this.ItemFont;
                }
            }

            #region 具体按钮赋值
            foreach (DataRow dr in drows)
            {
                //计算出本条数据的位置编号
                var position = Convert.ToInt32(dr[PositionFieldName]);


                // Stops at the first row past endIndex, which drops the extra row requested with
                // endIndex + 1; rows after it are not examined.
                if (position > endIndex)
                {
                    break;
                }
                //计算出显示在第几个按钮控件上（按钮控件索引）
                var ctlIndex = position % SpaceAvailable;
                // Positions wrap modulo the page size, and 0 means the last data cell: with 11
                // cells, position 15 goes to cell 3 and 22 to cell 10. With Prior on later pages,
                // page 1's extra cell is removed first: 10 cells, position 12 gives (12 - 11) % 10
                // = 1, so cell 0.
                if (isNeedShowPrior && PageIndex > 1)
                {
                    ctlIndex = (position - (SpaceAvailable + 1)) % SpaceAvailable;
                }
                if (ctlIndex == 0)
                {
                    ctlIndex = SpaceAvailable;
                }

                ItemView view = this.Controls[ctlIndex - 1] as ItemView;
                //背景色
                if (!string.IsNullOrEmpty(ItemBackColorFieldName) && dr[ItemBackColorFieldName].ToString().Length > 0)
                {
                    // Colour columns hold an ARGB integer; an empty or DBNull value falls back to
                    // the parent colours in parent mode and to the defaults otherwise.
                    view.ItemHasDataBackColor = Color.FromArgb(Convert.ToInt32(dr[ItemBackColorFieldName]));
                }
                else if (!string.IsNullOrEmpty(ParentItemCode))
                {
                    view.ItemHasDataBackColor = ParentItemBackColor;
                }
                else
                {
                    view.ItemHasDataBackColor = this.defaultBackColor;
                }

                //前景色
                if (!string.IsNullOrEmpty(ItemForeColorFieldName) && dr[ItemForeColorFieldName].ToString().Length > 0)
                {
                    view.ForeColor = Color.FromArgb(Convert.ToInt32(dr[ItemForeColorFieldName]));
                }
                else if (!string.IsNullOrEmpty(ParentItemCode))
                {
                    view.ForeColor = ParentItemForeColor;
                }
                else
                {
                    view.ForeColor = this.defaultForeColor;
                }
                //字体

                if (!string.IsNullOrEmpty(ItemFontNameFieldName) && !string.IsNullOrEmpty(ItemFontSizeFieldName)
                    && dr[ItemFontNameFieldName].ToString().Length > 0 && dr[ItemFontSizeFieldName] != DBNull.Value && Convert.ToSingle(dr[ItemFontSizeFieldName]) > 0)
                {
                    // A row font is built only when a name and a positive size are present; Bold
                    // sets the style and the other three flags are OR-ed onto it, so any
                    // combination works.
                    FontStyle style = FontStyle.Regular;
                    if (!string.IsNullOrEmpty(ItemFontBoldFieldName) && dr[ItemFontBoldFieldName].ToString().Length > 0 && Convert.ToBoolean(dr[ItemFontBoldFieldName]))
                        style = FontStyle.Bold;
                    if (!string.IsNullOrEmpty(ItemFontItalicFieldName) && dr[ItemFontItalicFieldName].ToString().Length > 0 && Convert.ToBoolean(dr[ItemFontItalicFieldName]))
                        style |= FontStyle.Italic;
                    if (!string.IsNullOrEmpty(ItemFontUnderlineFieldName) && dr[ItemFontUnderlineFieldName].ToString().Length > 0 && Convert.ToBoolean(dr[ItemFontUnderlineFieldName]))
                        style |= FontStyle.Underline;
                    if (!string.IsNullOrEmpty(ItemFontStrikeoutFieldName) && dr[ItemFontStrikeoutFieldName].ToString().Length > 0 && Convert.ToBoolean(dr[ItemFontStrikeoutFieldName]))
                        style |= FontStyle.Strikeout;

                    Font font = new Font(dr[ItemFontNameFieldName].ToString(), Convert.ToSingle(dr[ItemFontSizeFieldName]), style);

                    view.Font = font;
                }
                else
                {
                    view.Font = this.ItemFont;
                }

                view.Description = dr[ItemDescriptionFieldName].ToString();
                // TypeId is copied only when a type column name is configured, since that name is
                // not required above.
                if (ItemTypeIDFieldName != null && dr[ItemTypeIDFieldName] != null)
                    view.TypeId = dr[ItemTypeIDFieldName].ToString();
                view.Code = dr[ItemCodeFieldName].ToString();
            }
            #endregion

            #region 当前页按钮设置
            // Every data cell gets its page position even when empty, so a drop onto an empty cell
            // reports a real position. In a 3 x 4 grid, page 2 without Prior numbers 12 to 22, and
            // with Prior 10 cells plus the extra 1 give 12 to 21, matching the range above.
            for (int pos = 0; pos < this.SpaceAvailable; pos++)
            {
                ItemView view = this.Controls[pos] as ItemView;
                view.Position = (this.PageIndex - 1) * this.SpaceAvailable + pos + 1;
                if (isNeedShowPrior && PageIndex > 1)
                    view.Position += 1;
                view.Click += new EventHandler(item_Click);
                if (this.ItemClickEventHandler != null)
                {
                    view.Click += new EventHandler(ItemClickEventHandler);
                }
            }
            #endregion
            
            ItemLoading = false;
        }

        /// <summary>
        /// 按钮容器重建方法
        /// </summary>
        private void CreateItems()
        {
            // Nothing is built until both counts are at least 1, so setting the first count alone
            // does nothing. Cells are added row by row, so Controls index i * ColumnCount + j is
            // row i, column j, making index 0 top-left for LoadItem.
            if (RowCount < 1 || ColumnCount < 1)
            {
                return;
            }

            // Old cells and their content go, so a page has to be loaded again afterwards.
            this.Controls.Clear();

            int borderAndPadding = BorderWidth + Padding;
            for (int i = 0; i < RowCount; i++)
            {
                for (int j = 0; j < ColumnCount; j++)
                {
                    ItemView view = new ItemView();
                    // Each cell's pitch is its size plus two margins: BorderWidth 2, Padding 2,
                    // ItemMargin 1 and width 90 put column 1 at 4 + 92 = 96.
                    view.Bounds = new Rectangle(borderAndPadding + j * (ItemSize.Width + ItemMargin * 2),
                        borderAndPadding + i * (ItemSize.Height + ItemMargin * 2), ItemSize.Width, ItemSize.Height);
                    view.ItemHasDataBackColor = ItemHasDataBackColor;
                    view.ItemEmptyBackColor = ItemEmptyBackColor;

                    // Dragging is only wired in design mode; cells built otherwise cannot be
                    // dragged.
                    if (IsDesignMode)
                    {
                        view.MouseDown += new MouseEventHandler(item_MouseDown);
                        view.MouseUp += new MouseEventHandler(item_MouseUp);
                    }
                    this.Controls.Add(view);
                }
            }

            if (IsDesignMode)
            {
                // The transfer column starts past the grid plus one border and a margin pair: 4 +
                // 92 * 4 + 2 + 2 = 376 for 4 columns.
                int transferItemBasePointX = borderAndPadding + (ItemSize.Width + ItemMargin * 2) * ColumnCount + BorderWidth + ItemMargin * 2;
                // Transfer cells are added after every grid cell, so they follow the grid in
                // Controls and DataCheck and ResetDesignItems reach them through this array.
                designItems = new ItemView[RowCount];
                for (int i = 0; i < RowCount; i++)
                {
                    ItemView view = new ItemView();
                    view.Bounds = new Rectangle(transferItemBasePointX,
                        borderAndPadding + i * (ItemSize.Height + ItemMargin * 2), ItemSize.Width, ItemSize.Height);
                    view.ItemHasDataBackColor = TransferItemBackColor;
                    view.ItemEmptyBackColor = TransferItemBackColor;
                    if (IsDesignMode)
                    {
                        view.MouseDown += new MouseEventHandler(item_MouseDown);
                        view.MouseUp += new MouseEventHandler(item_MouseUp);
                    }
                    this.Controls.Add(view);
                    designItems[i] = view;
                }
            }
        }

        #region 按钮点击事件
        /// <summary>
        /// Goes back one page through the PageIndex setter, which reloads the grid.
        /// </summary>
        private void priorPage_Click(object sender, EventArgs e)
        {
            this.PageIndex -= 1;
        }

        /// <summary>
        /// On the last page Next wraps to page 1; otherwise it advances one page.
        /// </summary>
        private void nextPage_Click(object sender, EventArgs e)
        {
            if (!HasNextPage)
                this.PageIndex = 1;
            else
                this.PageIndex += 1;
        }

        /// <summary>
        /// The PageIndex setter also calls this directly for the first load.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            this.SelectedItem = (sender as ItemView);
        }
        #endregion 按钮点击事件

        /// <summary>
        /// 清空按钮方法
        /// </summary>
        /// <param name="endIndex"></param>
        private void ClearItemContent(int endIndex)
        {
            // Empties Code, Description and Position of cells 0 to endIndex - 1, applies the empty
            // colour, detaches the container's click handlers and re-enables each cell; cells at
            // endIndex and above are untouched. endIndex must not exceed the number of controls.
            for (int pos = 0; pos < endIndex; pos++)
            {
                ItemView view = this.Controls[pos] as ItemView;
                view.Code = "";
                view.Description = "";
                view.Position = 0;
                view.ItemEmptyBackColor = ItemEmptyBackColor;
                ClearClickEvent(view);
                view.Enabled = true;
            }
        }

        /// <summary>
        /// Removes item_Click, priorPage_Click, nextPage_Click and the ItemClickEvent delegate, so
        /// a cell can switch between data, Prior and Next; removing a handler that is not attached
        /// has no effect, so this can run on any cell.
        /// </summary>
        private void ClearClickEvent(Control control)
        {
            control.Click -= new EventHandler(priorPage_Click);
            control.Click -= new EventHandler(nextPage_Click);
            control.Click -= new EventHandler(item_Click);
            if (this.ItemClickEventHandler != null)
            {
                control.Click -= new EventHandler(ItemClickEventHandler);
            }
        }

        #region 按钮拖动事件

        /// <summary>
        /// 按钮按下鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts only from an exact ItemView with a code other than PREV, Prior or Next
            // and with EnableDragEnter true, so empty cells and function cells cannot be picked
            // up.
            if (!sender.GetType().Equals(typeof(ItemView)))
                return;
            string code = (sender as ItemView).Code;
            if (string.IsNullOrEmpty(code))
                return;
            if ((code == "PREV" || code == "Prior" || code == "Next" || code == "No" || (sender as ItemView).EnableDragEnter == false))
                return;
            this.dragged = true;
            this.draggedItem = sender as ItemView;
            // The pressed cell keeps mouse capture until release, so MouseUp coordinates are
            // relative to it; this origin turns them back into screen points.
            this.draggedPointInScreen = this.draggedItem.PointToScreen(new System.Drawing.Point(0, 0));
        }

        /// <summary>
        /// 按钮松开鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            // Rebuilds the release point in screen coordinates and maps it into the container to
            // find the cell under the pointer. A release outside any ItemView, on the same cell,
            // or without a started drag only resets the drag state.
            Point mouseLocationInScreen = new Point(this.draggedPointInScreen.X + e.X, this.draggedPointInScreen.Y + e.Y);
            Point mouseLocationInContainer = this.PointToClient(mouseLocationInScreen);
            Control childControl = this.GetChildAtPoint(mouseLocationInContainer);
            //判断鼠标是否位于按钮容器的按钮上
            if (childControl != null && childControl.GetType().Equals(typeof(ItemView)))
            {
                this.targetItem = childControl as ItemView;
            }
            //判断标识是否拖动的按钮，并且是否松开鼠标处于按钮容器的某个控件
            if (!this.dragged || this.draggedItem == null ||
                    this.targetItem == null || this.draggedItem == this.targetItem)
            {
                this.targetItem = null;
                this.draggedItem = null;
                this.dragged = false;
                return;
            }
            //松开的按钮是不是功能按钮
            string code = this.targetItem.Code;
            // Drops onto function cells or cells that refuse drags are ignored in the same way.
            if (code == "PREV" || code == "Prior" || code == "Next" || code == "No" || this.targetItem.EnableDragEnter == false)
            {
                this.targetItem = null;
                this.draggedItem = null;
                this.dragged = false;
                return;
            }


            // Code, Description, Font, BackColor, ForeColor and TypeId swap through tmpItemView
            // while Position stays with each cell, so the moved item takes the position of the
            // cell it lands on.
            this.tmpItemView.Code = this.targetItem.Code;
            this.tmpItemView.Description = this.targetItem.Description;
            this.tmpItemView.Font = this.targetItem.Font;
            // When exactly one cell has Position 0 and either has no description, the dragged
            // cell's colour is chosen rather than swapped: the container's BackColor if the
            // dragged cell had Position 0, otherwise TransferItemBackColor. Dragging a grid item
            // at position 5 onto an empty cell with Position 0 leaves the grid cell in
            // TransferItemBackColor.
            if (((draggedItem.Position != 0 && targetItem.Position == 0) || (draggedItem.Position == 0 && targetItem.Position != 0)) && (string.IsNullOrEmpty(draggedItem.Description) || string.IsNullOrEmpty(targetItem.Description)))
            {
                this.tmpItemView.BackColor = draggedItem.Position == 0 ? this.BackColor : TransferItemBackColor;
            }
            else
            {
                this.tmpItemView.BackColor = this.targetItem.BackColor;
            }
            this.tmpItemView.ForeColor = this.targetItem.ForeColor;

            this.targetItem.Code = this.draggedItem.Code;
            this.targetItem.Description = this.draggedItem.Description;
            this.targetItem.Font = this.draggedItem.Font;
            this.targetItem.BackColor = this.draggedItem.BackColor;
            this.targetItem.ForeColor = this.draggedItem.ForeColor;

            this.draggedItem.Code = this.tmpItemView.Code;
            this.draggedItem.Description = this.tmpItemView.Description;
            this.draggedItem.Font = this.tmpItemView.Font;
            this.draggedItem.BackColor = this.tmpItemView.BackColor;
            this.draggedItem.ForeColor = this.tmpItemView.ForeColor;

            this.tmpItemView.TypeId = this.draggedItem.TypeId;
            this.draggedItem.TypeId = this.targetItem.TypeId;
            this.targetItem.TypeId = this.tmpItemView.TypeId;
            //更新数据库数据
            if (targetItem.Parent == this && !string.IsNullOrEmpty(targetItem.Code))
            {
                if (PositionChangedEventHandler != null)
                {
                    PositionChangedEventHandler(this.targetItem, this.draggedItem.Position, this.targetItem.Position);
                }
            }
            if (draggedItem.Parent == this && !string.IsNullOrEmpty(draggedItem.Code))
            {
                if (PositionChangedEventHandler != null)
                {
                    PositionChangedEventHandler(this.draggedItem, this.targetItem.Position, this.draggedItem.Position);
                }
            }
            // Resetting here means a later MouseUp without a fresh MouseDown on a draggable cell
            // is ignored.
            this.targetItem = null;
            this.draggedItem = null;
            this.dragged = false;
        }

        #endregion 按钮拖动事件
    }
}
