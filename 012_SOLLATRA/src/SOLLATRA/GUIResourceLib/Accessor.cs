/*
 * Reads named entries from the assembly's resource manager, using the culture in
 * Resources.Culture, and returns them only when they have the requested type: string, image or
 * icon. A missing entry, or one of another type, gives null rather than an exception.
 */
using System;
using DSS.GUIResourceLib.Properties;

namespace DSS.GUIResourceLib
{
    public class Accessor
    {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private Accessor() { }

        public static string GetString(string name)
        {
            Object obj = DSS.GUIResourceLib.Properties.Resources.ResourceManager.GetObject(name, DSS.GUIResourceLib.Properties.Resources.Culture);

            if (obj == null)
            {
                return null;
            }
            // An entry that exists under this name but holds some other type, such as an image, is
            // handled the same as a missing one.
            if (! ( obj is System.String ) )
            {
                return null;
            }
            return (String) obj;


        }

        public static System.Drawing.Image GetImage(string name)
        {
            Object obj = DSS.GUIResourceLib.Properties.Resources.ResourceManager.GetObject(name, DSS.GUIResourceLib.Properties.Resources.Culture);
            if (obj == null)
            {
                return null;
            }
            if (!(obj is System.Drawing.Image))
            {
                return null;
            }
            return (System.Drawing.Image)obj;

        }

        public static System.Drawing.Icon GetIcon(string name)
        {
            Object obj = DSS.GUIResourceLib.Properties.Resources.ResourceManager.GetObject(name, DSS.GUIResourceLib.Properties.Resources.Culture);
            if (obj == null)
            {
                return null;
            }
            if (!(obj is System.Drawing.Icon))
            {
                return null;
            }
            return (System.Drawing.Icon)obj;


        }

        /// <summary>
        /// Example: "&amp;Open" becomes "Open". A null result passes through, and a string with no
        /// '&amp;' is returned as the same instance.
        /// </summary>
        public static string GetStringReplace(string name)
        {
            string str = GetString(name);
            if (str == null)
            { return str; }
            if (str.IndexOf('&') == -1)
            { return str; }

            //&を削除
            string retStr = str.Replace("&", "");
            return retStr;
        }
    }
    
}
