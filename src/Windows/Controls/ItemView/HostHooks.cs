/*
 * Declares delegates for fetching item rows by position range and for reporting position changes,
 * plus adapters that forward ITranslate and IMessageBox calls to static handlers on
 * ItemContainerView.
 */
using Solvelio.CommonInterface;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Solvelio.Windows.Controls.ItemView
{
    public delegate DataRow[] GetItemDataEventHandler(int startPosition, int endPosition);
    public delegate void PositionChangedEventHandler(ItemView item, int originalPosition, int newPosition);

    public delegate string TranslateDelegate(string originalText);
    public delegate void ShowMessageDelegate(string message);

    #region - 多语言和消息框接口实现 -

    public class Translate : ITranslate
    {
        public string GetTranslation(string originalText)
        {
            // An unset handler means identity translation: the original text is returned
            // unchanged.
            if (ItemContainerView.TranslateHandler != null)
                return ItemContainerView.TranslateHandler(originalText);
            else
                return originalText;
        }
    }

    public class MessageBoxService : IMessageBox
    {
        public void Show(string message)
        {
            // An unset handler falls back to the standard Windows Forms message box.
            if (ItemContainerView.ShowMessageHandler != null)
                ItemContainerView.ShowMessageHandler(message);
            else
                MessageBox.Show(message);
        }
    }

    #endregion

}
