/*
 * Splits a plain-text book into display pages and a table of contents, or converts the text to an
 * XML book file and pages that file. A heading is a line that matches matchPattern and starts with
 * 第 once trimmed, and each heading becomes a MuLuItem holding a page number. Page fill is measured
 * in layout units: text wraps at lieshu characters per line, each wrapped line costs fontsize +
 * fontheight and each paragraph adds lineheight, and a page holds hangshu units; both limits come
 * from the pixel size given to the constructor or setters. Results go into the shared pagesstr and
 * mulupages collections. TxtToPages and ReadFromCfb start a new pagesstr and clear mulupages
 * before filling them, while ReadFromTxt and ReadFromString called directly append. The XML
 * written by WriteToCfb(filename, savename, bookname, author) is the format ReadFromCfb reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// 文本处理类 处理内容
    /// </summary>
    public class TextProcess
    {
        /// <summary>
        /// Matches 第, then any run of Chinese numerals or ASCII digits, then one of 节章卷部回, as in
        /// 第十二章 or 第3回; the match may sit anywhere in a line, so callers also require the trimmed
        /// line to start with 第.
        /// </summary>
        private static string matchPattern = @"第[零一二三四五六七八九十百千万萬0-9]*[节章卷部回]";
        private string filename ;
        private string bookname;
        private string author;
        private ObservableCollection<PageControl> pages = new ObservableCollection<PageControl>();
        /// <summary>
        /// Shared output of every paging method; TxtToPages and ReadFromCfb replace it with a new
        /// collection, so a caller holding the old reference keeps the old pages.
        /// </summary>
        private ObservableCollection<PageControlClass> pagesstr = new ObservableCollection<PageControlClass>();
        private ObservableCollection<MuLuItem> mulupages = new ObservableCollection<MuLuItem>();
        //标签
        private string labelparagarph = @"<paragarph>";
        private string labelsection = @"<section>";
        /// <summary>
        /// Prefixes for the records WriteToCfb(string) writes: the catalogue marker goes before
        /// heading lines, the paragarph marker before other lines, the comment marker before the
        /// reserved comment space, and labelend is the final string.
        /// </summary>
        private string labelcomment = @"<comment>";
        private string labelcatalogue = @"<catalogue>";
        private string labelend = @"</EOF>";

        /// <summary>
        /// ReadFromCfb reserves room for at least this many comment characters at the end of each
        /// section, even when the comment is shorter.
        /// </summary>
        private int commentlimit = 150;       //书评默认字数、
        /// <summary>
        /// WriteToCfb(string) writes this many spaces after each comment marker as fixed room for a
        /// comment.
        /// </summary>
        private int maxcomment = 500;       //书评最大长度

        /// <summary>
        /// Page height in layout units, not a line count; the constructor replaces this default
        /// with the pixel height minus jiange.
        /// </summary>
        private int hangshu = 30; //多少行     默认30
        /// <summary>
        /// Characters per wrapped line; the constructor and BookPage_Width set it to the pixel
        /// width / 16.
        /// </summary>
        private int lieshu = 30;  //多少字      默认30      
        /// <summary>
        /// Each wrapped line costs fontsize + fontheight = 20 units and each paragraph adds
        /// lineheight = 5, so a 3-line paragraph costs 65.
        /// </summary>
        private int lineheight = 5;
        private int fontsize = 15;
        private int fontheight = 5;
        /// <summary>
        /// Margin subtracted from the page height, so a 650-pixel page gives hangshu 600.
        /// </summary>
        private int jiange = 50;

        /// <summary>
        /// ReadFromTxt cuts heading names to this many characters for directory entries.
        /// </summary>
        private int mulumaxnum = 20;  //目录中显示的节名称最大值

        /// <summary>
        /// 正则表达式
        /// </summary>
        Regex regex = new Regex(matchPattern);

        /// <summary>
        /// 构造函数 初始化pages  filename
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pages"></param>
        public TextProcess(string filename,int bookwidth,int bookheight)
        {
            this.filename = filename;
            // Example: a 480 x 650 page gives lieshu 30 and hangshu 600, which fits 23 one-line
            // paragraphs (1 + 23 * 25 = 576; a 24th would reach 601).
            hangshu = bookheight - jiange;
            lieshu = bookwidth / 16;
        }

        public int BookPage_Width
        {
            // Only a setter exists; a change affects later paging calls, not pages already
            // produced.
            set { lieshu = value / 16; }
        }

        public int BookPage_Height
        {
            set { hangshu = value - jiange; }
        }
        /// <summary>
        /// 获取或设置文件名
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set
            {
                filename = value;
            }
        }

        /// <summary>
        /// 获取书名
        /// </summary>
        public string BookName
        {
            // Filled only by ReadFromCfb from the Book element's BookName attribute, and null
            // until then.
            get { return bookname; }
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            // Filled only by ReadFromCfb from the root's Author attribute.
            get { return author; }
        }

        /// <summary>
        /// 目录
        /// </summary>
        public ObservableCollection<MuLuItem> MuLuPages
        {
            get { return mulupages; }
        }

        /// <summary>
        /// 分页结果
        /// </summary>
        public ObservableCollection<PageControl> Pages
        {
            get { return pages; }

        }

        public ObservableCollection<PageControlClass> PagesStr
        {
            get { return pagesstr; }
        }

        /// <summary>
        /// 读取文本文件  转换成 分页控件
        /// </summary>
        /// <returns></returns>
        #region TxtToPages
        public ObservableCollection<PageControlClass> TxtToPages()
        {
            // A missing file leaves both collections untouched and returns the current pagesstr.
            if (File.Exists(filename))
            {
                // Decoded with Encoding.Default, so the text file has to use that encoding for its
                // CJK characters to read correctly.
                FileStream fs = new FileStream(filename, FileMode.OpenOrCreate);
                StreamReader sr = new StreamReader(fs, Encoding.Default);
                if (pagesstr.Count > 0)
                {
                    pages.Clear();
                }
                if (mulupages.Count > 0)
                {
                    mulupages.Clear();
                }
                // A new collection, so a caller that kept the previous one still holds the
                // previous pages.
                pagesstr = new ObservableCollection<PageControlClass>();
                ReadFromTxt(sr);
                fs.Close();
                fs.Dispose();
            }
            return pagesstr;
        }
        #endregion


        /// <summary>
        /// 从txt读取文件 将文件转换成pagecontrol对象
        /// </summary>
        /// <param name="m_streamReader"></param>
        /// <returns></returns>
        #region ReadFromTxt
        public ObservableCollection<PageControlClass> ReadFromTxt(StreamReader m_streamReader)
        {
            // Reads the stream line by line and appends one PageControlClass per page to pagesstr;
            // section carries text that didn't fit on the previous page into the next one.
            String paragarph = null;  //段落
            string section = null;    //一节 也可称为一页
            // The first page gets this mark; later pages get TxtSectionMiddle, and a page cut
            // short by a heading gets SectionEnd.
            string sectionmark = "SectionMiddle";
            // Heading text stored on each page: the chapter current when that page began, empty
            // before the first heading.
            string bookstate = "";
            // Default entry for text before the first heading; it is never added to mulupages.
            MuLuItem mulu = new MuLuItem("序", "0");
            // Full-width space used as the paragraph indent; normalized paragraphs start with two
            // of them.
            string indent = "　";
            int count = 0;  //记录这一节放了几行字   
            int pagecount = 1;  //从第一页开始
            // Counts headings, not lines, and the running total is stored on every page.
            int linecount = 0;
            while (!m_streamReader.EndOfStream)  //不满一页时可直接关闭循环
            {
                paragarph = section;

                // count is the height used on this page, and it starts at 1 for every page.
                count = 1;
                if (paragarph != null)  //在第一次循环的时候  只是将串赋值为空
                {
                    // Cost of the carried text uses Length / lieshu + 1 lines, so 60 characters at
                    // lieshu 30 count as 3 lines.
                    count += (paragarph.Length / lieshu + 1) * (fontsize + fontheight) + lineheight;  //字符长度/每行字数=行数
                    if (count >= hangshu)//截取paragarph与force进行组合构建section
                    {
                        // When the carried text alone overflows the page, the page keeps as many
                        // whole lines as it holds, hangshu / 20 * lieshu characters (600 / 20 * 30
                        // = 900), and the rest stays in section.
                        int jietu = hangshu / (fontsize + fontheight) * lieshu;
                        paragarph = section.Substring(0, jietu < section.Length ? jietu : section.Length);
                        if (jietu < section.Length)
                        {
                            section = section.Substring(jietu, section.Length - jietu);
                        }
                        else
                        {
                            section = "" ;
                        }
                        
                    }
                }

                // Fills the page until its height is exceeded or the file ends; the loop is
                // skipped when the carried text already overflows.
                while (count <= hangshu && m_streamReader.EndOfStream == false)
                {

                    section = m_streamReader.ReadLine();
                    
                    // Empty lines are dropped without adding any cost.
                    if (!string.IsNullOrEmpty(section))
                    {
                        // The regex can match mid-line, so a line counts as a heading only if it
                        // starts with 第 after trimming.
                        if (regex.IsMatch(section))
                        {
                            section = section.TrimStart();
                            if (section.StartsWith("第"))
                            {
                                // A heading found after content ends the page: its entry points to
                                // the next page, and the heading stays in section with a newline
                                // so it opens that page.
                                if (count != 1)
                                {
                                    section = section.TrimStart();
                                    mulu = new MuLuItem(section.Substring(0, section.Length < mulumaxnum ? section.Length : mulumaxnum), (pagecount + 1).ToString());
                                    mulupages.Add(mulu);
                                    section += "\n";
                                    sectionmark = "SectionEnd";
                                    linecount++;
                                    break;
                                }
                                else
                                {
                                    // A heading at the top of a page is listed with this page's
                                    // number and becomes this page's bookstate.
                                    mulu = new MuLuItem(section.Substring(0, section.Length < mulumaxnum ? section.Length : mulumaxnum), pagecount.ToString());
                                    mulupages.Add(mulu);
                                    bookstate = mulu.MuLuContent;
                                    linecount++;
                                }
                            }
                        }
                        // A line that already starts with two full-width spaces stays as it is,
                        // one leading space gets a second, and any other line is trimmed
                        // (TrimStart also removes full-width spaces) and given two.
                        if (!section.StartsWith(indent + indent))
                        {
                            if (section.StartsWith(indent))
                            {
                                section = indent + section;
                            }
                            else
                            {
                                section = section.TrimStart();
                                section = indent + indent + section;
                            }
                        }
                        // Lines needed is (Length - 1) / lieshu + 1, so at lieshu 30 a
                        // 30-character line takes one line and 31 characters take two.
                        int linenum = ((section.Length - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;
                        count += linenum;
                        if (count <= hangshu)
                        {
                            paragarph += section;
                            paragarph += "\n";
                            section = null;
                        }
                        else
                        {
                            // Space left before this paragraph, minus lineheight, in whole 20-unit
                            // lines times lieshu. Example: hangshu 600 with 541 used, a
                            // 100-character paragraph costs 85 and reaches 626; (600 - 626 + 85 -
                            // 5) / 20 = 2 lines, so 60 characters stay here and 40 plus a newline
                            // carry over.
                            int jietu = ((hangshu - count + linenum - lineheight) / (fontsize + fontheight)) * lieshu;
                            paragarph += section.Substring(0, jietu);
                            section = section.Substring(jietu, section.Length - jietu) + "\n";
                        }
                        
                    }
                }
                // Each page records its number, its mark, the heading current when it began, and
                // the heading count so far.
                pagesstr.Add(new PageControlClass(paragarph, pagecount.ToString(), sectionmark, bookstate, linecount.ToString()));
                // Pages after this one show the heading found most recently.
                bookstate = mulu.MuLuContent;
                sectionmark = "TxtSectionMiddle";
                pagecount++;
            }

            // Text still carried over when the file ends makes the last page.
            if (!string.IsNullOrEmpty(section))
            {
                pagesstr.Add(new PageControlClass(section, pagecount.ToString(), "TxtSectionEnd", mulu.MuLuContent, linecount.ToString()));
            }

            return pagesstr;
        }
        #endregion       

        /// <summary>
        /// 从字符串读取内容并进行分页
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        #region ReadFromString
        public ObservableCollection<PageControlClass> ReadFromString(StringBuilder content)
        {
            // Width becomes a byte count here, because line length is measured with
            // Encoding.Default, where a CJK character may take 2 bytes. The field keeps its value.
            int lieshu = this.lieshu * 2;
            // Pages text held in memory: it finds no headings, gives pages an empty page number,
            // and appends to pagesstr without clearing it.
            string paragarph = null;
            string section = null;
            string bookstate = "";
            MuLuItem mulu = new MuLuItem("序", "0");
            string indent = "　";
            int linenum = 0;
            int count = 1;
            int bytecount = 0;
            StringReader sr = new StringReader(content.ToString());
            while (true)
            {
                // section still holds the rest of a split line here, so a new line is read only
                // once it is used up; null from ReadLine ends the loop.
                if (section == null)
                {
                    section = sr.ReadLine();
                }
                if (section == null)
                {
                    break;
                }
                // Unlike ReadFromTxt, empty lines are kept and indented, and the rest of a split
                // line is indented again as a new paragraph on the next page.
                if (!section.StartsWith(indent + indent))
                {
                    if (section.StartsWith(indent))
                    {
                        section = indent + section;
                    }
                    else
                    {
                        section = section.TrimStart();
                        section = indent + indent + section;
                    }
                }
                bytecount = Encoding.Default.GetByteCount(section);
                // Width is counted in bytes against the doubled limit: at lieshu 30 (60 bytes), an
                // 84-byte line needs 83 / 60 + 1 = 2 lines and costs 2 * 20 + 5 = 45.
                linenum = ((bytecount - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;
                count += linenum;
                if (count < hangshu)
                {
                    paragarph += section;
                    paragarph += "\n";
                    section = null;
                }
                else if (count == hangshu)
                {
                    // An exactly full page takes the paragraph without a trailing newline, and the
                    // next page starts again at count 1.
                    paragarph += section;
                    pagesstr.Add(new PageControlClass(paragarph, "", PageState.WebSectionMiddle.ToString(), bookstate, ""));
                    section = null;
                    paragarph = null;
                    count = 1;
                }
                else
                {
                    // Whole lines left are turned back into characters with lieshu / 2, because
                    // Substring counts characters. Example: 600 high with 561 used, a 45-unit line
                    // reaches 606; (600 - 606 + 45 - 5) / 20 = 1 line, so 30 characters stay and
                    // the rest waits in section.
                    int jietu = (hangshu - count + linenum - lineheight) / (fontsize + fontheight) * (lieshu / 2);
                    paragarph += section.Substring(0, jietu);
                    section = section.Substring(jietu, section.Length - jietu);
                    pagesstr.Add(new PageControlClass(paragarph, "", PageState.WebSectionMiddle.ToString(), bookstate, ""));
                    count = 1;
                    paragarph = null;
                }
            }

            // A partly filled last page is marked WebSectionEnd; when the text ends exactly on a
            // full page, no end-marked page is added.
            if (paragarph != null)
            {
                pagesstr.Add(new PageControlClass(paragarph, "", PageState.WebSectionEnd.ToString(), bookstate, ""));
            }

            return pagesstr;
        }
        #endregion

        /// <summary>
        /// 写入自定义格式
        ///  自定义格式必须以</EOF>结尾
        ///  <paragarph>article  文章
        ///  <section>name 这是内容 章节名
        ///  <comment>sectioncomment  简短见解或概括
        /// </summary>
        /// <param name="savename"></param>
        /// <returns></returns>
        #region WriteToCfb
        public void WriteToCfb(string savename)
        {
            // FileMode.Create truncates savename, so a missing source file leaves an empty output
            // file.
            FileStream msave = new FileStream(savename, FileMode.Create);
            // BinaryWriter.Write(string) prefixes each string with its byte length as a 7-bit
            // encoded integer, so the records read back with BinaryReader.ReadString.
            BinaryWriter bwrite = new BinaryWriter(msave, Encoding.Default);
            //存储整篇文章的大小
            long pageord = 0;     //再进一页
            long paragarph = 0;
            bool flag = false;
            // Placeholder of maxcomment spaces that follows each comment marker.
            string comment = new string(' ',maxcomment);
            int count = 0;

            if (File.Exists(filename))
            {
                //分章节处理
                FileStream rfile = new FileStream(filename, FileMode.OpenOrCreate);
                StreamReader rwftxt = new StreamReader(rfile, Encoding.Default);
                while (!rwftxt.EndOfStream)
                {
                    string section = rwftxt.ReadLine();

                    if (!string.IsNullOrEmpty(section))
                    {
                        if (regex.IsMatch(section) && section.TrimStart().StartsWith("第"))
                        {
                            section = section.TrimStart();
                            section = labelcatalogue + section;
                            paragarph = Encoding.Default.GetByteCount(section);
                            flag = true;
                            count++;
                        }
                        else
                        {
                            section = labelparagarph + section;
                            paragarph += Encoding.Default.GetByteCount(section);
                            flag = false;
                        }
                        // From the second heading on, a comment record is written just before the
                        // heading, after the previous heading's lines; no such record follows the
                        // last heading's lines.
                        if (flag && count >= 2)
                        {
                            bwrite.Write(labelcomment + comment);
                        }

                        pageord += Encoding.Default.GetByteCount(section);
                        bwrite.Write(section);
                        if (flag)
                        {
                            // Every heading record is followed by a 4-byte integer 0.
                            bwrite.Write(0);
                        }
                    }
                }
                // The end marker is written only when the source file exists.
                bwrite.Write(labelend);
                bwrite.Flush();

                rfile.Close();

            }

            msave.Close();
        }
        #endregion

        /// <summary>
        /// 从cfb文件中读取文件并进行分页
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        #region ReadFromCfb
        public bool ReadFromCfb(string filename)
        {
            // Reads the path passed in, not the FileName field, as XML from WriteToCfb(filename,
            // savename, bookname, author); a missing file returns false and changes nothing.
            if (File.Exists(filename))
            {
                if (pagesstr.Count > 0)
                {
                    pages.Clear();
                }
                if (mulupages.Count > 0)
                {
                    mulupages.Clear();
                }
                pagesstr = new ObservableCollection<PageControlClass>();
                // The root needs Author and BookName, and every Section needs SectionComment,
                // SectionName, SectionMark and SectionID, or .Value throws NullReferenceException.
                XElement xe = XElement.Load(filename);
                author = xe.Attribute("Author").Value;
                bookname = xe.Attribute("BookName").Value;
                IEnumerable<XElement> Sections = from e in xe.Elements("Section")
                                                 select e;
                MuLuItem mulu;
                string paragarph = null;
                string section = null;
                string sectioncomment = null;
                string temp = null;
                //判断是否为序
                string commentdefault = "太史公曰：";
                int count = 0;
                int pagecount = 1;
                foreach (XElement s in Sections)
                {
                    sectioncomment = s.Attribute("SectionComment").Value;
                    // The entry gets one of two status texts: the first while the comment still
                    // equals the default WriteToCfb writes, the second once it differs.
                    if (sectioncomment == commentdefault)
                    {
                        mulu = new MuLuItem(s.Attribute("SectionName").Value, pagecount.ToString(), s.Attribute("SectionMark").Value, "无书评", s.Attribute("SectionID").Value);
                    }
                    else
                    {
                        mulu = new MuLuItem(s.Attribute("SectionName").Value, pagecount.ToString(), s.Attribute("SectionMark").Value, "有书评", s.Attribute("SectionID").Value);
                    }
                    mulupages.Add(mulu);
                    

                    //每一章节都要计算章节的总行数   判断与下一章节是否能放在一个页面中
                    string id = s.Attribute("SectionID").Value;
                    IEnumerable<XElement> Contents = from e in s.Elements("SectionContent")
                                                     select e;
                    // Each section starts on a fresh page, because linecount, the height used on
                    // the current page, is reset here.
                    int linecount = 0;
                    paragarph = null;
                    section = null;
                    temp = null;
                    int linenum = 0;
                    
                    int pagechars = 0;
                    foreach (XElement p in Contents)
                    {
                        section = p.Attribute("Paragarph").Value;

                        // The cost is measured on this paragraph alone, before temp, the leftover
                        // from a split, is prepended.
                        linenum = ((section.Length - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;
                        section = temp + section;
                        linecount += linenum;
                        if (linecount <= hangshu)
                        {
                            paragarph += section;
                            paragarph += "\n";
                            section = null;
                            temp = null;
                        }
                        else
                        {
                            // Fills the current page with as many whole lines as fit, using the
                            // same formula as ReadFromTxt, and closes it with mark SectionMiddle.
                            pagechars = (((hangshu - linecount + linenum - lineheight) / (fontsize + fontheight)) * lieshu);  //计算一页能放多少字 
                            paragarph += section.Substring(0, pagechars);
                            pagesstr.Add(new PageControlClass(paragarph, pagecount.ToString(), "SectionMiddle", mulu.MuLuContent, id));
                            section = section.Substring(pagechars, section.Length - pagechars) + "\n";
                            paragarph = null;
                            linecount = 0;
                            pagecount++;
                            linenum = ((section.Length - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;
                            linecount += linenum;
                            // A leftover still taller than a page is cut into full pages; here
                            // linecount equals linenum, so each cut holds (hangshu - 5) / 20 *
                            // lieshu characters, 29 * 30 = 870 at hangshu 600.
                            while (linecount > hangshu)
                            {
                                pagechars = (((hangshu - linecount + linenum - lineheight) / (fontsize + fontheight)) * lieshu);  //计算一页能放多少字 
                                paragarph = section.Substring(0, pagechars);
                                section = section.Substring(pagechars, section.Length - pagechars) + "\n";
                                pagesstr.Add(new PageControlClass(paragarph, pagecount.ToString(), "CfbSectionMiddle", mulu.MuLuContent, id));
                                pagecount++;
                                linecount = 0;
                                linenum = ((section.Length - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;
                                linecount += linenum;
                            }
                            
                            paragarph = null;
                            // The last piece, already charged to linecount, waits in temp to open
                            // the next paragraph or the section's final page.
                            temp = section;
                            section = null;
                        }

                    }
                    // temp is null when the last paragraph fit, and appending null adds nothing.
                    paragarph += temp;
                    paragarph += "\n";

                    sectioncomment = s.Attribute("SectionComment").Value;
                    section = paragarph + sectioncomment;

                    // The comment is charged at least commentlimit characters: at lieshu 30 a
                    // 40-character comment counts as 150, so 149 / 30 + 1 = 5 lines and 5 * 20 + 5
                    // = 105 units.
                    count = sectioncomment.Length > commentlimit ? sectioncomment.Length : commentlimit;

                    
                    linenum = ((count - 1) / lieshu + 1) * (fontsize + fontheight) + lineheight;  //计算一页能放多少行
                    linecount += linenum;
                    // With no room left for the comment, the text gets its own page and the
                    // comment a separate CfbSectionEnd page; otherwise both share one
                    // CfbSectionEnd page, and the comment length goes in as the last argument.
                    if (linecount > hangshu)
                    {
                        pagesstr.Add(new PageControlClass(paragarph, pagecount.ToString(), "CfbSectionMiddle", mulu.MuLuContent, id));
                        pagecount++;
                        pagesstr.Add(new PageControlClass(sectioncomment, pagecount.ToString(), "CfbSectionEnd", mulu.MuLuContent, id, sectioncomment.Length));
                        pagecount++;
                    }
                    else
                    {
                        
                        pagesstr.Add(new PageControlClass(section, pagecount.ToString(), "CfbSectionEnd", mulu.MuLuContent, id, sectioncomment.Length));
                        pagecount++;
                    }
                    
                }

                return true;

            }
            return false;
        }
        #endregion


        /// <summary>
        /// 从文件中读取文件并写入cfb格式
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="savename"></param>
        #region WriteToCfbFile                    
        public bool WriteToCfb(string filename, string savename, string bookname, string author)
        {
            // Builds an XML book: a Book root with the given name, the author and a fixed
            // Compendium text, then one Section per heading, with each non-empty line stored as a
            // SectionContent element.
            string compendium = "图书简介:";
            string commentdefault = "太史公曰：";
            string section = "序";
            string paragarph;
            int id = 0;
         
            XDocument xDoc = new XDocument(
                      new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("Book",
                    new XAttribute("BookName", bookname),
                    new XAttribute("Compendium", compendium),
                    new XAttribute("Author", author)
                           )
            );
            XElement root = xDoc.Element("Book");
            // The first section, ID 0 and named 序, is created before reading, so text before the
            // first heading lands in it; it is saved even when the source file is missing.
            XElement sectionelement = new XElement("Section",
                                new XAttribute("SectionName", section),
                                new XAttribute("SectionID", (id++).ToString()),
                                new XAttribute("SectionMark", "无拾忆"),
                                new XAttribute("SectionComment", commentdefault)
                            );
            root.Add(sectionelement);
            if (File.Exists(filename))
            {
                FileStream fs = new FileStream(filename, FileMode.OpenOrCreate);
                StreamReader sr = new StreamReader(fs, Encoding.Default);
                string indent = "　";
                while (!sr.EndOfStream)
                {
                    paragarph = sr.ReadLine();
                    if (!string.IsNullOrEmpty(paragarph))
                    {
                        if (regex.IsMatch(paragarph))
                        {
                            paragarph = paragarph.TrimStart();
                            if (paragarph.StartsWith("第"))
                            {
                                // A heading starts a new Section with the next ID and the same
                                // default mark and comment, and is also stored as that section's
                                // first SectionContent.
                                section = paragarph;
                                sectionelement = new XElement("Section",
                                    new XAttribute("SectionName", section),
                                    new XAttribute("SectionID", (id++).ToString()),
                                    new XAttribute("SectionMark", "无拾忆"),
                                    new XAttribute("SectionComment", commentdefault)
                                );
                                root.Add(sectionelement);
                            }
                        }

                        // Paragraphs get the same two full-width-space indent as the paging
                        // methods, so ReadFromCfb pages them as written.
                        if (!paragarph.StartsWith(indent + indent))
                        {
                            if (paragarph.StartsWith(indent))
                            {
                                paragarph = indent + paragarph;
                            }
                            else
                            {
                                paragarph = paragarph.TrimStart();
                                paragarph = indent + indent + paragarph;
                            }
                        }
                        XElement pa = new XElement("SectionContent",
                                new XAttribute("Paragarph", paragarph)
                            );
                        sectionelement.Add(pa);
                        paragarph = null;
                    }
                }
                fs.Close();
                fs.Dispose();
                // The document is saved either way; the return value only reports whether the
                // source file existed.
                xDoc.Save(savename);
                return true;
            }
            else {
                xDoc.Save(savename);
                return false;
            }

        }
        #endregion



        /// <summary>
        /// 测试代码 
        /// </summary>
        public void WriteToCfb()
        {
            // Writes a 4-byte 15 and two length-prefixed strings to test.cfb with a BinaryWriter,
            // then plain text through a StreamWriter on the same stream; closing bwrite closes the
            // file.
            string savename = "test.cfb";
            FileStream msave = new FileStream(savename, FileMode.Create);
            StreamWriter mswrite = new StreamWriter(msave, Encoding.Default);
            BinaryWriter bwrite = new BinaryWriter(msave, Encoding.Default);

            bwrite.Write(15);
            bwrite.Write("test3");
            bwrite.Write("测试");
            mswrite.Write("test");
            mswrite.WriteLine("test2");
            mswrite.Flush();

            bwrite.Close();
            FileStream rfile = new FileStream(savename, FileMode.OpenOrCreate);
            // Reopens the file, skips the 4-byte integer, reads the first length-prefixed string,
            // and writes it back with str appended from the stream position the read left.
            rfile.Seek(4, SeekOrigin.Begin);
            BinaryReader mstest = new BinaryReader(rfile, Encoding.Default);
            StreamWriter sw = new StreamWriter(rfile, Encoding.Default);

            string test2 = mstest.ReadString();
            sw.Write(test2 + "str");
            sw.Flush();
            rfile.Close();

        }
    }

}
