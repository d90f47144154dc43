namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// Page states that TextProcess names through the enum; the others are written as strings.
    /// </summary>
    public enum PageState
    {
        WebSectionMiddle,
        WebSectionEnd
    }

    /// <summary>
    /// One page built by TextProcess, from which the host fills a PageControl with SetContent.
    /// A saved comment changes the text and the comment length.
    /// </summary>
    public class PageControlClass
    {
        private string txtcontent;
        private string pageid;
        private string pagestate;
        private string header;
        private string sectionid;
        private int commentlength;

        public PageControlClass(string txtcontent, string pageid, string pagestate, string header, string sectionid)
        {
            this.txtcontent = txtcontent;
            this.pageid = pageid;
            this.pagestate = pagestate;
            this.header = header;
            this.sectionid = sectionid;
        }
        public PageControlClass(string txtcontent, string pageid, string pagestate, string header, string sectionid, int commentlength)
            : this(txtcontent, pageid, pagestate, header, sectionid)
        {
            this.commentlength = commentlength;
        }
        public string TxtContent
        {
            get { return txtcontent; }
            set { txtcontent = value; }
        }
        public string PageID
        {
            get { return pageid; }
        }
        public string PageState
        {
            get { return pagestate; }
        }
        public string Header
        {
            get { return header; }
        }
        public string SectionID
        {
            get { return sectionid; }
        }
        public int CommentLength
        {
            get { return commentlength; }
            set { commentlength = value; }
        }
    }
}
