/*
 * Contract mapping original text to its translation; the Translate class implements it.
 */
namespace Solvelio.CommonInterface
{
    public interface ITranslate
    {
        string GetTranslation(string originalText);
    }
}
