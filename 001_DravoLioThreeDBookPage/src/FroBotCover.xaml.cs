/*
 * Shows a book cover for the title and author passed to the constructor. Each private setter
 * stores its value and copies it into the booknametb or authortb text block, so
 * InitializeComponent must run before either is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// FroBotCover.xaml 的交互逻辑
    /// </summary>
    public partial class FroBotCover : UserControl
    {
        private string author = "书斋";
        private string bookname;

        public FroBotCover(string bn,string au)
        {
            InitializeComponent();
            BookName = bn;
            Author = au;
        }

        private string BookName
        {
            set {
                bookname = value;
                this.booknametb.Text = bookname;
            }
        }

        

        private string Author
        {
            set {
                author = value;
                this.authortb.Text = author;
            }
        }

    }


    
}
