/*
 * Reads and writes one XML file in the application's base directory, picked by the file name given
 * to the constructor. When the file is missing, the constructor first writes a default skeleton
 * for one of three known names (shelf, bookmarks, user settings) and then loads its root into xe.
 * A missing file with any other name returns early and leaves xe unset, so the other methods need
 * an existing file or one of those names. Methods that change records edit the in-memory tree and
 * then save the whole tree back to xmlname. Book records are found by their BookName attribute,
 * and only the first match is used.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;

namespace CalraVik
{
    class XmlProcessClass
    {
        /// <summary>
        /// Default text written into the Comment attribute of every shelf record created by
        /// xmlShelfBookAdd; the comment parameter of xmlShelfBookModifyComment hides this field
        /// inside that method.
        /// </summary>
        string comment = "简介："; //书籍简介
        /// <summary>
        /// Root element of the loaded file, shared by every query and save; it stays null when the
        /// constructor returned without loading.
        /// </summary>
        XElement xe;
        /// <summary>
        /// Full path used by every save. Setting XmlName redirects later saves but does not reload
        /// xe, so the new file receives the old file's tree.
        /// </summary>
        string xmlname;

        #region Property
        public string XmlName
        {
            get
            {
                return xmlname;
            }

            set
            {
                xmlname = value;
            }
        }
        #endregion

        #region Constructor
        public XmlProcessClass(string xn, string bookname)
        {
            // Plain concatenation, so the separator comes from BaseDirectory itself, e.g.
            // "C:\App\" + "BookShelf.xml" gives "C:\App\BookShelf.xml".
            xmlname = AppDomain.CurrentDomain.BaseDirectory + xn;
            if (System.IO.File.Exists(xmlname))
            {
                xe = XElement.Load(xmlname);
            }
            else
            {
                // The match is exact and case-sensitive, so "bookshelf.xml" falls to default and
                // nothing is created or loaded.
                switch (xn)
                {
                    case "BookShelf.xml":
                        xmlCreateBookShelf();
                        break;
                    case "bookmarks.xml":
                        xmlCreateBookMark();
                        break;
                    case "UserInfo.xml":
                        xmlCreateUserInfo();
                        break;
                    default:
                        return;
                }
                // The skeleton was only written to disk, so it is loaded back here to make xe the
                // new file's root.
                xe = XElement.Load(xmlname);
            }
        }
        #endregion

        #region BookShelf
        public void xmlCreateBookShelf()
        {      
            var XmlDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("BookShelf"));
            XmlDoc.Save(xmlname);
        }
        public void xmlShelfBookAdd(string bookname, string topimaname, string bottomimaname, string leftsideimaname)
        {
            // xmlShelfBookSearch returns true only when no record has this name, so a duplicate
            // book name is ignored and nothing is saved.
            if (xmlShelfBookSearch(bookname) == true)
            {
                XElement Book = new XElement("Book",
                new XAttribute("BookName", bookname),
                new XAttribute("Comment", comment),
                new XAttribute("TopImageName", topimaname),
                new XAttribute("BottomImageName", bottomimaname),
                new XAttribute("LeftSideImageName", leftsideimaname));

                xe.Add(Book);
                xe.Save(xmlname);
            }
        }
        public void xmlShelfBookModifyComment(string bookname, string comment)
        {
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            // Count() runs the query once and First() runs it again, so with duplicate names only
            // the first record in document order gets the new comment.
            if (result.Count() > 0)
            {
                XElement TempElement = result.First();
                TempElement.SetAttributeValue("Comment", comment);
                xe.Save(xmlname);
            }
        }

        public void xmlShelfBookModify(string bookname, string imagename, int id)
        {
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                XElement TempElement = result.First();

                // 1 selects the top image, 2 the bottom image and 3 the left-side image. Any other
                // id changes nothing, but the file is still saved below.
                switch (id)
                {
                    case 1:
                        TempElement.SetAttributeValue("TopImageName", imagename);
                        break;
                    case 2:
                        TempElement.SetAttributeValue("BottomImageName", imagename);
                        break;
                    case 3:
                        TempElement.SetAttributeValue("LeftSideImageName", imagename);
                        break;
                }
                xe.Save(xmlname);
            }

        }
        public void xmlShelfBookDelete(string bookname)
        {
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                result.First().Remove();
            }
            // The save runs even when no record matched, so deleting an unknown book rewrites the
            // file unchanged.
            xe.Save(xmlname);
        }
        //returns true if there is no such record yet (a new record may be added), false if it already exists.
        public bool xmlShelfBookSearch(string bookname)
        {
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.ToList().Count > 0)
                return false;
            else
                return true;
        }
        public string xmlShelfBookSearchComment(string bookname)
        {
            // A single space is returned when no record matches, not null or an empty string.
            string tempcomment = " ";
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                XElement TempElement = result.First();
                tempcomment = TempElement.Attribute("Comment").Value;
            }

            return tempcomment;
        }
        public string xmlShelfBookSearchIma(string bookname, int id)
        {
            // The single space is returned both when the book is missing and when id is outside
            // 1–3.
            string tempima = " ";
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                XElement TempElement = result.First();
                switch (id)
                {
                    case 1:
                        tempima = TempElement.Attribute("TopImageName").Value;
                        break;
                    case 2:
                        tempima = TempElement.Attribute("BottomImageName").Value;
                        break;
                    case 3:
                        tempima = TempElement.Attribute("LeftSideImageName").Value;
                        break;
                }
            }
            return tempima;
        }

        public ObservableCollection<string> xmlShelfBookNameSearch()
        {
             ObservableCollection<string> tempListBook = new ObservableCollection<string>();

             // Names come back in document order. Duplicates, if any are in the file, appear once
             // per record.
             var result = from e in xe.Elements("Book")
                         select  e;

             foreach (var e in result)
             {
                 tempListBook.Add(e.Attribute("BookName").Value);
             }
            return tempListBook;
        }

        #endregion

        #region BookMark
        public void xmlCreateBookMark()
        {
            var XmlDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("bookmarks"));
            XmlDoc.Save(xmlname);
        }
        public void xmlBookMarkAdd(string bookname, string bookpage)
        {
            if (xmlBookMarkSearchName(bookname) == true)
            {
                XElement Book = new XElement("Book",
                    new XAttribute("BookName", bookname),
                    new XAttribute("BookPage", bookpage));
                xe.Add(Book);
                xe.Save(xmlname);
            }
        }
        public void xmlBookMarkModify(string bookname, string bookpage)
        {
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                XElement TempElement = result.First();
                TempElement.SetAttributeValue("BookPage", bookpage);
                xe.Save(xmlname);
            }

        }

        public string xmlBookMarkSearchID(string bookname)
        {
            // "0" is the fallback page. Casting a missing attribute to string gives null, so ??
            // keeps "0" when the record has no BookPage either.
            string pageid = "0";

            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
            {
                XElement TempElement = result.First();
                pageid = (string)TempElement.Attribute("BookPage") ?? pageid;
            }
            return pageid;
        }
        /// <summary>
        /// Unlike xmlBookMarkAdd, there is no duplicate check, and the page sits on a nested
        /// BookMark child. After xmlBookMarksAdd("A","12","text"), a call to
        /// xmlBookMarkSearchID("A") finds a Book with no BookPage attribute and returns "0", as
        /// long as this record is the first "A".
        /// </summary>
        public void xmlBookMarksAdd(string bookname, string bookpage ,string bookcontent)
        {
            // Every nested BookMark gets the same MarkID, so MarkID cannot tell entries apart.
            string markid = "1";//未来标签ID，保留。
            XElement TempElement = new XElement("Book",
                    new XAttribute("BookName", bookname),
                    new XElement("BookMark",
                        new XAttribute("MarkID", markid),
                        new XAttribute("BookPage", bookpage),
                        new XAttribute("BookContent", bookcontent)));
            xe.Add(TempElement);
            xe.Save(xmlname);
        }

        //returns true if there is no such record yet (a new record may be added), false if it already exists.
        public bool xmlBookMarkSearchName(string bookname)
        {
            // Shares the true-means-absent rule with xmlShelfBookSearch, so the two searches read
            // the same way at call sites.
            var result = from e in xe.Elements("Book")
                         where e.Attribute("BookName").Value == bookname
                         select e;

            if (result.Count() > 0)
                return false;
            else
                return true;
        }
        public void xmlBookMarkDelete(string bookname)
        {
        }
        #endregion

        #region UserInfo
        public void xmlCreateUserInfo()
        {
            // Default settings: interval "50", Choose "0", background colour 34/34/34 and an image
            // path relative to the application. xmlModifyUserInfo and xmlSearchUserInfo both
            // expect exactly this element layout.
            var XmlDoc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("UserDate",
                    new XElement("Interval",
                    new XAttribute("Time", "50")),
                    new XElement("BookPageBackGround",
                        new XElement("UserChoose",
                            new XAttribute("Choose", "0")),
                        new XElement("BackColor",
                            new XAttribute("ColorR", "34"),
                            new XAttribute("ColorG", "34"),
                            new XAttribute("ColorB", "34")),
                        new XElement("ImagePath",
                            new XAttribute("Path", "Image\\pagebackground.png")))));
            XmlDoc.Save(xmlname);
        }
        /// <summary>
        /// Every value is stored as a string with no checks. Under XLinq, passing null for one of
        /// them removes that attribute, and xmlSearchUserInfo then throws when it reads it.
        /// </summary>
        public void xmlModifyUserInfo(string interval,string userchooe, string colorr,string colorg, string colorb, string imagepath)
        {
            XElement TempInterval = xe.Element("Interval");
            TempInterval.SetAttributeValue("Time", interval);

            XElement TempBackGround = xe.Element("BookPageBackGround");

            XElement TempPageChoose = TempBackGround.Element("UserChoose");
            TempPageChoose.SetAttributeValue("Choose", userchooe);

            XElement TempPageColor = TempBackGround.Element("BackColor");
            TempPageColor.SetAttributeValue("ColorR", colorr);
            TempPageColor.SetAttributeValue("ColorG", colorg);
            TempPageColor.SetAttributeValue("ColorB", colorb);

            XElement TempPageImage = TempBackGround.Element("ImagePath");
            TempPageImage.SetAttributeValue("Path", imagepath);

            xe.Save(xmlname);
        }
        /// <summary>
        /// The file is read with no fallbacks, so a missing element or attribute ends the call with
        /// an exception before all the out values are set.
        /// </summary>
        public void xmlSearchUserInfo(out string interval, out string userchooe, out string colorr, out string colorg, out string colorb, out string imagepath)
        {
            XElement TempInterval = xe.Element("Interval");
            interval = TempInterval.Attribute("Time").Value;

            XElement TempBackGround = xe.Element("BookPageBackGround");

            XElement TempPageChoose = TempBackGround.Element("UserChoose");
            userchooe = TempPageChoose.Attribute("Choose").Value;

            XElement TempPageColor = TempBackGround.Element("BackColor");
            colorr = TempPageColor.Attribute("ColorR").Value;
            colorg = TempPageColor.Attribute("ColorG").Value;
            colorb = TempPageColor.Attribute("ColorB").Value;

            XElement TempPageImage = TempBackGround.Element("ImagePath");
            imagepath = TempPageImage.Attribute("Path").Value;
        }

        /// <summary>
        /// Any failure, such as a missing Interval element, a missing Time attribute or text that
        /// is not a number, returns 30. A freshly created file holds "50", so 30 only appears for a
        /// damaged or hand-edited file.
        /// </summary>
        public int xmlSearchUserInfoInterval()
        {
            try
            {
                XElement TempInterval = xe.Element("Interval");
                return Convert.ToInt32(TempInterval.Attribute("Time").Value);
            }
            catch
            {
                return 30;
            }
        }
        #endregion
    }
}
