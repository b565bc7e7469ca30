/*
 * Holds a file extension and its small and large icons, all initially null.
 */
using System;
using System.Drawing;

namespace DSS.UtilityLib
  {
  internal class ExtensionIconInfo
    {
    public String extension = null;
    public Icon small = null;
    public Icon large = null;
    }
  }
