/*
 * Code-behind for a user control that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DravoLio.ThreeDBookPage
{
    /// <summary>
    /// NetHelp.xaml 的交互逻辑
    /// </summary>
    public partial class NetHelp : UserControl
    {
        public NetHelp()
        {
            InitializeComponent();
        }
    }
}
