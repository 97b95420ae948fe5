/*
 * Contract for showing a message string; MessageBoxService implements it.
 */
namespace Solvelio.CommonInterface
{
   public interface IMessageBox
    {
       void Show(string message); 
    }

}
