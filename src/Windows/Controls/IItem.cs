/*
 * Internal contract for an item with code, description, position, and background colours for
 * filled or empty states.
 */
using System.Drawing;

namespace Solvelio.Windows.Controls
{
    internal interface IItem
    {
        string Code { get; set; }
        string Description { get; set; }
        int Position { get; set; }
        Color ItemHasDataBackColor { get; set; }
        Color ItemEmptyBackColor { get; set; }
    }


}
