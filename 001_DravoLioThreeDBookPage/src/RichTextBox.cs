using System.Windows;
using System.Windows.Controls;
using DravoLio.ThreeDBookPage.Formatters;

namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// A RichTextBox whose Text can be bound. A new Text fills the document through TextFormatter,
    /// and what the user types comes back into Text.
    /// </summary>
    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RichTextBox),
                  new PropertyMetadata(new PropertyChangedCallback(HandleTextChanged)));

        private ITextFormatter textformatter = new PlainTextFormatter();
        /// <summary>
        /// True while the document and Text are being brought in step, so neither change echoes back.
        /// </summary>
        private bool updating = false;

        public RichTextBox()
        {
            this.TextChanged += new TextChangedEventHandler(OnDocumentChanged);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ITextFormatter TextFormatter
        {
            get { return textformatter; }
            set { textformatter = value; }
        }

        private static void HandleTextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RichTextBox box = (RichTextBox)source;
            if (box.updating)
            {
                return;
            }
            box.updating = true;
            box.textformatter.SetText(box.Document, (string)e.NewValue ?? "");
            box.updating = false;
        }

        private void OnDocumentChanged(object sender, TextChangedEventArgs e)
        {
            if (updating)
            {
                return;
            }
            updating = true;
            // SetCurrentValue keeps a binding on Text in place.
            SetCurrentValue(TextProperty, textformatter.GetText(this.Document));
            updating = false;
        }
    }
}
