/*
 * Turns a full file path bound in WPF into a lowercase book title by keeping the text after the
 * last backslash and dropping a trailing .txt or .cfb; converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace DravoLio
{
    class BookNameConveter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Lowercasing first makes the suffix checks ignore case. A null value throws here.
            string s = ((string)value).ToLower();
            // With no backslash, -1 keeps the whole string: "C:\Books\Tale.TXT" gives "tale".
            int i = s.LastIndexOf("\\");

            //去路径和后缀名
            s = s.Substring(i + 1, s.Length - i - 1);
            // Anything not ending in .txt or .cfb is shown as an empty title.
            if (s.EndsWith(".txt"))
            {
                s = s.Substring(0, s.LastIndexOf(".txt") );
            }
            else if(s.EndsWith(".cfb"))
            {
                s = s.Substring(0,s.LastIndexOf(".cfb") );
            }
            else
                s = "";

            return s;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
