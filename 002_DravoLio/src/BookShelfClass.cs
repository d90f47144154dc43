namespace DravoLio
{
    /// <summary>
    /// One row of the bookshelf DataGrid: a Book element of BookShelf.xml and its row number.
    /// </summary>
    public class BookShelfClass
    {
        public BookShelfClass(string bookname, string bookid, string comment, string topimagename, string bottomimagename, string leftsideimagename)
        {
            BookName = bookname;
            BookID = bookid;
            Comment = comment;
            TopImageName = topimagename;
            BottomImageName = bottomimagename;
            LeftSideImageName = leftsideimagename;
        }
        public string BookName { get; set; }
        public string BookID { get; set; }
        public string Comment { get; set; }
        public string TopImageName { get; set; }
        public string BottomImageName { get; set; }
        public string LeftSideImageName { get; set; }
    }

    /// <summary>
    /// One row of the bookmark DataGrid: a BookMark element of bookmarks.xml.
    /// </summary>
    public class BookMarksClass
    {
        public BookMarksClass(string bookpage, string bookcontent)
        {
            BookPage = bookpage;
            BookContent = bookcontent;
        }
        public string BookPage { get; set; }
        public string BookContent { get; set; }
    }
}
