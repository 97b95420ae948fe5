using System.Windows.Forms;
using System.Drawing;

namespace Solvelio.CommonInterface
{
    /// <summary>
    /// Colour, font and border settings shared by themed controls, plus helpers for placing forms
    /// on screen.
    /// </summary>
    public interface ITheme
    {
        /// <summary>
        /// 当前主题名称。
        /// </summary>
        string ThemeName
        {
            get;
            set;
        }

        /// <summary>
        /// 字体名称。
        /// </summary>
        string FontName
        {
            get;
            set;
        }

        /// <summary>
        /// 背景色。
        /// </summary>
        Color BackColor
        {
            get;
            set;
        }

        /// <summary>
        /// 前景色。
        /// </summary>
        Color ForeColor
        {
            get;
            set;
        }

        /// <summary>
        /// 强调色。
        /// </summary>
        Color AccentColor
        {
            get;
            set;
        }

        /// <summary>
        /// 强调的前景色。
        /// </summary>
        Color AccentForeColor
        {
            get;
            set;
        }

        /// <summary>
        /// 边框色。
        /// </summary>
        Color BorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// 表头颜色
        /// </summary>
        Color HeaderColor
        {
            get;
            set;
        }

        /// <summary>
        /// 输入框背景色。
        /// </summary>
        Color InputBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// 边框宽度
        /// </summary>
        int BorderWidth
        {
            // Width in pixels is assumed by drawing code; the interface itself puts no limit on
            // the value.
            get;
            set;
        }

        /// <summary>
        /// 将主题应用到控件的指定配色上。
        /// </summary>
        /// <param name="control">控件</param>
        void ApplyTheme(Control control);

        /// <summary>
        /// 应用按钮样式。
        /// </summary>
        void ApplyButtonStyle(Control button,string buttonType);

        /// <summary>
        /// 全屏
        /// </summary>
        /// <param name="form">窗体</param>
        void FullScreen(Form form);

        /// <summary>
        /// 屏幕中间
        /// </summary>
        /// <param name="form">窗体</param>
        void CenterScreen(Form form);

        /// <summary>
        /// 屏幕中上
        /// </summary>
        /// <param name="form">窗体</param>
        void TopCenterScreen(Form form);

        /// <summary>
        /// 屏幕中下
        /// </summary>
        /// <param name="form">窗体</param>
        void BottomCenterScreen(Form form);

        /// <summary>
        /// 父窗体中间
        /// </summary>
        /// <param name="control">控件</param>
        void CenterParent(Control control);

    }
}
