/*
 * A WPF user control for one book page: TxtContent, PageID and Header are dependency properties,
 * and the rest of the section data arrives through SetContent. Setting PageState resets the
 * comment UI, and only the "CfbSectionEnd" state shows the comment and bookmark buttons. Saving a
 * comment writes it into the section's XML through CfbFileProcess, swaps the comment tail of
 * TxtContent, and raises bubbling refresh events for ancestors. A network save goes through
 * BookReviewControl when UserDataClass reports a login. The file also holds bindable page and
 * catalogue item classes, an XML store for favorite links, and CfbFileProcess, which reads and
 * writes attributes of a book XML file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyreRa;
using CalraVik; 
 
namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// PageControl.xaml 的交互逻辑
    /// </summary>
    public partial class PageControl : UserControl
    {
        # region 宿主属性
        /// <summary>
        /// Backing dependency property for TxtContent; ModifyContent assigns it again after each
        /// local comment save, so bindings see the new text.
        /// </summary>
        public static readonly DependencyProperty TxtContentProperty =
           DependencyProperty.Register("TxtContent", typeof(string), typeof(PageControl),
                  new PropertyMetadata(new PropertyChangedCallback(HandleTxtContentChanged)));
        public static readonly DependencyProperty PageIDProperty =
            DependencyProperty.Register("PageID", typeof(string), typeof(PageControl),
                  new PropertyMetadata(new PropertyChangedCallback(HandlePageIDChanged)));
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(PageControl),
                  new PropertyMetadata(new PropertyChangedCallback(HandleHeaderChanged)));

        /// <summary>
        /// ifwritecomment is flipped by OnAddComment; ifreadreview decides whether OnViewComment
        /// opens or closes the review control. The PageState setter clears both.
        /// </summary>
        private bool ifwritecomment=false;
        private bool ifreadreview = false; 
        
        private string bookpath;
        private string bookname;
        private string sectionname;
        /// <summary>
        /// Default state strings. OnAddMemory replaces bookmarkstate and writes it to the book
        /// file, and SaveReviewLocal replaces bookcommentstate when a non-default comment is saved.
        /// </summary>
        private string bookmarkstate = "无拾忆";
        private string bookcommentstate = "无书评";
        private string pagestate;
        private string sectionid;
        private string pagecomment;
        /// <summary>
        /// Marker text for an untouched comment. OnAddComment compares the stored tail with it to
        /// decide whether to prefill the user name, and SaveReviewLocal compares the edited text
        /// with it.
        /// </summary>
        private string commentdefault="太史公曰：";
        /// <summary>
        /// Number of trailing characters of TxtContent that hold the section comment. OnAddComment
        /// reads that tail and ModifyContent replaces it.
        /// </summary>
        private int commentlength; 
        /// <summary>
        /// Created on demand by OnViewComment or SaveReviewNet and never set back to null. Once it
        /// exists, OnAddComment opens an empty editor instead of prefilling it.
        /// </summary>
        private BookReviewControl bookreviewcontrol = null;
        public PageControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The integer id is stored as its string form, and Header gets a single space.
        /// </summary>
        public PageControl(string txtcontent, int id)
        {
            InitializeComponent();
            TxtContent = txtcontent;
            PageID = id.ToString();
            Header = " ";
        }
        public PageControl(string txtcontent, int id, string header)
        {
            InitializeComponent();
            TxtContent = txtcontent;
            PageID = id.ToString();
            Header = header;
        }
        public string BookPath
        {
            get { return bookpath; }
            set{bookpath = value;}
        }
        public string BookName
        {
            get { return bookname; }
            set { bookname = value; }
        }
        public string SectionName
        {
            get { return sectionname; }
            set { sectionname = value; }
        }
        /// <summary>
        /// Each assignment resets the comment UI: it hides the editor and save box, removes the
        /// review control if it is shown, and clears both toggle flags. Only then does the state
        /// pick the visible buttons.
        /// </summary>
        public string PageState
        {
            get { return pagestate; }
            set
            {
                pagestate = value;
                this.writecommentbutton.Content = "写书评";
                this.savereviewcombox.Visibility = Visibility.Hidden;
                this.viewcommentbutton.Content = "看书评";
                this.commenttb.Visibility = Visibility.Hidden;
                this.refleshcommentbutton.Visibility = Visibility.Hidden;
                if (this.pagebody.Children.Contains(this.bookreviewcontrol))
                {
                    this.pagebody.Children.Remove(this.bookreviewcontrol);
                }
                this.ifwritecomment = false;
                this.ifreadreview = false; 
                 switch (pagestate)
                {
                    // Only this state shows the write-comment and bookmark buttons.
                    // viewcommentbutton's visibility is left as it was in this case.
                    case "CfbSectionEnd":
                       this.writecommentbutton.Visibility = Visibility.Visible;
                       this.addmemorybutton.Visibility = Visibility.Visible;
                       break;
                    default:
                        this.writecommentbutton.Visibility = Visibility.Hidden;
                        this.addmemorybutton.Visibility = Visibility.Hidden;
                        this.viewcommentbutton.Visibility = Visibility.Hidden;
                        break; 
                }
            }
        }
        public string SectionID
        {
            get { return sectionid; }
            set { sectionid = value; }
        }
        public string PageComment
        {
            get { return pagecomment; }
            set { pagecomment = value; }
        }
        public string BookMarkState
        {
            get { return bookmarkstate; }
            set { bookmarkstate = value; }
        }
        public string BookCommentState
        {
            get { return bookcommentstate; }
            set { bookcommentstate = value; }
        }
        public int CommentLength
        {
            get{ return commentlength;}
            set { commentlength = value; }
        }
        public string TxtContent
        {
            get { return (string)GetValue(TxtContentProperty); }
            set { SetValue(TxtContentProperty, value); }
        }
        public string PageID
        {
            get { return (string)GetValue(PageIDProperty); }
            set { SetValue(PageIDProperty, value); }
        }
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        private static void HandleTxtContentChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }
        private static void HandlePageIDChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }
        private static void HandleHeaderChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region 宿主事件
        /// <summary>
        /// Bubbles up the tree so an ancestor can re-layout pages after ModifyContent changes
        /// TxtContent. SaveReviewLocal raises it after every local save.
        /// </summary>
        public static readonly RoutedEvent BookPageRefleshEvent = EventManager.RegisterRoutedEvent("BookPageReflesh",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageControl)); 

        public event RoutedEventHandler BookPageReflesh
        {
            add { AddHandler(BookPageRefleshEvent, value); }
            remove { RemoveHandler(BookPageRefleshEvent, value); }
        }

        /// <summary>
        /// Raised by OnAddMemory, and by SaveReviewLocal when the saved comment differs from
        /// commentdefault, so an ancestor can redraw the catalogue markers.
        /// </summary>
        public static readonly RoutedEvent BookCatalogueRefleshEvent = EventManager.RegisterRoutedEvent("BookCatalogueReflesh",
          RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageControl));

        public event RoutedEventHandler BookCatalogueReflesh
        {
            add { AddHandler(BookCatalogueRefleshEvent, value); }
            remove { RemoveHandler(BookCatalogueRefleshEvent, value); }
        }
        #endregion 

        #region 调用方法
        /// <summary>
        /// userchoose 0 loads imagepath relative to the application base directory, 1 paints the
        /// given color through backgroundbrush, and 2 loads imagepath as given. Any other value
        /// does nothing. In cases 0 and 2 a failure is caught and the previous background stays.
        /// </summary>
        public void ModifyBackGround(int userchoose,string imagepath,Color color)
        {
            switch (userchoose)
            {
                case 0://应用系统背景图
                    try
                    {
                       // imagepath is appended to the base directory as plain text, so it must be
                       // a path relative to that folder.
                       BitmapImage bgimage = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + imagepath, UriKind.RelativeOrAbsolute));
                       ImageBrush imgbrush = new ImageBrush();
                       imgbrush.ImageSource = bgimage;
                       this.layout.Background = imgbrush;
                   }
                    catch
                    { break; }
                    break;
                case 1://应用用户颜色背景
                   this.backgroundbrush.Color = color;
                   this.layout.Background = this.backgroundbrush;
                   break;
                case 2:
                    try
                    {
                        BitmapImage bgimage = new BitmapImage(new Uri(imagepath, UriKind.RelativeOrAbsolute));
                        ImageBrush imgbrush = new ImageBrush();
                        imgbrush.ImageSource = bgimage;
                        // Only when both width and height are below 100 is the image tiled at 0.8
                        // scale; otherwise the brush keeps its default stretching. Example: a
                        // 50x40 image gives tiles of 40x32 (50*0.8 and 40*0.8 after
                        // Convert.ToInt16 rounding). A 50x200 image is stretched.
                        if ((bgimage.Width < 100) && (bgimage.Height < 100))
                        {
                            double screenheight = SystemParameters.PrimaryScreenHeight;
                            double screenwidth = SystemParameters.PrimaryScreenWidth;
                            double zoomscale = 0.8;
                            imgbrush.TileMode = TileMode.Tile;//平铺模式
                            imgbrush.Stretch =Stretch.None;//不变形
                            imgbrush.ViewportUnits = BrushMappingMode.Absolute;
                            imgbrush.Viewport = new Rect(0, 0, Convert.ToInt16(bgimage.Width * zoomscale), Convert.ToInt16(bgimage.Height * zoomscale));//设置平铺图片的起始宽高及偏移时宽高
                        }
                        this.layout.Background = imgbrush;
                    }
                    catch
                    { break; }
                    break; 
                default :
                 break;
            }
        }
        /// <summary>
        /// Assigns every page field in one call. Because the PageState setter runs here, reusing a
        /// control for another page also closes any open editor or review list. commentlentemp must
        /// equal the length of the comment tail inside txtcontenttemp, or OnAddComment and
        /// ModifyContent will cut the text in the wrong place.
        /// </summary>
        public void  SetContent(string txtcontenttemp, string pageidtemp, string headertemp, string pagestatetemp, string sectionidtemp, int commentlentemp, 
            string booknametemp, string sectionnametemp)
        {
            this.TxtContent = txtcontenttemp;
            this.PageID = pageidtemp;
            this.Header = headertemp;
            this.PageState = pagestatetemp;
            this.SectionID = sectionidtemp;
            this.CommentLength = commentlentemp;
            this.BookName = booknametemp;
            this.SectionName = sectionnametemp; 
        }
        #endregion 
        #region CONTROL EVENT
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        } 
        /// <summary>
        /// Takes the last commentlength characters of TxtContent as the current comment, or the
        /// whole text when commentlength is at least its length. Example: "abcXYZ" with
        /// commentlength 3 yields "XYZ". A logged-in user whose tail still equals commentdefault
        /// gets their user name followed by the same suffix as the prompt.
        /// </summary>
        private void OnAddComment(object sender, RoutedEventArgs e)
        {
            string findcomment;
             if (commentlength >= this.TxtContent.Length )
            {
                findcomment = this.TxtContent;
             }
             else
             {
                findcomment = this.TxtContent.Substring(this.TxtContent.Length - commentlength, commentlength);
             }
            if (UserDataClass.IsLogin)
            {
                if (bookreviewcontrol != null)
                {
                    this.commenttb.Text = "";
                }
                else
                {
                    // Trailing line breaks are trimmed so that a stored default tail ending in a
                    // newline still matches commentdefault.
                    if (findcomment.TrimEnd('\n', '\r') == commentdefault)
                    {
                        this.commenttb.Text = UserDataClass.UserName + "曰：";
                    }
                    else
                    {
                        this.commenttb.Text = findcomment;
                    }
                }
            }
            else
            {
                if (bookreviewcontrol != null)
                {
                    this.commenttb.Text = "";
                }
                else
                {
                    this.commenttb.Text = findcomment;
                }
            }
             // The editor and save box are then shown while the write button is hidden;
             // SaveReviewLocal or SaveReviewNet restores them.
             ifwritecomment = !ifwritecomment;
             this.writecommentbutton.Visibility = Visibility.Hidden;
             this.savereviewcombox.Visibility = Visibility.Visible ;
             this.commenttb.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Keeps the text before the old comment tail and appends pagecomment, then records the new
        /// tail length for the next call. Example: "abcXYZ", commentlength 3, pagecomment "Hello"
        /// gives "abcHello" and commentlength 5. When commentlength is at least the text length,
        /// the body is null and the text becomes just pagecomment.
        /// </summary>
        private void ModifyContent()
        { 
             string tempfind;
             if (commentlength >= this.TxtContent.Length)
             {
                tempfind = null;
             }
             else
             {
                tempfind = this.TxtContent.Substring(0, this.TxtContent.Length - commentlength);
             }
             // This must come after the Substring above, which still needs the old length.
             // pagecomment is set by SaveReviewLocal just before this runs.
             commentlength = pagecomment.Length;
             this.TxtContent = tempfind + pagecomment;
        }
        /// <summary>
        /// Marks this section as bookmarked in the book file, found by sectionid, and asks
        /// ancestors to refresh the catalogue. bookpath is only set through BookPath, not by
        /// SetContent, so it must be assigned first.
        /// </summary>
        private void OnAddMemory(object sender, RoutedEventArgs e)
        {
            CfbFileProcess cfbprocess = new CfbFileProcess();
            this.bookmarkstate = "有拾忆";
            cfbprocess.CfbModifyMarkState(this.bookpath, this.sectionid, this.bookmarkstate);
            this.RaiseEvent(new RoutedEventArgs(BookCatalogueRefleshEvent,this));
        }
        /// <summary>
        /// Marks the bubbling wheel event as handled here, so ancestor elements do not receive
        /// wheel input from the comment box.
        /// </summary>
        private void commenttb_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }
        private void RichTextBox_KeyUp(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Each opening builds a new BookReviewControl for the current book, section name and
        /// section ID, replacing the previous reference. Closing removes it from pagebody but keeps
        /// the reference.
        /// </summary>
        private void OnViewComment(object sender, RoutedEventArgs e)
        {
            if (!ifreadreview)
            {
                bookreviewcontrol = new BookReviewControl(this.BookName, this.SectionName, this.SectionID);
                this.pagebody.Children.Add(bookreviewcontrol);
                this.refleshcommentbutton.Visibility = Visibility.Visible; 
                this.viewcommentbutton.Content = "返回";
           }
            else
            {
                this.pagebody.Children.Remove(this.bookreviewcontrol);
                this.viewcommentbutton.Content = "看书评";
                this.refleshcommentbutton.Visibility = Visibility.Hidden; 
            } 
            ifreadreview = !ifreadreview;
        }
        /// <summary>
        /// Refreshes only when a review control exists, even if it is not currently shown.
        /// </summary>
        private void OnRefleshComment(object sender, RoutedEventArgs e)
        {
            if (this.bookreviewcontrol != null)
            {
                this.bookreviewcontrol.RefleshReview();
            }
        }
        #endregion
        #region 保存书评
        private void OnSaveLocal(object sender, RoutedEventArgs e)
        {
            SaveReviewLocal();
        }
        /// <summary>
        /// The review list is refreshed only when the network save succeeded and the list is on
        /// screen.
        /// </summary>
        private void OnSaveNet(object sender, RoutedEventArgs e)
        {
            if (SaveReviewNet())
            {
                if (this.pagebody.Children.Contains(this.bookreviewcontrol))
                {
                    this.bookreviewcontrol.RefleshReview();
                }
            }
        }
        /// <summary>
        /// The local save runs first. It hides commenttb but leaves its text, so SaveReviewNet
        /// still sends the same comment.
        /// </summary>
        private void OnSaveNetAndLocal(object sender, RoutedEventArgs e)
        {
            SaveReviewLocal();
            if (SaveReviewNet())
            {
                if (this.pagebody.Children.Contains(this.bookreviewcontrol))
                {
                    this.bookreviewcontrol.RefleshReview();
                }
            }
        }
        /// <summary>
        /// The order matters: read the edited text, flag the comment state and refresh the
        /// catalogue, write SectionComment to the book file, then let ModifyContent rebuild
        /// TxtContent before BookPageReflesh is raised, so ancestors see the new text.
        /// bookcommentstate is never set back here.
        /// </summary>
        private void SaveReviewLocal()
        {
            CfbFileProcess cfbprocess = new CfbFileProcess();
            // Forces a layout pass before Text is read from the editor.
            this.commenttb.UpdateLayout();
            pagecomment = this.commenttb.Text;
            if (pagecomment != this.commentdefault)
            {
                bookcommentstate = "有书评";
                this.RaiseEvent(new RoutedEventArgs(BookCatalogueRefleshEvent, this));
            }
            cfbprocess.CfbModifyComment(this.bookpath, this.sectionid, pagecomment);
            ModifyContent();
            this.RaiseEvent(new RoutedEventArgs(BookPageRefleshEvent, this)); 
            this.writecommentbutton.Visibility = Visibility.Visible;
            this.savereviewcombox.Visibility = Visibility.Hidden;
            this.commenttb.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// When logged in, it sends the editor text through BookReviewControl, creating one without
        /// adding it to pagebody if needed, restores the buttons and returns true. Otherwise it
        /// shows the login dialog modally and returns false, so after logging in the user must save
        /// again.
        /// </summary>
        private bool SaveReviewNet()
        {
            string  tempuser, temptext;
            if (UserDataClass.IsLogin)
            {
                tempuser = UserDataClass.UserName;
                if (bookreviewcontrol == null)
                {
                    bookreviewcontrol = new BookReviewControl(this.BookName, this.SectionName, this.SectionID);
                }
                this.commenttb.UpdateLayout();
                temptext= this.commenttb.Text;
                bookreviewcontrol.WriteReview(this.BookName, this.SectionName, temptext, tempuser);
                this.writecommentbutton.Visibility = Visibility.Visible;
                this.savereviewcombox.Visibility = Visibility.Hidden;
                this.commenttb.Visibility = Visibility.Hidden;
                return true;
            }
            else
            {
                Login logindialog = new Login();
                logindialog.ShowDialog();
                return false;
            }
        }
        #endregion
    }
    #region bookfunctionclass
    /// <summary>
    /// A bindable pair of page text and page ID. Every setter raises PropertyChanged with its
    /// property name, even when the value does not change.
    /// </summary>
    public class PageContent : INotifyPropertyChanged
    {
        private string txtcontent;
        private string pageid;

        public PageContent(string txtcontent, string pageid)
        {
            this.txtcontent = txtcontent;
            this.pageid = pageid;
        }
        public string TxtContent
        {
            get { return txtcontent; }
            set
            {
                txtcontent = value;
                OnPropertyChanged("TxtContent");
            }
        }
        public string PageID
        {
            get { return pageid; }
            set
            {
                pageid = value;
                OnPropertyChanged("PageID");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    /// <summary>
    /// Bindable catalogue entry. The constructors fill progressively more fields, and anything not
    /// passed keeps its field default. Each setter raises PropertyChanged with its property name.
    /// </summary>
    public class MuLuItem : INotifyPropertyChanged
    {
        private string mulucontent;
        private string pageid;
        
        private string bookmarkstate="无书签";
        private string bookcommentstate = "无书评";
        private string sectionid;
        public MuLuItem()
        { }
        public MuLuItem(string mc, string id)
        {
            this.mulucontent = mc;
            this.pageid = id;
        }
        public MuLuItem(string mc, string id,string bms)
        {
            this.mulucontent = mc;
            this.pageid = id;
            this.bookmarkstate = bms;
        }
        public MuLuItem(string mc, string id, string bms, string bcs)
        {
            this.mulucontent = mc;
            this.pageid = id;
            this.bookmarkstate = bms;
            this.bookcommentstate = bcs;
        }
        public MuLuItem(string mc, string id, string bms, string bcs,string si)
        {
            this.mulucontent = mc;
            this.pageid = id;
            this.bookmarkstate = bms;
            this.bookcommentstate = bcs;
            this.sectionid = si;
        }
        public string MuLuContent
        {
            get { return mulucontent; }
            set
            {
                mulucontent = value;
                OnPropertyChanged("MuLuContent");
            }
        }
        public string PageID
        {
            get { return pageid; }
            set
            {
                pageid = value;
                OnPropertyChanged("PageID");
            }
        }
        public string  BookMarkState
        {
            get { return bookmarkstate; }
            set
            {
                bookmarkstate = value;
                OnPropertyChanged("BookMarkState");
            }
        }
        public string BookCommentState
        {
            get { return bookcommentstate; }
            set
            {
                bookcommentstate = value;
                OnPropertyChanged("BookCommentState");
            }
        }
        public string SectionID
        {
            get { return sectionid; }
            set
            {
                sectionid = value;
                OnPropertyChanged("SectionID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    /// <summary>
    /// Mirrors the three attributes of one LinkItem element in the links file.
    /// </summary>
    public class LinkItem
    {
        public string Type { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
    }
    /// <summary>
    /// Keeps favorite links as LinkItem elements under a FavoriteLinks root. The pair of Url and
    /// Type identifies a link, and Title is not compared.
    /// </summary>
    public class LinksCollect
    {
        /// <summary>
        /// Default links file in the application base directory. Every method takes the path as a
        /// parameter instead of reading this field.
        /// </summary>
        public static string LinkFile =AppDomain.CurrentDomain.BaseDirectory+"FavoriteLinks.xml";
        /// <summary>
        /// Writes a new document with an empty FavoriteLinks root, overwriting any existing file at
        /// that path.
        /// </summary>
        public static void CreateLinkFile(string linkfile)
        {
            XDocument linksDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
            new XElement("FavoriteLinks"));
            linksDoc.Save(linkfile);
        }
        /// <summary>
        /// Any failure, such as a missing file or a LinkItem without one of the three attributes,
        /// returns null rather than an empty list, so callers must check for null. An empty root
        /// yields an empty list.
        /// </summary>
        public static IEnumerable<LinkItem> LoadLinks(string linkfile)
        {
            try
            {
                List<LinkItem> temp = new List<LinkItem>();
                XElement root = XElement.Load(linkfile);
                IEnumerable<XElement> items =
                from item in root.Elements("LinkItem")
                select item;
                foreach (XElement link in items)
                {
                    temp.Add(new LinkItem {
                        Type = link.Attribute("Type").Value,
                        Url = link.Attribute("Url").Value,
                        Title = link.Attribute("Title").Value
                    });
                }
                return temp;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Creates the file first when it does not exist. A link whose Url and Type already exist
        /// is skipped without saving, so an existing entry keeps its old Title.
        /// </summary>
        public static void AddLink(string linkfile, LinkItem item)
        {
            if (!File.Exists(linkfile))
            {
                CreateLinkFile(linkfile);
            }
            XElement root = XElement.Load(linkfile);
            IEnumerable<XElement> uris =
                from u in root.Elements("LinkItem")
                where u.Attribute("Url").Value == item.Url && u.Attribute("Type").Value == item.Type
                select u;
            if (uris.Count() == 0)
            {
                XElement newitem = new XElement("LinkItem",
                    new XAttribute("Type", item.Type),
                    new XAttribute("Url", item.Url),
                    new XAttribute("Title", item.Title));
                root.Add(newitem);
                root.Save(linkfile); 
            }
        }

        /// <summary>
        /// Removes every element matching Url and Type, then saves even when nothing matched. The
        /// file must already exist.
        /// </summary>
        public static void DeleteLink(string linkfile, LinkItem item)
        {
            XElement root = XElement.Load(linkfile);
            IEnumerable<XElement> uris =
                from u in root.Elements("LinkItem")
                where u.Attribute("Url").Value == item.Url && u.Attribute("Type").Value == item.Type
                select u;
            // The query is lazy, so it is copied to a list first; removing elements while
            // enumerating the live query would disturb the iteration.
            foreach (XElement e in uris.ToList())
            {
                e.Remove();
            }
            root.Save(linkfile); 
        }
 
    }
    /// <summary>
    /// Reads and edits a book XML file. Every method takes the file path as a parameter and loads
    /// the file again on each call, so there is no shared state between calls.
    /// </summary>
    public class CfbFileProcess
    {
        private string bookpath;
        public CfbFileProcess()
        { }
        public string BookPath
        {
            set { bookpath = value; }
        }
        public string CfbFindComment(string bookpath)
        {
            XElement root = XElement.Load(bookpath);
            return "";
        }
        /// <summary>
        /// These readers return a root attribute's value. A missing attribute makes Attribute
        /// return null, and reading Value then throws.
        /// </summary>
        public string CfbFindBookName(string bookpath)
        {
           XElement root = XElement.Load(bookpath);
           return root.Attribute("BookName").Value;
        }
        public string CfbFindAuthor(string bookpath)
        {
            XElement root = XElement.Load(bookpath);
            return root.Attribute("Author").Value;
        }
        public string CfbFindCompendium(string bookpath)
        {
            XElement root = XElement.Load(bookpath);
            return root.Attribute("Compendium").Value;
        }

        /// <summary>
        /// SetAttributeValue adds or replaces Compendium on the root. Any load or save failure is
        /// caught and reported as false.
        /// </summary>
        public bool CfbModifyCompendium(string bookpath,string compendium)
        {
            try
            {
                XElement root = XElement.Load(bookpath);
                root.SetAttributeValue("Compendium", compendium);
                root.Save(bookpath);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets SectionMark on the first direct Section child whose SectionID matches. When none
        /// matches, the file is not saved. It returns true either way, and load or save exceptions
        /// are not caught.
        /// </summary>
        public bool CfbModifyMarkState(string bookpath,string sectionid,string markstate)
        {
            XElement root = XElement.Load(bookpath);
            IEnumerable<XElement> sectionx =
                from d in root.Elements("Section")
                where d.Attribute("SectionID").Value == sectionid
                select d;
            if (sectionx.Count() > 0)
            {
                XElement sectioni = sectionx.First();
                sectioni.SetAttributeValue("SectionMark", markstate);
                root.Save(bookpath);
            }
            return true;
            
        }
        /// <summary>
        /// Same lookup as CfbModifyMarkState, but it writes SectionComment. A Section without a
        /// SectionID attribute makes the query throw.
        /// </summary>
        public bool CfbModifyComment(string bookpath, string sectionid, string comment)
        {
            XElement root = XElement.Load(bookpath);
            IEnumerable<XElement> sectionx =
                from d in root.Elements("Section")
                where d.Attribute("SectionID").Value == sectionid
                select d;
            if (sectionx.Count() > 0)
            {
                XElement sectioni = sectionx.First();
                sectioni.SetAttributeValue("SectionComment", comment);
                root.Save(bookpath);
            }
            return true;

        }
    }
    #endregion
}
