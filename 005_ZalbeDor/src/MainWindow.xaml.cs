/*
 * The reader's main window. Its constructor reads the page background, colour and auto-turn
 * interval from UserInfo.xml and fills the shelf grid from BookShelf.xml. Opening a book builds
 * pagesstr through TextProcess, and pageindex then marks the page shown in pagehost. Every page
 * turn goes through ShowPage, whether it comes from the buttons, the catalogue, the timer or
 * opening a book. ShowPage also records the bookmark and hooks the new page's events, so a saved
 * comment or bookmark flows back into pagesstr and the catalogue entries. Help, favourites and the
 * settings dialog change pagehost or the background fields without moving pageindex.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using DravoLio;
using DravoLio.ThreeDBookPage;

namespace ZalbeDor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// The bookshelf, the catalogue and the reading area, which shows one page, a cover, the
    /// favourites or a help page at a time.
    /// </summary>
    public partial class MainWindow : Window
    {
        private XmlProcessClass shelf;
        private XmlProcessClass bookmarks;
        private TextProcess textprocess;
        private ObservableCollection<PageControlClass> pagesstr;
        private string bookpath;
        private string bookname;
        private string author;
        /// <summary>
        /// Index of the shown page in pagesstr: -1 is the front cover, pagesstr.Count the back cover.
        /// </summary>
        private int pageindex;
        private DispatcherTimer timer = new DispatcherTimer();
        // 页面背景
        private int userchoose;
        private string imagepath;
        private Color thecolor;

        public MainWindow()
        {
            InitializeComponent();
            XmlProcessClass userinfo = new XmlProcessClass("UserInfo.xml", " ");
            string interval, choose, r, g, b;
            userinfo.xmlSearchUserInfo(out interval, out choose, out r, out g, out b, out imagepath);
            // Convert throws on text that is not a number, and ToByte throws OverflowException
            // above 255, so a damaged UserInfo.xml stops the window from opening.
            userchoose = Convert.ToInt32(choose);
            thecolor = Color.FromRgb(Convert.ToByte(r), Convert.ToByte(g), Convert.ToByte(b));
            // The timer's period in seconds comes from its own lookup; OnSettings can replace it
            // later.
            timer.Interval = TimeSpan.FromSeconds(userinfo.xmlSearchUserInfoInterval());
            timer.Tick += new EventHandler(OnTimerTick);

            shelf = new XmlProcessClass("BookShelf.xml", " ");
            bookmarks = new XmlProcessClass("bookmarks.xml", " ");
            shelfgrid.ItemsSource = shelf.xmlShelfBookSearch();

            // 下载公告图片；没有网络时不影响程序
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                // The download runs on a pool thread, where an escaping exception would end the
                // whole process, so any failure is swallowed.
                try
                {
                    FetchUrlContent.DownloadAdvImage();
                }
                catch (Exception)
                {
                }
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // On the first run the help page takes the reading area, and the flag is cleared so
            // later runs start empty.
            if (XmlProcessClass.CheckFirstRun(XmlProcessClass.UserSetFile))
            {
                pagehost.Content = new Help();
                XmlProcessClass.SetFirstRunFalse(XmlProcessClass.UserSetFile);
            }
        }

        private void OnReadAreaSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps DravoLioSize in step with pagehost so controls shown there can size themselves
            // to the area.
            DravoLioSize.SetZalveZaRect(new Rect(0, 0, pagehost.ActualWidth, pagehost.ActualHeight));
        }

        #region 书架
        private BookShelfClass SelectedBook()
        {
            return shelfgrid.SelectedItem as BookShelfClass;
        }

        private void OnAddBook(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = "书籍|*.txt;*.cfb";
            if (fileDialog.ShowDialog() == true)
            {
                shelf.xmlShelfBookAdd(fileDialog.FileName, " ", " ", " ");
                // Setting ItemsSource again rereads the shelf file so the new row appears.
                shelfgrid.ItemsSource = shelf.xmlShelfBookSearch();
            }
        }

        private void OnDeleteBook(object sender, RoutedEventArgs e)
        {
            BookShelfClass book = SelectedBook();
            if (book != null)
            {
                shelf.xmlShelfBookDelete(book.BookName);
                shelfgrid.ItemsSource = shelf.xmlShelfBookSearch();
            }
        }

        /// <summary>
        /// Writes a .cfb book beside the chosen .txt and puts it on the shelf.
        /// </summary>
        private void OnConvertBook(object sender, RoutedEventArgs e)
        {
            BookShelfClass book = SelectedBook();
            // The extension test ignores case, so "NOVEL.TXT" is converted too.
            if (book != null && book.BookName.ToLower().EndsWith(".txt"))
            {
                // For example, "novel.txt" gives "novel.cfb" in the same folder.
                string cfb = Path.ChangeExtension(book.BookName, ".cfb");
                // Pages are cut to the reading area's size at this moment.
                TextProcess process = new TextProcess(book.BookName, (int)pagehost.ActualWidth, (int)pagehost.ActualHeight);
                // The title written into the .cfb is the file name without its extension, and the
                // author is empty.
                process.WriteToCfb(book.BookName, cfb, Path.GetFileNameWithoutExtension(book.BookName), "");
                shelf.xmlShelfBookAdd(cfb, " ", " ", " ");
                shelfgrid.ItemsSource = shelf.xmlShelfBookSearch();
            }
        }

        private void OnOpenBook(object sender, RoutedEventArgs e)
        {
            BookShelfClass book = SelectedBook();
            if (book == null)
            {
                return;
            }
            // Stops auto-turn so the timer does not advance the newly opened book before the user
            // asks.
            timer.Stop();
            bookpath = book.BookName;
            textprocess = new TextProcess(bookpath, (int)pagehost.ActualWidth, (int)pagehost.ActualHeight);
            // A .cfb carries its own title and author; a plain text file takes its title from the
            // file name and has no author.
            if (bookpath.ToLower().EndsWith(".cfb"))
            {
                textprocess.ReadFromCfb(bookpath);
                pagesstr = textprocess.PagesStr;
                bookname = textprocess.BookName;
                author = textprocess.Author;
            }
            else
            {
                pagesstr = textprocess.TxtToPages();
                bookname = Path.GetFileNameWithoutExtension(bookpath);
                author = "";
            }
            mululist.ItemsSource = textprocess.MuLuPages;
            // Resumes at the bookmarked page, and falls back to the front cover when no page has
            // that PageID.
            ShowPage(FindPage(bookmarks.xmlBookMarkSearchID(bookpath)));
        }
        #endregion

        #region 翻页
        /// <summary>
        /// Index of the page with this PageID, or -1 (the front cover) when there is none.
        /// </summary>
        private int FindPage(string pageid)
        {
            // A linear scan where the first match wins when PageIDs repeat.
            for (int i = 0; i < pagesstr.Count; i++)
            {
                if (pagesstr[i].PageID == pageid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Shows a new PageControl for the page at index, or a cover before the first page and
        /// after the last, and keeps the page in the bookmarks.
        /// </summary>
        private void ShowPage(int index)
        {
            // Before any book is opened there are no pages, so turning does nothing.
            if (pagesstr == null)
            {
                return;
            }
            if (index < 0 || index >= pagesstr.Count)
            {
                // An out-of-range index is clamped to a cover: with 10 pages, index 10 or 15 gives
                // pageindex 10 (back cover), and index -3 gives -1 (front cover).
                pageindex = index < 0 ? -1 : pagesstr.Count;
                pagehost.Content = new FroBotCover(bookname, author);
                if (index >= pagesstr.Count)
                {
                    // Only the back cover stops the timer, so auto-turn ends at the end of the
                    // book.
                    timer.Stop();
                }
                return;
            }
            pageindex = index;
            PageControlClass pagestr = pagesstr[index];
            PageControl page = new PageControl();
            page.SetContent(pagestr.TxtContent, pagestr.PageID, pagestr.Header, pagestr.PageState, pagestr.SectionID, pagestr.CommentLength,
                bookname, pagestr.Header);
            // The page takes its bookmark and comment state from the catalogue entries of its
            // section; if several match, the last one wins.
            foreach (MuLuItem mulu in textprocess.MuLuPages)
            {
                if (mulu.SectionID != null && mulu.SectionID == pagestr.SectionID)
                {
                    page.BookMarkState = mulu.BookMarkState;
                    page.BookCommentState = mulu.BookCommentState;
                }
            }
            page.BookPath = bookpath;
            page.ModifyBackGround(userchoose, imagepath, thecolor);
            page.FontSize = XmlProcessClass.GetFontSize();
            // Each turn builds a new PageControl, so the handlers are attached again every time.
            page.BookPageReflesh += new RoutedEventHandler(OnBookPageReflesh);
            page.BookCatalogueReflesh += new RoutedEventHandler(OnBookCatalogueReflesh);
            pagehost.Content = page;
            // Both calls pass bookpath and this PageID; OnOpenBook looks bookpath up again through
            // xmlBookMarkSearchID to choose the starting page.
            bookmarks.xmlBookMarkAdd(bookpath, pagestr.PageID);
            bookmarks.xmlBookMarkModify(bookpath, pagestr.PageID);
        }

        private void OnPrevious(object sender, RoutedEventArgs e)
        {
            // At the front cover (-1) Previous does nothing; from the back cover (Count) it goes
            // to the last page.
            if (pageindex >= 0)
            {
                ShowPage(pageindex - 1);
            }
        }

        private void OnNext(object sender, RoutedEventArgs e)
        {
            // From the back cover this asks for Count + 1, which ShowPage clamps, so the back
            // cover stays.
            ShowPage(pageindex + 1);
        }

        private void OnCatalogueChosen(object sender, SelectionChangedEventArgs e)
        {
            MuLuItem mulu = mululist.SelectedItem as MuLuItem;
            if (mulu != null)
            {
                int index = FindPage(mulu.PageID);
                // Catalogue entries whose PageID matches no page are ignored.
                if (index >= 0)
                {
                    ShowPage(index);
                }
            }
        }

        private void OnAutoTurn(object sender, RoutedEventArgs e)
        {
            if (timer.IsEnabled)
            {
                timer.Stop();
            }
            else
            {
                timer.Start();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Works like Next, and stops itself when it reaches the back cover.
            ShowPage(pageindex + 1);
        }

        /// <summary>
        /// A saved comment changed the page text and its comment length.
        /// </summary>
        private void OnBookPageReflesh(object sender, RoutedEventArgs e)
        {
            PageControl page = (PageControl)e.Source;
            // The event comes from the page in pagehost, so pageindex still points at its entry;
            // storing the text there keeps the comment when the page is shown again.
            pagesstr[pageindex].TxtContent = page.TxtContent;
            pagesstr[pageindex].CommentLength = page.CommentLength;
        }

        private void OnBookCatalogueReflesh(object sender, RoutedEventArgs e)
        {
            PageControl page = (PageControl)e.Source;
            foreach (MuLuItem mulu in textprocess.MuLuPages)
            {
                // Every catalogue entry of the section is updated, so later pages of that section
                // pick up the state in ShowPage.
                if (mulu.SectionID == page.SectionID)
                {
                    mulu.BookMarkState = page.BookMarkState;
                    mulu.BookCommentState = page.BookCommentState;
                }
            }
        }
        #endregion

        #region 设置、收藏夹、帮助
        private void OnSettings(object sender, RoutedEventArgs e)
        {
            SetDate setdate = new SetDate();
            setdate.Owner = this;
            // Only a confirmed dialog changes the fields; they apply to the current page at once
            // and to later pages through ShowPage.
            if (setdate.ShowDialog() == true)
            {
                userchoose = setdate.UserChoose;
                imagepath = setdate.ImagePath;
                thecolor = setdate.TheColor;
                timer.Interval = TimeSpan.FromSeconds(setdate.Interval);
                PageControl page = pagehost.Content as PageControl;
                if (page != null)
                {
                    page.ModifyBackGround(userchoose, imagepath, thecolor);
                    // The font size is read from the settings each time rather than kept in a
                    // field.
                    page.FontSize = XmlProcessClass.GetFontSize();
                }
            }
        }

        private void OnFavorites(object sender, RoutedEventArgs e)
        {
            FavoriteLink favorite = new FavoriteLink();
            favorite.NewWebWindow += new RoutedEventHandler(OnNewWebWindow);
            pagehost.Content = favorite;
        }

        /// <summary>
        /// Opens the link in the web browser: title, this window's handle, address.
        /// </summary>
        private void OnNewWebWindow(object sender, RoutedEventArgs e)
        {
            FavoriteLink favorite = (FavoriteLink)e.Source;
            // The handle is passed as a decimal number; WebBrowserWindow converts it back and
            // makes this window its owner.
            string handle = new WindowInteropHelper(this).Handle.ToString();
            // The title and the address are quoted so spaces inside them stay single arguments,
            // and ZalveZa.exe must sit in this program's base directory.
            Process.Start(AppDomain.CurrentDomain.BaseDirectory + "ZalveZa.exe",
                "\"" + this.Title + "\" " + handle + " \"" + favorite.Url + "\"");
        }

        private void OnHelp(object sender, RoutedEventArgs e)
        {
            pagehost.Content = new Help();
        }

        private void OnNetHelp(object sender, RoutedEventArgs e)
        {
            pagehost.Content = new NetHelp();
        }
        #endregion
    }
}
