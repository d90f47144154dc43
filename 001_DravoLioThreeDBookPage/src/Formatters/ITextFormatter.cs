using System.Windows.Documents;

namespace DravoLio.ThreeDBookPage.Formatters
{
    /// <summary>
    /// Converts the contents of a FlowDocument to and from a string.
    /// </summary>
    public interface ITextFormatter
    {
        string GetText(FlowDocument document);
        void SetText(FlowDocument document, string text);
    }
}
