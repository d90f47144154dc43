/*
 * Copies up to three positional startup arguments into public static fields that other code reads
 * later; any argument not supplied leaves its field at the default.
 */
using System.Windows;

namespace ZalveZa
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string StartUrl = "";
        public static string NewTitle = "";
        public static string DravoLioHandle = "0";
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length >= 1)
            {
                NewTitle = e.Args[0];
                if (e.Args.Length >= 2)
                {
                    // Kept as text; with only one argument it stays "0".
                    DravoLioHandle = e.Args[1];
                }
                if (e.Args.Length >= 3)
                {
                    StartUrl = e.Args[2];
                }
            }
        }
    }
}
