using System;
using System.Windows.Controls;
using CalraVik.DravoLioBookReviewServiceReference;

namespace CalraVik
{
    /// <summary>
    /// Lists the network reviews of one section, read from the review service whose endpoint the
    /// program's config names.
    /// </summary>
    public partial class BookReviewControl : UserControl
    {
        private string bookname;
        private string sectionname;
        private string sectionid;

        public BookReviewControl(string bookname, string sectionname, string sectionid)
        {
            InitializeComponent();
            this.bookname = bookname;
            this.sectionname = sectionname;
            this.sectionid = sectionid;
            RefleshReview();
        }

        /// <summary>
        /// Loads the section's reviews again; the list is filled when the answer comes.
        /// </summary>
        public void RefleshReview()
        {
            DravoLioBookReviewServiceClient client = new DravoLioBookReviewServiceClient();
            client.GetBookReviewCompleted += new EventHandler<GetBookReviewCompletedEventArgs>(OnGetBookReviewCompleted);
            client.GetBookReviewAsync(bookname, sectionname, sectionid, client);
        }

        private void OnGetBookReviewCompleted(object sender, GetBookReviewCompletedEventArgs e)
        {
            ((DravoLioBookReviewServiceClient)e.UserState).Abort();
            if (e.Error != null)
            {
                messagetb.Text = e.Error.Message;
                return;
            }
            messagetb.Text = "";
            reviewlist.ItemsSource = e.Result;
        }

        /// <summary>
        /// Posts a review dated today and waits for the answer, so a refresh right after shows it.
        /// </summary>
        public void WriteReview(string bookname, string sectionname, string review, string author)
        {
            DravoLioBookReviewServiceClient client = new DravoLioBookReviewServiceClient();
            client.WriteBookReview(bookname, sectionname, review, author, DateTime.Today.ToString("yyyy-MM-dd"));
            client.Close();
        }
    }
}
