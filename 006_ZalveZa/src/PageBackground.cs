/*
 * Reads page background settings from an XML file: the user's choice, three color components and
 * an image path, each returned as an unconverted attribute string through out parameters.
 */
using System;
using System.Xml.Linq;
using System.IO;


namespace ZalveZa
{
    public class PageBackground
    {

        public static void GetPageBackground(string filename,out string userchooe,out string colorr,out string colorg ,out string colorb ,out string imagepath)
        {
            // If an expected element or attribute is absent, the chained Element/Attribute calls
            // throw NullReferenceException rather than yielding defaults.
            XElement xe = XElement.Load(filename);
            XElement xi = xe.Element("BookPageBackGround");
            XElement xc = xi.Element("UserChoose");
            userchooe = xc.Attribute("Choose").Value;
            xc = xi.Element("BackColor");
            colorr = xc.Attribute("ColorR").Value;
            colorg = xc.Attribute("ColorG").Value;
            colorb = xc.Attribute("ColorB").Value;
            xc = xi.Element("ImagePath");
            imagepath = xc.Attribute("Path").Value;
        }
    }
}
