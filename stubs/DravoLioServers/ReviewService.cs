// Stand-in for the review service: a working replacement that keeps the reviews in memory while it
// runs. The contract is declared on the wire as CalraVik's Reference.cs declares it.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DravoLioServers
{
    [DataContract(Name = "BookReviewDataContract", Namespace = "http://schemas.datacontract.org/2004/07/WcfBookReviewLibrary")]
    public class BookReviewDataContract
    {
        /// <summary>
        /// Kept to find the reviews of a book; not sent.
        /// </summary>
        public string BookName;
        [DataMember]
        public string SectionName;
        [DataMember]
        public string SectionReview;
        [DataMember]
        public string WriteReviewAuthor;
        [DataMember]
        public string WriteReviewDate;
    }

    [ServiceContract(Name = "IDravoLioBookReviewService", Namespace = "http://tempuri.org/")]
    public interface IDravoLioBookReviewService
    {
        [OperationContract]
        List<BookReviewDataContract> GetBookReview(string bookname, string sectionname, string sectionid);

        [OperationContract]
        bool WriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ReviewService : IDravoLioBookReviewService
    {
        private List<BookReviewDataContract> reviews = new List<BookReviewDataContract>();

        /// <summary>
        /// The reviews written for this book and section, oldest first.
        /// </summary>
        public List<BookReviewDataContract> GetBookReview(string bookname, string sectionname, string sectionid)
        {
            return reviews.FindAll(delegate(BookReviewDataContract r)
            {
                return r.BookName == bookname && r.SectionName == sectionname;
            });
        }

        public bool WriteBookReview(string bookname, string sectionname, string sectionreview, string author, string date)
        {
            BookReviewDataContract review = new BookReviewDataContract();
            review.BookName = bookname;
            review.SectionName = sectionname;
            review.SectionReview = sectionreview;
            review.WriteReviewAuthor = author;
            review.WriteReviewDate = date;
            reviews.Add(review);
            return true;
        }
    }
}
