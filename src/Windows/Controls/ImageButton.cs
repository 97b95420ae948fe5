using System.Windows.Forms;

namespace Solvelio.Windows.Controls
{
    /// <summary>
    /// 按钮基类：ItemView 的基类，使用 Button 已有的成员
    /// </summary>
    public class ImageButton : Button
    {
    }
}
