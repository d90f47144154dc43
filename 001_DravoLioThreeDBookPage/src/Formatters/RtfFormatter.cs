using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Documents;
using System.Windows;

namespace DravoLio.ThreeDBookPage.Formatters
{
	/// <summary>
	/// A formatter that converts the contents of a <see cref="FlowDocument"/> to and from the *.rtf format.
	/// </summary>
	public class RtfFormatter : ITextFormatter
	{
		/// <summary>
		/// Returns the contents of the <see cref="FlowDocument"/> as RTF.
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public string GetText(FlowDocument document)
		{
			// create a new TextRange around the contents of the flow document
			TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
			// The RTF bytes are decoded with Encoding.Default. SetText encodes with the same code
			// page, so a round trip on one machine gives the same bytes back.
			using (MemoryStream ms = new MemoryStream())
			{
				// save the contents as rich text
				textRange.Save(ms, DataFormats.Rtf);
				return Encoding.Default.GetString(ms.ToArray());
			}
		}

		/// <summary>
		/// Sets the contents of the FlowDocument to the RTF text provided.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="text"></param>
		public void SetText(FlowDocument document, string text)
		{
			// create a new TextRange around the contents of the flowdocument
			TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
			// Must use the same encoding as GetText, or non-ASCII bytes change between save and
			// load.
			using (MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(text)))
			{
				// load the contents as rich text
				textRange.Load(ms, DataFormats.Rtf);
			}
		}
	}
}
