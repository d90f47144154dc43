using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DravoLio.ThreeDBookPage;

namespace ZalveZa
{
    /// <summary>
    /// WebBrowserWindow.xaml 的交互逻辑
    /// Opens App.StartUrl, owned by the host window, painted with the user's page background.
    /// </summary>
    public partial class WebBrowserWindow : Window
    {
        public WebBrowserWindow()
        {
            InitializeComponent();
            if (App.NewTitle != "")
            {
                this.Title = App.NewTitle;
            }
            if (App.DravoLioHandle != "0")
            {
                new WindowInteropHelper(this).Owner = new IntPtr(Convert.ToInt64(App.DravoLioHandle));
            }
            PaintBackground(AppDomain.CurrentDomain.BaseDirectory + "UserInfo.xml");
            if (App.StartUrl != "")
            {
                browser.Navigate(App.StartUrl);
            }
        }

        /// <summary>
        /// The rule of PageControl.ModifyBackGround: 0 a picture under the base directory, 1 the
        /// colour, 2 a picture at the path. Nothing is painted when the settings file is not there.
        /// </summary>
        private void PaintBackground(string userinfo)
        {
            if (!File.Exists(userinfo))
            {
                return;
            }
            string userchoose, r, g, b, imagepath;
            PageBackground.GetPageBackground(userinfo, out userchoose, out r, out g, out b, out imagepath);
            try
            {
                switch (userchoose)
                {
                    case "0":
                        layout.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + imagepath, UriKind.RelativeOrAbsolute)));
                        break;
                    case "1":
                        layout.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(r), Convert.ToByte(g), Convert.ToByte(b)));
                        break;
                    case "2":
                        layout.Background = new ImageBrush(new BitmapImage(new Uri(imagepath, UriKind.RelativeOrAbsolute)));
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the page shown to the favourites that the main program lists.
        /// </summary>
        private void OnAddFavorite(object sender, RoutedEventArgs e)
        {
            if (browser.Source == null)
            {
                return;
            }
            string url = browser.Source.ToString();
            string title = null;
            if (browser.Document != null)
            {
                title = browser.Document.GetType().InvokeMember("title", BindingFlags.GetProperty, null, browser.Document, null) as string;
            }
            if (string.IsNullOrEmpty(title))
            {
                title = url;
            }
            LinksCollect.AddLink(LinksCollect.LinkFile, new LinkItem { Type = "Web", Url = url, Title = title });
        }
    }
}
