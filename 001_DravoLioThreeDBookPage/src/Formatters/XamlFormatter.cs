using System.Windows.Documents;
using System.Windows;
using System.IO;
using System.Text;
using System.Linq;

namespace DravoLio.ThreeDBookPage.Formatters
{
	/// <summary>
	/// A formatter that converts the contents of a <see cref="FlowDocument"/> to and from Xaml...
	/// </summary>
	public class XamlFormatter : ITextFormatter
	{
		/// <summary>
		/// Returns the contents of the <see cref="FlowDocument"/> as Xaml.
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public string GetText(FlowDocument document)
		{
			// create a new TextRange around the contents of the flow document
			TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
			using (MemoryStream ms = new MemoryStream())
			{
				// save the contents as Xaml
				textRange.Save(ms, DataFormats.Xaml);
				// TextRange saves the XAML as UTF-8.
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		/// <summary>
		/// Sets the contents of the FlowDocument to the XAML text provided.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="text"></param>
		public void SetText(FlowDocument document, string text)
		{
			// Any load failure, including null input or malformed XAML, comes out as
			// InvalidDataException, and the original exception is not kept.
			try
			{
				// create a new TextRange around the contents of the flowdocument
				TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
				using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(text)))
				{
					// load the contents as Xaml
					textRange.Load(ms, DataFormats.Xaml);
				}

			}
			catch
			{
				throw new InvalidDataException("data provided is not in the correct Xaml format.");
			}
		}
	}
}
