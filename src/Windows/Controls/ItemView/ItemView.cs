using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solvelio.Windows.Controls;


namespace Solvelio.Windows.Controls.ItemView
{
    /// <summary>
    /// 项目视图
    /// </summary>
    public partial class ItemView : ImageButton,IItem
    {
        /// <summary>
        /// Code, Description and EnableDragEnter read and write Name, Text and Enabled directly, so
        /// setting either one changes the other. Position is only stored here. The has-data and
        /// empty back colours are kept apart; setting either one also paints the cell with it.
        /// </summary>
        public ItemView()
        {
            // This creates the components container that Dispose releases; if it is skipped,
            // components stays null and Dispose passes over it.
            InitializeComponent();
        } 

        #region IItem
        /// <summary>
        /// 允许项目为拖放操作的目标
        /// </summary>
        public bool EnableDragEnter { get => Enabled; set => Enabled = value; }
        /// <summary>
        /// 项目处于有数据状态时的背景色
        /// </summary>
        public Color ItemHasDataBackColor { get => itemHasDataBackColor; set { itemHasDataBackColor = value; BackColor = value; } }
        private Color itemHasDataBackColor;
        /// <summary>
        /// 项目处于无数据状态时的背景色
        /// </summary>
        public Color ItemEmptyBackColor { get => itemEmptyBackColor; set { itemEmptyBackColor = value; BackColor = value; } }
        private Color itemEmptyBackColor;
        #endregion

        #region IItem
        /// <summary>
        /// 项目标识符，系统使用此标识符查找项目
        /// </summary>
        public string Code { get=>Name;set=>Name=value; }
        /// <summary>
        /// 项目名称、项目上显示的附加文字
        /// </summary>
        public string Description { get => Text;set=>Text=value; }
        /// <summary>
        /// 项目位置
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// 项目类型标识
        /// </summary>
        public string TypeId { get; set; }

        #endregion
    }
}
