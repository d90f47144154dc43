using System;
using System.Configuration;
using System.Windows;
using System.Net;
using HtmlAgilityPack;
using Fizzler.Systems.HtmlAgilityPack;
using System.Windows.Controls;
namespace DravoLio
{
    /// <summary>
    ///  获取指定网页的HTML
    ///  为方便起见，将网站发布的公告信息也放在这个里面
    /// </summary>
    public static class FetchUrlContent
    {
        /// <summary>
        /// 用于统计登录人数
        /// </summary>
        public static void StatisticsUserCount(string url)
        {
            // The page is requested only so the visit is counted; the parsed document is not used.
            HtmlWeb http = new HtmlWeb();
            http.Load(url);
        }

        /// <summary>
        /// 用于下载公告图片,为异步下载
        /// </summary>
        public static void DownloadAdvImage()
        {
            // The page is fetched synchronously on the calling thread.
            // The setting AdvImageUrl names the ad page; this address stays when it is absent.
            string mainUrl = ConfigurationManager.AppSettings["AdvImageUrl"] ?? "http://www.readerhub.example/advimage.html";
            HtmlWeb http = new HtmlWeb();
            HtmlDocument doc = http.Load(mainUrl);
            HtmlNode root = doc.DocumentNode;
            string userDir = AppDomain.CurrentDomain.BaseDirectory + @"AdvImage\";

            //根据路径是否创建文件夹
            if(!System.IO.Directory.Exists(userDir))
            {
                System.IO.Directory.CreateDirectory(userDir);
            }
            //找到图片的URL，并设置下载

            foreach(HtmlNode dv in root.QuerySelectorAll("div.advimagelist"))
            {   
                HtmlNode imgNode = dv.QuerySelector("img.advimage");
                if (imgNode != null)
                {
                    HtmlAttributeCollection imgAttr = imgNode.Attributes;
                    //获得图片的URL路径和文件名
                    // A relative src is taken from the ad page's address.
                    string url = new Uri(new Uri(mainUrl), imgAttr["src"].Value).AbsoluteUri;
                    // The file name is the text after the last slash: ".../img/banner.png" gives
                    // "banner.png".
                    String filename = url.Substring(url.LastIndexOf("/")+1);
                    string savepath = System.IO.Path.GetFullPath(userDir + filename);
                    // GetFullPath resolves ".." segments, so a name that leads out of the AdvImage
                    // folder is skipped instead of written elsewhere.
                    if (!savepath.StartsWith(System.IO.Path.GetFullPath(userDir), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    //下载图片文件，异步方式
                    DownloadOneImageAsync(url, savepath);                  
                }
            }
        }
        private delegate void DownloadImageAsync(string url, string savepath);
        public static void DownloadOneImageAsync(string url, string savepath)
        {
            DownloadImageAsync da = new DownloadImageAsync(DownloadImage);
            // EndInvoke right after BeginInvoke waits for the download. The caller blocks until
            // the file is saved, and a download exception surfaces here.
            IAsyncResult s = da.BeginInvoke(url, savepath, null, null);
            da.EndInvoke(s);
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="savepath"></param>
        public static void DownloadImage(string url, string savepath)
        {
            // An existing file is never downloaded again, so a picture changed on the site keeps
            // its old copy under the same name.
            if (!System.IO.File.Exists(savepath))
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(new Uri(url), savepath);
                }
            }
        }
    }
}
