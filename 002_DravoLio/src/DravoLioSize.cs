using System.Windows;

namespace DravoLio
{
    /// <summary>
    /// The size of the main window's reading area, kept by the main window whenever that area is
    /// sized, for controls shown in it.
    /// </summary>
    public static class DravoLioSize
    {
        private static Rect zalvezarect = new Rect(0, 0, 0, 0);

        public static Rect GetZalveZaRect()
        {
            return zalvezarect;
        }

        public static void SetZalveZaRect(Rect rect)
        {
            zalvezarect = rect;
        }
    }
}
