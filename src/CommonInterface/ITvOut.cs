/*
 * Contract for drawing a bitmap at x, y with a given width and height.
 */
using System.Drawing;

namespace Solvelio.CommonInterface
{
    /// <summary>
    /// TV输出接口
    /// </summary>
    public interface ITvOut
    {
        void DrawImage(Bitmap bmp, int x, int y, int width, int height);
    }
}
