/*
 * A settings dialog for the auto page-turn interval, the page background and the font size, which
 * are stored in UserInfo.xml through XmlProcessClass. Window_Loaded reads the saved values into
 * the fields and shows them in the radio buttons, slider, highlight rectangles and font list. The
 * click and check handlers then change the fields, and OnOk writes them all back and sets
 * DialogResult to true. The background is kept as userchoose together with either thecolor or
 * imagepath.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DravoLio
{
    /// <summary>
    /// setDate.xaml 的交互逻辑
    /// </summary>
    public partial class SetDate : Window
    {
        /// <summary>
        /// Tracks whether OnMax last maximized the window. It starts false, so the first click
        /// maximizes.
        /// </summary>
        bool ifmax;
        
        //自动翻页时间
        private int interval;
        public int Interval
        {
            get { return interval; }
        }
        // 背景色
        private Color thecolor;
        public Color TheColor // 给属性便于外部调用
        {
            get { return thecolor; }
        }
        // 背景图片路径
        private string imagepath;
        public string ImagePath
        {
            get { return imagepath; }
        }
        // 用户选择背景：预设图片（0）、单色（1）或自定义图片（2）
        private byte userchoose;
        public byte UserChoose
        {
            get { return userchoose; }
        }
        // 用户选择背景路径，为了最后自定义图片标红

        private string chooseimagepath;
        /// <summary>
        /// Sets a dark grey (34, 34, 34) background and a default image path. Window_Loaded
        /// replaces both with the values saved in UserInfo.xml.
        /// </summary>
        public SetDate()
        {
            thecolor = Color.FromRgb(34, 34, 34);
            imagepath = @"Image\pagebackground.png";
            InitializeComponent();
        }

        // 选择背景颜色
        private void OnChooseFirstColor(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // 设置颜色框为所选颜色
                firstbrush.Color = System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
                // Alpha is copied here, but OnOk saves only R, G and B, and Window_Loaded rebuilds
                // the colour with FromRgb, so a transparent choice comes back opaque.
                this.thecolor = System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            }
        }
        // 选择背景图片
        private void OnChooseImage(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = "JPEG|*.jpg|PNG|*.png|BMP|*.bmp";
            if (fileDialog.ShowDialog() == true)
            {
                // FileName is a full path, so new Uri(imagepath) needs no UriKind. The path is
                // also kept in chooseimagepath so that backima3_MouseDown can restore it after a
                // preset has been clicked.
                imagepath = fileDialog.FileName;
                BitmapImage bitmap = new BitmapImage(new Uri(imagepath));
                this.backima3.Source = bitmap;
                userchoose = 2;
                chooseimagepath = imagepath;
                backrec1.Visibility = Visibility.Hidden;
                backrec2.Visibility = Visibility.Hidden;
                backrec3.Visibility = Visibility.Visible;
            }
        }
        // 改变间隔时间的滑轮事件
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel notch moves the slider by exactly 1, whatever the size of Delta, and the
            // slider keeps the value within its own range.
            if (e.Delta > 0)
            {
                intervaltime.Value += 1;
            }
            if (e.Delta < 0)
            {
                intervaltime.Value -= 1;

            }

        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // Parses the typed interval first, so the interval saved below comes from autotime and
            // not from the slider.
            SetTime();

            // 保存设置后关闭窗口
            string fonSizeStr = "15";
            // Falls back to 15 when no size is selected. Otherwise the selected item's text, such
            // as 18, is saved as it is.
            if (fonSizeBox.SelectedItem != null)
                fonSizeStr = (fonSizeBox.SelectedItem as ComboBoxItem).Content.ToString();

            XmlProcessClass xp = new XmlProcessClass("UserInfo.xml", " ");
            xp.xmlModifyUserInfo(this.interval.ToString(), this.userchoose.ToString(), this.thecolor.R.ToString(), this.thecolor.G.ToString(), this.thecolor.B.ToString(), this.imagepath, fonSizeStr);
            // Setting DialogResult closes the dialog and makes ShowDialog return true to the
            // caller.
            DialogResult = true;
        }

        private void OnExit(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        // 根据提供的时间调整自动翻页间隔
        private void SetTime()
        {
            try
            {
                // If the entry is not a number or is out of range, the box is cleared and interval
                // keeps its previous value, for example the one read in Window_Loaded.
                interval = Convert.ToInt32(autotime.Text);

            }
            catch
            {
                autotime.Text = "";
            }

        }
        // 窗体载入时执行
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            XmlProcessClass xp = new XmlProcessClass("UserInfo.xml", " ");
            string timeinterval, changebackground, r, g, b, backimagepath, fonsize;
            xp.xmlSearchUserInfo(out timeinterval, out changebackground, out r, out g, out b, out backimagepath, out fonsize);
            this.interval = Convert.ToInt32(timeinterval);
            this.userchoose = Convert.ToByte(changebackground);
            this.thecolor = Color.FromRgb(Convert.ToByte(r), Convert.ToByte(g), Convert.ToByte(b));
            this.imagepath = backimagepath;
            // Both the current and the custom image path start from the saved path, so clicking
            // the third preview later restores it.
            this.chooseimagepath = backimagepath;
            // A saved choice of 0 (preset picture) checks neither radio button. Checking one here
            // also runs its Checked handler, which sets userchoose to the same value.
            switch (changebackground)
            {
                case "1":
                    this.chooseonecolor.IsChecked = true;
                    break;
                case "2":
                    this.chooseimage.IsChecked = true;
                    break;

            }

            this.intervaltime.Value = Convert.ToInt32(timeinterval);//滑动条设置值

            // The highlight is chosen from the file name. A path ending in one of the two preset
            // names marks that preset, and any other path is treated as a custom picture in the
            // third slot.
            if (backimagepath.EndsWith(@"pagebackground1.png"))
            {
                this.backrec1.Visibility = Visibility.Visible;
            }
            else if (backimagepath.EndsWith(@"pagebackground2.jpg"))
            {
                this.backrec2.Visibility = Visibility.Visible;

            }
            else
            {
                try
                {

                    // If the file can't be loaded, the third preview stays empty but is still
                    // marked as selected.
                    BitmapImage bitmap = new BitmapImage(new Uri(backimagepath, UriKind.RelativeOrAbsolute));
                    this.backima3.Source = bitmap;
                }
                catch
                {
                }
                backrec3.Visibility = Visibility.Visible;

            }
            //设置字体大小
            this.fonSizeBox.SelectedIndex = Convert.ToInt32(fonsize) - 15;
        }

        /// <summary>
        /// Lets the window be dragged by holding the left button while the mouse moves over the
        /// title bar.
        /// </summary>
        private void TitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void chooseonecolor_Checked(object sender, RoutedEventArgs e)
        {
            // Single-colour mode enables the colour controls and disables the image button, and
            // chooseimage_Checked does the reverse.
            userchoose = 1;
            choose_firstcolor.IsEnabled = true;
            firstbutton.IsEnabled = true;
            choose_image.IsEnabled = false;
        }

        private void chooseimage_Checked(object sender, RoutedEventArgs e)
        {
            userchoose = 2;
            choose_firstcolor.IsEnabled = false;
            firstbutton.IsEnabled = false;
            choose_image.IsEnabled = true;
        }

        private void OnMin(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void OnMax(object sender, RoutedEventArgs e)
        {
            ifmax = !ifmax;
            if (ifmax) this.WindowState = WindowState.Maximized;
            else this.WindowState = WindowState.Normal;

        }

        private void backima1_MouseDown(object sender, MouseButtonEventArgs e)
        {

            backrec1.Visibility = Visibility.Visible;

            backrec2.Visibility = Visibility.Hidden;
            backrec3.Visibility = Visibility.Hidden;
            // Window_Loaded recognises these relative preset paths by their endings when it
            // restores the highlight.
            imagepath = @"Image\pagebackground1.png";
            userchoose = 0;
        }

        private void backima2_MouseDown(object sender, MouseButtonEventArgs e)
        {

            backrec1.Visibility = Visibility.Hidden;
            backrec2.Visibility = Visibility.Visible;
            backrec3.Visibility = Visibility.Hidden;
            imagepath = @"Image\pagebackground2.jpg";
            userchoose = 0;
        }

        private void backima3_MouseDown(object sender, MouseButtonEventArgs e)
        {

            backrec1.Visibility = Visibility.Hidden;
            backrec2.Visibility = Visibility.Hidden;
            backrec3.Visibility = Visibility.Visible;
            // Restores the last custom picture: either the one picked in OnChooseImage or the
            // saved path loaded at startup.
            imagepath = chooseimagepath;
            userchoose = 2;


        }

    }
}
