/*
 * Shows the saved favorite links at the current page size, and lets the user delete a link or open
 * one. Every change or reload rebinds linksList to a fresh
 * LinksCollect.LoadLinks(LinksCollect.LinkFile) result. A link click stores its address in Url and
 * then raises the bubbling NewWebWindowEvent, so an ancestor element can open it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DravoLio.ThreeDBookPage;

namespace DravoLio
{
    /// <summary>
    /// FavoriteLink.xaml 的交互逻辑
    /// </summary>
    public partial class FavoriteLink : UserControl
    {
        public FavoriteLink()
        {
            InitializeComponent();

            // 获得换页或者最大化最小化后控件本身的大小
            Rect dravoLioRect = DravoLioSize.GetZalveZaRect();
            this.Width = dravoLioRect.Width;
            this.Height = dravoLioRect.Height;
        }

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent NewWebWindowEvent = EventManager.RegisterRoutedEvent(
            "NewWebWindowEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FavoriteLink));

        // 手动增加的自定义打开新窗口事件
        public event RoutedEventHandler NewWebWindow
        {
            add { AddHandler(NewWebWindowEvent, value); }
            remove { RemoveHandler(NewWebWindowEvent, value); }
        }

        // 删除收藏项
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            Button btnCtrl = sender as Button;
            object obj = btnCtrl.CommandParameter; // 传说中的CommandParameter

            // The clicked button's CommandParameter is taken as the bound LinkItem. After that
            // item is deleted from the file, the list is reloaded from disk rather than edited in
            // place.
            LinksCollect.DeleteLink(LinksCollect.LinkFile, obj as LinkItem);

            linksList.DataContext = LinksCollect.LoadLinks(LinksCollect.LinkFile);
        }

        // 载入父控件的时候载入收藏项，以便设置datacontext
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            linksList.DataContext = LinksCollect.LoadLinks(LinksCollect.LinkFile);
        }

        // 重新载入
        private void OnReflesh(object sender, RoutedEventArgs e)
        {
            linksList.DataContext = LinksCollect.LoadLinks(LinksCollect.LinkFile);
        }

        public string Url { get; set; }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            object obj = link.CommandParameter;
            // Url must be set before RaiseEvent, because the event args carry only this control as
            // the source and no address.
            Url = obj as string;
            RoutedEventArgs routedEvt = new RoutedEventArgs(NewWebWindowEvent, this);
            RaiseEvent(routedEvt);
        }
    }
}
