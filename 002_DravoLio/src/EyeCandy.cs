/*
 * Defines two attached properties of type ImageSource, Image and FocusImage, that any
 * DependencyObject can carry, for example when set from XAML styles or templates. The static
 * constructor registers both. The paired static Get and Set methods read and write the value on
 * the object passed in, going through GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Media;

namespace DravoLio
{
    public class EyeCandy : DependencyObject
    {
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty FocusImageProperty;

        public static ImageSource GetImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ImageProperty);
        }

        public static ImageSource GetFocusImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(FocusImageProperty);
        }


        public static void SetImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageProperty, value);
        }

        public static void SetFocusImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(FocusImageProperty, value);
        }

        /// <summary>
        /// The registered names "Image" and "FocusImage" must match the Get/Set method names,
        /// because XAML finds attached properties through those static accessors.
        /// </summary>
        static EyeCandy()
        {
            // Both registrations use a null default, so an element with nothing set reads null
            // from GetImage or GetFocusImage. Each property is given its own metadata instance.
            FrameworkPropertyMetadata md = new FrameworkPropertyMetadata(null);
            EyeCandy.ImageProperty =DependencyProperty.RegisterAttached(
                   "Image", typeof(ImageSource), typeof(EyeCandy), md);

            EyeCandy.FocusImageProperty = DependencyProperty.RegisterAttached(
                        "FocusImage", typeof(ImageSource),typeof(EyeCandy),
            new FrameworkPropertyMetadata(null));
        }
    }
}
