/*
 * Wraps one XML file in the application directory and edits it through LINQ to XML. The
 * constructor loads the file's root into xe, first creating bookmarks.xml, BookShelf.xml or
 * UserInfo.xml with a starter layout when the file is missing. Shelf methods keep Book elements
 * keyed by BookName. Bookmark methods keep Book elements that carry either a BookPage attribute or
 * nested BookMark children. User-info methods keep reading settings under a UserDate root. Each
 * instance method that changes xe then saves the whole tree to xmlname, while the static methods
 * load and save a file by path on their own.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using DravoLio.ThreeDBookPage;

namespace DravoLio
{
    class XmlProcessClass
    {
        /// <summary>
        /// Root element of the loaded file. It stays null when the constructor returns early, and
        /// instance methods that query it need it loaded.
        /// </summary>
        private XElement xe;
        /// <summary>
        /// Full path: the application base directory plus the name passed to the constructor. All
        /// instance saves and the create methods write here.
        /// </summary>
        private string xmlname;
        /// <summary>
        /// Default introduction text written into the Comment attribute of each new shelf entry.
        /// </summary>
        private string comment = "简介：";
        public XmlProcessClass(string xn,string bookname)
        {
            xmlname = AppDomain.CurrentDomain.BaseDirectory + xn;
            if (System.IO.File.Exists(xmlname))
            {
                xe = XElement.Load(xmlname);
            }
            else
            {
                // Only these three names get a starter file. Each create method writes to xmlname,
                // and that file is then loaded below.
                switch (xn)
                {
                    case "bookmarks.xml":
                        xmlCreateBookMark();
                    break;
                    case "BookShelf.xml":
                        xmlCreateBookShelf();
                    break;
                    case "UserInfo.xml":
                        xmlCreateUserInfo();
                    break;
                    default:
                        // An unknown name with no existing file leaves xe null, so this object
                        // cannot serve any of the query or edit methods.
                        return;
                }
                
                // Loading back from disk makes xe the tree the create method just saved.
                xe = XElement.Load(xmlname);
            }
        }

        /// <summary>
        /// Setting this only redirects later saves. xe keeps the document already loaded, so a save
        /// after a change writes that tree to the new path.
        /// </summary>
        public string XmlName
        {
            set
            {
                xmlname = value;
            }
            get
            {
                return xmlname;
            }
        }

        #region 书架操作，目前存储格式为
        ///
        ///  <BookShelf>
        ///     <Book BookName="xxxxxxxxxx.txt" Comment="xxxxxxxxxx" TopImageName="xxxxxxxxxx" BottomImageName="xxxxxxxxxx" LeftSideImageName="xxxxxxxxxx"/>
        ///  </BookShelf>
        ///    

        /// <summary>
        /// 建立书架文件
        /// </summary>
        public void xmlCreateBookShelf()
        {
            // Overwrites xmlname with an empty BookShelf root and a UTF-8 declaration. It does not
            // touch xe, so a call after construction leaves the in-memory tree unchanged.
            XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                 new XElement("BookShelf")
                );
            xd.Save(this.xmlname);
            return;
        }

        /// <summary>
        /// 书架添加新书并保存文件
        /// </summary>
        /// <param name="bookname"></param>
        public void xmlShelfBookAdd(string bookname, string topimaname,string bottomimaname,string leftsideimaname)
        {
            // xmlShelfBookSearch returns true when the name is absent. A BookName already on the
            // shelf is therefore skipped, and nothing is saved.
            if (xmlShelfBookSearch(bookname))
            {
                XElement xele = new XElement("Book",
                new XAttribute("BookName", bookname),
                new XAttribute("Comment", comment),
                new XAttribute("TopImageName", topimaname),
                new XAttribute("BottomImageName", bottomimaname),
                new XAttribute("LeftSideImageName",leftsideimaname)
                );
                xe.Add(xele);
                xe.Save(xmlname);
            }
        }
        /// <summary>
        /// 改变书名的简介
        /// </summary>
        /// <param name="bookname"></param>
        /// <param name="comment"></param>
        public void xmlShelfBookModifyComment(string bookname,string comment)
        {
            // Matching is an exact, case-sensitive comparison of the BookName text. Every Book
            // element needs a BookName attribute, because Value is read from each one.
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            // Only the first match is changed. An unknown name leaves the file untouched and
            // unsaved.
            if (books.Count() > 0)
            {
                XElement bookel = books.First();
                bookel.SetAttributeValue("Comment", comment);
                xe.Save(xmlname);
            }       
        }
        /// <summary>
        /// 设置封面图片
        /// id   1-->封面顶页
        ///      2-->封面底页
        ///      3-->书本侧面
        /// </summary>
        /// <param name="bookname"></param>
        /// <param name="imagename"></param>
        /// <param name="id"></param>
        public void xmlShelfBookModify(string bookname,string imagename, int id)
        {
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            if (books.Count() > 0)
            {
                XElement bookel = books.First();
                // id picks the attribute as the summary lists. Any other id changes nothing, yet
                // the file below is still saved.
                switch (id)
                {
                    case 1:
                        bookel.SetAttributeValue("TopImageName", imagename);
                        break;
                    case 2:
                        bookel.SetAttributeValue("BottomImageName", imagename);
                        break;
                    case 3:
                        bookel.SetAttributeValue("LeftSideImageName", imagename);
                        break;
                }
                xe.Save(xmlname);
            }
        }
        /// <summary>
        /// 删除书架中标记为bookname的节点
        /// </summary>
        /// <param name="bookname"></param>
        public void xmlShelfBookDelete(string bookname)
        {
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            if (books.Count() > 0)
            {
                // Only the first matching element goes. The save below runs even when no book
                // matched.
                books.First().Remove();
            }
            xe.Save(xmlname);
        }

        /// <summary>
        /// 判断书架是否已有此书名
        /// </summary>
        /// <param name="bookname"></param>
        /// <returns></returns>
        public bool xmlShelfBookSearch(string bookname)
        {
            var book = from e in xe.Elements("Book")
                       where (e.Attribute("BookName").Value == bookname)
                       select e;
            // The result is inverted: true means the name is not yet on the shelf, which is how
            // xmlShelfBookAdd uses it.
            if (book.ToList().Count > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        ///  查询书架中某本书的简介
        /// </summary>
        /// <param name="bookname"></param>
        public string xmlShelfBookSearchComment(string bookname)
        {
            // A single space comes back when the book is missing, so callers never get an empty or
            // null string from this method.
            string comment = " ";
            var book = from e in xe.Elements("Book")
                       where (e.Attribute("BookName").Value == bookname)
                       select e;
            if (book.Count() > 0)
            {
                XElement cel = book.First();
                comment = cel.Attribute("Comment").Value;
            }
            return comment;
        }
        /// <summary>
        /// 查找图片名
        /// </summary>
        /// <param name="bookname"></param>
        /// <returns></returns>
        public string xmlShelfBookSearchIma(string bookname,int id)
        {
            // A single space also comes back for an unknown book or for an id outside 1 to 3.
            string imagename = " ";
            var book = from e in xe.Elements("Book")
                       where (e.Attribute("BookName").Value == bookname)
                       select e;
            if (book.Count() > 0)
            {
                XElement cel = book.First();
                switch (id)
                {
                    case 1:
                        imagename = cel.Attribute("TopImageName").Value;
                        break;
                    case 2:
                        imagename = cel.Attribute("BottomImageName").Value;
                        break;
                    case 3:
                        imagename = cel.Attribute("LeftSideImageName").Value;
                        break;
                }
            }
            return imagename;
        }

        /// <summary>
        /// 返回dataGrid的 ItemsSource
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<BookShelfClass> xmlShelfBookSearch()
        {
            // Rows are numbered from 1 in document order and passed as text, so the third Book
            // element gets "3".
            int i = 1;
            ObservableCollection<BookShelfClass> bsc = new ObservableCollection<BookShelfClass>();
            var books = from e in xe.Elements("Book")
                        select e;
            foreach (XElement xele in books)
            {
                string name = xele.Attribute("BookName").Value;
             
                string compendium;

                //判断是否为cfb文件，格式为cfb时，实时读取cfb中说明，作为其简介
                //这样可以随时更新cfb中说明内容
                if (name.EndsWith(".cfb"))
                {
                    // For .cfb names the introduction is read through CfbFileProcess each time the
                    // list is built, so the stored Comment attribute is not used for those books.
                    CfbFileProcess cfp = new CfbFileProcess();
                    compendium = cfp.CfbFindCompendium(name);
                }
                else
                {
                    compendium = xele.Attribute("Comment").Value;
                }
                // The three image attributes are read from every entry, as xmlShelfBookAdd writes
                // them. Entries lacking one make Value throw.
                bsc.Add(new BookShelfClass(name,
                    (i++).ToString(),
                    compendium,
                    xele.Attribute("TopImageName").Value,
                    xele.Attribute("BottomImageName").Value,
                    xele.Attribute("LeftSideImageName").Value
                    )
                );
            }
            return bsc;
        }

        /// <summary>
        /// 查询书架中所有名称返回ObservableCollection对象
        /// </summary>
        public ObservableCollection<string> xmlShelfBookNameSearch()
        {
            // Names are collected in document order, including any duplicates present in the file.
            ObservableCollection<string> oc = new ObservableCollection<string>();
            var books = from e in xe.Elements("Book")
                        select e;
            foreach (XElement xele in books)
            {
                oc.Add(xele.Attribute("BookName").Value);
            }
            return oc;
        }
         #endregion
        #region 书签操作
        /// <summary>
        /// 建立书签文件
        /// </summary>
        public void xmlCreateBookMark()
        {
            // Overwrites xmlname with an empty bookmarks root. Like the other create methods, it
            // leaves xe as it was.
            XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                 new XElement("bookmarks")
                );
            xd.Save(this.xmlname);
            return;
        }

        /// <summary>
        /// 添加书签xml
        /// </summary>
        /// <param name="bookname"></param>
        /// <param name="bookpage"></param>
        public void xmlBookMarkAdd(string bookname, string bookpage)
        {
            // Same inverted check as the shelf. An existing name is not updated here;
            // xmlBookMarkModify changes its BookPage.
            if (xmlBookMarkSearchName(bookname))
            {
                XElement xele = new XElement("Book",
                new XAttribute("BookName", bookname),
                new XAttribute("BookPage", bookpage)
                );
                xe.Add(xele);
                xe.Save(xmlname);
            }
        }
        /// <summary>
        /// 改变BookPage值
        /// </summary>
        /// <param name="bookname"></param>
        /// <param name="bookpage"></param>
        public void xmlBookMarkModify(string bookname, string bookpage)
        {
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            if (books.Count() > 0)
            {
                XElement bookel = books.First();
                bookel.SetAttributeValue("BookPage", bookpage);
                xe.Save(xmlname);
            }       
        }
        /// <summary>
        /// 载书名查询书本打开时第一个书签页
        /// </summary>
        /// <param name="bookname"></param>
        /// <returns></returns>
        public string xmlBookMarkSearchID(string bookname)
        {
            // "0" is the fallback for two cases: no Book matches, or the first match has no
            // BookPage. Casting a missing attribute to string gives null, and ?? turns that back
            // into "0".
            string id="0";
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            if (books.Count() > 0)
            {
                XElement bookel = books.First();
                id = (string)bookel.Attribute("BookPage") ?? id;
            }
            return id;
        }
        /// <summary>
        /// 添加特定xml节点
        /// </summary>
        /// <param name="bookname"></param>
        /// <param name="bookpage"></param>
        /// <param name="bookcontent"></param>
        public void xmlBookMarksAdd(string bookname, string bookpage, string bookcontent)
        {
            // Every entry gets MarkID "1". A new Book element is appended without checking for an
            // existing one, so repeated calls build several Book elements with the same name.
            string id = "1";         
            // This nested BookMark layout is what xmlBookMarkSearch reads. xmlBookMarkAdd instead
            // puts BookPage directly on Book, and both kinds share the bookmarks root.
            XElement xele = new XElement("Book",
                    new XAttribute("BookName", bookname),
                    new XElement("BookMark",
                        new XAttribute("MarkID",id),
                        new XAttribute("BookPage",bookpage),
                        new XAttribute("BookContent",bookcontent)
                    )
            );
            xe.Add(xele);
            xe.Save(xmlname);
        }
        /// <summary>
        /// 判断是否已有此书名，若有返回false，没有返回true
        /// </summary>
        /// <param name="bookname"></param>
        /// <returns></returns>
        public bool xmlBookMarkSearchName(string bookname)
        {
            // Inverted like the shelf search: true means no Book with this name exists yet.
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            if (books.Count() > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 查询书签并转换成ObservableCollection对象，用于datagrid的ItemSource
        /// </summary>
        /// <param name="bookname"></param>
        public ObservableCollection<BookMarksClass> xmlBookMarkSearch(string bookname)
        {
            ObservableCollection<BookMarksClass> b = new ObservableCollection<BookMarksClass>();
            var books = from e in xe.Elements("Book")
                        where (e.Attribute("BookName").Value == bookname)
                        select e;
            // Elements over the filtered sequence gathers BookMark children from every Book with
            // this name, so repeated xmlBookMarksAdd entries all appear. Books written by
            // xmlBookMarkAdd have no such children and add nothing. MarkID sorts as text,
            // descending, so "9" comes before "10". LINQ ordering is stable, so entries sharing a
            // MarkID keep document order.
            var marks = from e in books.Elements("BookMark")
                        orderby e.Attribute("MarkID").Value descending
                        select e;
            foreach (XElement xele in marks)
            {
                b.Add(new BookMarksClass(
                    xele.Attribute("BookPage").Value,
                    xele.Attribute("BookContent").Value
                    )
                );
            }
            return b;
        }

        public void xmlBookMarkDelete(string bookname)
        { }
        #endregion
        #region 用户数据文件操作
        /// <summary>
        /// 用户文件
        /// </summary>
        public static string UserSetFile = AppDomain.CurrentDomain.BaseDirectory + "UserInfo.xml";
        
        /// <summary>
        /// Writes the default settings and overwrites xmlname: FirstRun "true", Interval Time "50",
        /// background choice "0", colour 34,34,34 and a relative image path. No FontSize element is
        /// written, and the readers treat that as 15.
        /// </summary>
        public void xmlCreateUserInfo()
        {
            XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                 new XElement("UserDate",new XAttribute("FirstRun","true"),
                    new XElement("Interval",new XAttribute("Time","50")),
                    new XElement("BookPageBackGround",
                            new XElement("UserChoose",new XAttribute("Choose","0")),
                            new XElement("BackColor",new XAttribute("ColorR","34"),new XAttribute("ColorG","34"),new XAttribute("ColorB","34")),
                            new XElement("ImagePath",new XAttribute("Path",@"Image\pagebackground.png"))
                        )
                    )
                );
            xd.Save(this.xmlname);
            return;
        }
        /// <summary>
        /// 判断用户是否是首次使用
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool CheckFirstRun(string filename)
        {   
            // Reads the file from disk rather than from an instance. The FirstRun text must parse
            // as a boolean: "true" or "false" in any case, with surrounding spaces allowed. Any
            // other text makes Convert.ToBoolean throw FormatException.
            XElement xe = XElement.Load(filename);
            if(xe.Attribute("FirstRun")!=null)
            {
                return Convert.ToBoolean(xe.Attribute("FirstRun").Value);
            }
            //文件传入属性，第一次使用后置false
            xe.SetAttributeValue("FirstRun","true");
            // With no FirstRun attribute, one is added as "true" and saved. This run is reported
            // as first, and later calls read the stored value until SetFirstRunFalse changes it.
            xe.Save(filename);
            return true;
        }
        public static void SetFirstRunFalse(string filename)
        {
            XElement xe = XElement.Load(filename);
            // Only an existing attribute is set to "false". With none present the file is left as
            // is, and a later CheckFirstRun will add "true".
            if (xe.Attribute("FirstRun") != null)
            {
                xe.SetAttributeValue("FirstRun", "false");
                xe.Save(filename);
            }
        }

        public static void AddGuid(string filename)
        {
            XElement xe = XElement.Load(filename);
            // The identifier is created once; later calls keep the stored value, so GetGuid
            // returns the same string across runs. Guid.ToString() gives the 36-character
            // hyphenated form.
            if (xe.Attribute("Guid") == null)
            {
                xe.SetAttributeValue("Guid",Guid.NewGuid().ToString());
                xe.Save(filename);
            }
        }

        public static string GetGuid(string filename)
        {
            XElement xe = XElement.Load(filename);
            if (xe.Attribute("Guid") != null)
            {
                return xe.Attribute("Guid").Value;
            }
            // null means AddGuid has not yet run on this file.
            return null;
        }
        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="userchooe"></param>
        /// <param name="colorr"></param>
        /// <param name="colorg"></param>
        /// <param name="colorb"></param>
        /// <param name="imagepath"></param>
        /// <param name="fontsize"></param>
        public void xmlModifyUserInfo(string interval,string userchooe,string colorr,string colorg,string colorb,string imagepath,string fontsize)
        {
            // Relies on the UserDate layout from xmlCreateUserInfo. Each Element call must find
            // its node, or the SetAttributeValue after it throws NullReferenceException.
            XElement xele = xe.Element("Interval");
            xele.SetAttributeValue("Time", interval);
            xele = xe.Element("BookPageBackGround");
            XElement xx = xele.Element("UserChoose");
            xx.SetAttributeValue("Choose",userchooe);
            xx = xele.Element("BackColor");
            xx.SetAttributeValue("ColorR",colorr);
            xx.SetAttributeValue("ColorG",colorg);
            xx.SetAttributeValue("ColorB",colorb);
            xx = xele.Element("ImagePath");
            xx.SetAttributeValue("Path", imagepath);
            XElement cx = xe.Element("FontSize");
            if (cx == null)
            {
                
                // Files made by xmlCreateUserInfo lack FontSize, so it is added on the first save.
                // The "15" placeholder is replaced at once by fontsize below.
                cx = new XElement("FontSize", new XAttribute("Size", "15"));
                xe.Add(cx);
            }
            cx.SetAttributeValue("Size", fontsize);
            xe.Save(xmlname);

        }
        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="userchooe"></param>
        /// <param name="colorr"></param>
        /// <param name="colorg"></param>
        /// <param name="colorb"></param>
        /// <param name="imagepath"></param>
        public void xmlSearchUserInfo(out string interval, out string userchooe, out string colorr, out string colorg, out string colorb, out string imagepath)
        {
            // Reads the nodes the save method writes, except FontSize. A missing node or attribute
            // throws here instead of giving a default.
            XElement xele = xe.Element("Interval");
            interval= xele.Attribute("Time").Value;
            xele = xe.Element("BookPageBackGround");
            XElement xx = xele.Element("UserChoose");
            userchooe = xx.Attribute("Choose").Value;
            xx = xele.Element("BackColor");
            colorr=xx.Attribute("ColorR").Value;
            colorg=xx.Attribute("ColorG").Value;
            colorb=xx.Attribute("ColorB").Value;
            xx = xele.Element("ImagePath");
            imagepath = xx.Attribute("Path").Value;

        }
        public void xmlSearchUserInfo(out string interval, out string userchooe, out string colorr, out string colorg, out string colorb, out string imagepath,out string fontsize)
        {
            XElement xele = xe.Element("Interval");
            interval = xele.Attribute("Time").Value;
            xele = xe.Element("BookPageBackGround");
            XElement xx = xele.Element("UserChoose");
            userchooe = xx.Attribute("Choose").Value;
            xx = xele.Element("BackColor");
            colorr = xx.Attribute("ColorR").Value;
            colorg = xx.Attribute("ColorG").Value;
            colorb = xx.Attribute("ColorB").Value;
            xx = xele.Element("ImagePath");
            imagepath = xx.Attribute("Path").Value;
            // Unlike the other settings, a missing FontSize element falls back to "15", the same
            // default GetFontSize uses.
            XElement cx = xe.Element("FontSize");
            if (cx == null)
            {
                fontsize = "15";
            }
            else
            {
                fontsize = cx.Attribute("Size").Value;
            }

        }

        /// <summary>
        ///  获取书籍翻页速度（本来是线程sleep时间），为了优化程序加上的
        /// </summary>
        /// <returns></returns>
        public int xmlSearchUserInfoInterval()
        {
            // Any failure gives 30: a null xe, a missing node or attribute, or text that is not an
            // integer. That differs from the "50" xmlCreateUserInfo writes.
            try
            {   
                XElement xele = xe.Element("Interval");
                return Convert.ToInt32(xele.Attribute("Time").Value);
            }
            catch
            {               
                return 30;
            }
        }

        /// <summary>
        /// Reads UserInfo.xml from disk on each call, independent of any instance. A missing file,
        /// a missing FontSize, an unreadable file or a non-integer Size all give 15.
        /// </summary>
        public static int GetFontSize()
        {
            if (System.IO.File.Exists(UserSetFile))
            {
                try
                {
                    XElement xe = XElement.Load(UserSetFile);
                    XElement cx = xe.Element("FontSize");
                    if (cx == null)
                    {
                        return 15;
                    }
                    return Convert.ToInt32(cx.Attribute("Size").Value);
                }
                catch
                {
                    return 15;
                }
            }
            return 15;
        }
        #endregion        

    }
}
