using System.Windows.Documents;

namespace DravoLio.ThreeDBookPage.Formatters
{
  /// <summary>
  /// A plain text formatter for the FlowDocPagination.
  /// </summary>
  public class PlainTextFormatter : ITextFormatter
  {
    /// <summary>
    /// Returns text.
    /// </summary>
    /// <param name="document"></param>
    /// <returns></returns>
    public string GetText(FlowDocument document)
    {
      // Paragraph breaks in the document come back as line breaks in the returned string.
      return new TextRange(document.ContentStart, document.ContentEnd).Text;
    }

    /// <summary>
    /// Sets the text to specified document.
    /// </summary>
    /// <param name="document"></param>
    /// <param name="text"></param>
    public void SetText(FlowDocument document, string text)
    {
        // Layout options are set before the text, and the text replaces all existing content.
        document.IsHyphenationEnabled = true;
        document.IsOptimalParagraphEnabled = true;
        new TextRange(document.ContentStart,document.ContentEnd).Text = text; 
        document.LineHeight = 5;
    }
  }
}
