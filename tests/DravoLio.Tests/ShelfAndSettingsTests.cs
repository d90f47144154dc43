/*
 * Checks that the program's XML data files in its base directory keep what is written to them:
 * shelf rows, their comments and cover images, bookmarks, user settings, the first-run flag, a
 * generated guid, favourite links, and the per-section comments and marks inside a .cfb book. Each
 * test starts from a deleted file through Fresh, or writes its own book through WriteCfb, then
 * reads the result through a new XmlProcessClass so the check sees the saved file and not one
 * instance's memory. The tests share file names in one directory, so the assembly attribute stops
 * them from running in parallel and rewriting each other's files.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DravoLio;
using DravoLio.ThreeDBookPage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DravoLio.Tests
{
    /// <summary>
    /// The data files the main program keeps in its base directory, through XmlProcessClass.
    /// </summary>
    public class ShelfAndSettingsTests
    {
        /// <summary>
        /// Removes any earlier copy so the test starts without the file; File.Delete does nothing
        /// when the file is absent, so no existence check is needed.
        /// </summary>
        private static string Fresh(string name)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + name;
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// Writes a minimal book whose two sections carry the same default mark and comment, so a
        /// later change shows which section it reached.
        /// </summary>
        private static string WriteCfb(string name, string compendium)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            new XElement("Book", new XAttribute("BookName", "b"), new XAttribute("Compendium", compendium), new XAttribute("Author", ""),
                new XElement("Section", new XAttribute("SectionID", "0"), new XAttribute("SectionMark", "无拾忆"), new XAttribute("SectionComment", "太史公曰：")),
                new XElement("Section", new XAttribute("SectionID", "1"), new XAttribute("SectionMark", "无拾忆"), new XAttribute("SectionComment", "太史公曰："))).Save(path);
            return path;
        }

        [Fact]
        public void BookshelfAddsListsAndDeletes()
        {
            Fresh("BookShelf.xml");
            string cfb = WriteCfb("shelf.cfb", "图书简介:剑");
            XmlProcessClass shelf = new XmlProcessClass("BookShelf.xml", " ");
            // The second add of one.txt is expected to be ignored: the shelf must end with two
            // rows, IDs "1" and "2".
            shelf.xmlShelfBookAdd(@"C:\books\one.txt", " ", " ", " ");
            shelf.xmlShelfBookAdd(cfb, " ", " ", " ");
            shelf.xmlShelfBookAdd(@"C:\books\one.txt", " ", " ", " ");

            BookShelfClass[] rows = new XmlProcessClass("BookShelf.xml", " ").xmlShelfBookSearch().ToArray();
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.BookID));
            // A plain text book gets the default comment 简介：, while the .cfb row takes its comment
            // from the book's Compendium attribute.
            Assert.Equal("简介：", rows[0].Comment);
            Assert.Equal("图书简介:剑", rows[1].Comment);

            // Deleting by file path leaves only the .cfb entry in the name list.
            shelf.xmlShelfBookDelete(@"C:\books\one.txt");
            Assert.Equal(new[] { cfb }, new XmlProcessClass("BookShelf.xml", " ").xmlShelfBookNameSearch());
        }

        [Fact]
        public void ShelfCommentAndCoverImagesOfOneBook()
        {
            Fresh("BookShelf.xml");
            XmlProcessClass shelf = new XmlProcessClass("BookShelf.xml", " ");
            shelf.xmlShelfBookAdd("a.txt", "top", "bottom", "side");
            shelf.xmlShelfBookModifyComment("a.txt", "新简介");
            // The number picks an image slot; slots 1 and 3 are replaced, slot 2 keeps "bottom",
            // and slot 4, never set, reads back " ".
            shelf.xmlShelfBookModify("a.txt", "top2", 1);
            shelf.xmlShelfBookModify("a.txt", "side2", 3);

            XmlProcessClass again = new XmlProcessClass("BookShelf.xml", " ");
            Assert.Equal("新简介", again.xmlShelfBookSearchComment("a.txt"));
            Assert.Equal(new[] { "top2", "bottom", "side2", " " }, new[] { 1, 2, 3, 4 }.Select(id => again.xmlShelfBookSearchIma("a.txt", id)));
            // A book not on the shelf yields " " for both its comment and its images, not null.
            Assert.Equal(" ", again.xmlShelfBookSearchComment("b.txt"));
            Assert.Equal(" ", again.xmlShelfBookSearchIma("b.txt", 1));
        }

        [Fact]
        public void BookmarkKeepsOnePagePerBook()
        {
            Fresh("bookmarks.xml");
            XmlProcessClass marks = new XmlProcessClass("bookmarks.xml", " ");
            marks.xmlBookMarkAdd("a.cfb", "3");
            // A second add for the same book does not move the page: the search still returns "3",
            // and only xmlBookMarkModify changes it.
            marks.xmlBookMarkAdd("a.cfb", "5");
            Assert.Equal("3", marks.xmlBookMarkSearchID("a.cfb"));
            marks.xmlBookMarkModify("a.cfb", "7");
            Assert.Equal("7", new XmlProcessClass("bookmarks.xml", " ").xmlBookMarkSearchID("a.cfb"));
            // A book with no reading mark reports page "0".
            Assert.Equal("0", marks.xmlBookMarkSearchID("unknown.txt"));
        }

        [Fact]
        public void BookmarkListOfOneBook()
        {
            Fresh("bookmarks.xml");
            XmlProcessClass marks = new XmlProcessClass("bookmarks.xml", " ");
            marks.xmlBookMarksAdd("a.cfb", "3", "第一章");
            marks.xmlBookMarksAdd("a.cfb", "9", "第二章");
            marks.xmlBookMarksAdd("b.cfb", "1", "序");
            // The list is filtered by book and keeps the order of adding; the b.cfb entry is left
            // out.
            BookMarksClass[] list = new XmlProcessClass("bookmarks.xml", " ").xmlBookMarkSearch("a.cfb").ToArray();
            Assert.Equal(new[] { "3:第一章", "9:第二章" }, list.Select(m => m.BookPage + ":" + m.BookContent));
            // A list entry holds no reading page, in either part's XmlProcessClass.
            Assert.Equal("0", marks.xmlBookMarkSearchID("a.cfb"));
            Assert.Equal("0", new CalraVik.XmlProcessClass("bookmarks.xml", " ").xmlBookMarkSearchID("a.cfb"));
        }

        [Fact]
        public void SettingsSavedAreReadByBothPrograms()
        {
            Fresh("UserInfo.xml");
            XmlProcessClass xp = new XmlProcessClass("UserInfo.xml", " ");
            string interval, choose, r, g, b, image, font;
            // A new settings file yields font size "15", and the static GetFontSize returns the
            // same value as a number.
            xp.xmlSearchUserInfo(out interval, out choose, out r, out g, out b, out image, out font);
            Assert.Equal("15", font);
            Assert.Equal(15, XmlProcessClass.GetFontSize());

            // Arguments go in the order interval, choice, red, green, blue, image path, font size,
            // matching the out parameters of xmlSearchUserInfo.
            xp.xmlModifyUserInfo("12", "1", "1", "2", "3", @"Image\pagebackground2.jpg", "18");
            new XmlProcessClass("UserInfo.xml", " ").xmlSearchUserInfo(out interval, out choose, out r, out g, out b, out image, out font);
            Assert.Equal(new[] { "12", "1", "1", "2", "3", @"Image\pagebackground2.jpg", "18" }, new[] { interval, choose, r, g, b, image, font });
            Assert.Equal(18, XmlProcessClass.GetFontSize());
            Assert.Equal(12, new XmlProcessClass("UserInfo.xml", " ").xmlSearchUserInfoInterval());

            // The page background reader of the other program reads the same file through the
            // static UserSetFile path and must see the saved choice, colour and image.
            ZalveZa.PageBackground.GetPageBackground(XmlProcessClass.UserSetFile, out choose, out r, out g, out b, out image);
            Assert.Equal(new[] { "1", "1", "2", "3", @"Image\pagebackground2.jpg" }, new[] { choose, r, g, b, image });
        }

        [Fact]
        public void IntervalIs30WhenUnreadable()
        {
            Fresh("UserInfo.xml");
            XmlProcessClass xp = new XmlProcessClass("UserInfo.xml", " ");
            // A new settings file gives an interval of 50; a saved interval that is not a number,
            // such as "abc", reads back as 30.
            Assert.Equal(50, xp.xmlSearchUserInfoInterval());
            xp.xmlModifyUserInfo("abc", "0", "34", "34", "34", @"Image\pagebackground.png", "15");
            Assert.Equal(30, new XmlProcessClass("UserInfo.xml", " ").xmlSearchUserInfoInterval());
        }

        [Fact]
        public void FirstRunUntilCleared()
        {
            Fresh("UserInfo.xml");
            // Constructing the class is enough to create the settings file; the flag reads as a
            // first run until SetFirstRunFalse clears it.
            new XmlProcessClass("UserInfo.xml", " ");
            Assert.True(XmlProcessClass.CheckFirstRun(XmlProcessClass.UserSetFile));
            XmlProcessClass.SetFirstRunFalse(XmlProcessClass.UserSetFile);
            Assert.False(XmlProcessClass.CheckFirstRun(XmlProcessClass.UserSetFile));

            // A settings file without the flag counts as a first run and gets the flag.
            new XElement("UserDate").Save(XmlProcessClass.UserSetFile);
            Assert.True(XmlProcessClass.CheckFirstRun(XmlProcessClass.UserSetFile));
            XmlProcessClass.SetFirstRunFalse(XmlProcessClass.UserSetFile);
            Assert.False(XmlProcessClass.CheckFirstRun(XmlProcessClass.UserSetFile));
        }

        [Fact]
        public void GuidIsMadeOnceAndKept()
        {
            Fresh("UserInfo.xml");
            new XmlProcessClass("UserInfo.xml", " ");
            // No guid exists until AddGuid; a second AddGuid keeps the first value rather than
            // replacing it.
            Assert.Null(XmlProcessClass.GetGuid(XmlProcessClass.UserSetFile));
            XmlProcessClass.AddGuid(XmlProcessClass.UserSetFile);
            string guid = XmlProcessClass.GetGuid(XmlProcessClass.UserSetFile);
            XmlProcessClass.AddGuid(XmlProcessClass.UserSetFile);
            Assert.Equal(guid, XmlProcessClass.GetGuid(XmlProcessClass.UserSetFile));
            // Guid.Parse throws on a malformed value, so this line fails the test when the stored
            // text is not a valid guid.
            Guid.Parse(guid);
        }

        [Fact]
        public void FavouritesAddLoadDelete()
        {
            string file = Fresh("links-test.xml");
            // A missing links file loads as null, not as an empty list.
            Assert.Null(LinksCollect.LoadLinks(file));
            LinksCollect.AddLink(file, new LinkItem { Type = "Web", Url = "http://a/", Title = "A" });
            // A link with the same Type and Url is dropped and the first title kept, but the same
            // Url under Type "Book" counts as a new link.
            LinksCollect.AddLink(file, new LinkItem { Type = "Web", Url = "http://a/", Title = "A again" });
            LinksCollect.AddLink(file, new LinkItem { Type = "Book", Url = "http://a/", Title = "A book" });
            Assert.Equal(new[] { "A", "A book" }, LinksCollect.LoadLinks(file).Select(l => l.Title));

            // Deletion matches on Type and Url; the Title is not needed.
            LinksCollect.DeleteLink(file, new LinkItem { Type = "Web", Url = "http://a/" });
            Assert.Equal(new[] { "A book" }, LinksCollect.LoadLinks(file).Select(l => l.Title));
        }

        [Fact]
        public void BookFileCommentAndMarkGoToTheirSection()
        {
            string cfb = WriteCfb("marks.cfb", "图书简介:");
            CfbFileProcess process = new CfbFileProcess();
            // SectionID "1" selects the second Section element, so the first must keep its
            // defaults.
            process.CfbModifyComment(cfb, "1", "好");
            process.CfbModifyMarkState(cfb, "1", "有拾忆");
            XElement[] sections = XElement.Load(cfb).Elements("Section").ToArray();
            Assert.Equal("太史公曰：", sections[0].Attribute("SectionComment").Value);
            Assert.Equal("无拾忆", sections[0].Attribute("SectionMark").Value);
            Assert.Equal("好", sections[1].Attribute("SectionComment").Value);
            Assert.Equal("有拾忆", sections[1].Attribute("SectionMark").Value);
        }
    }
}
