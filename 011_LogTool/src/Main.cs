/*
 * Holds a per-component trace switch: GridData pairs a component name with an on/off flag, and
 * GridDataList is a typed collection seeded with thirteen fixed components, all with tracing off.
 * A parameterless delegate type is declared alongside them.
 */
using DSS.GUIResourceLib;
using System.Collections;
using System.Data.OleDb;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Win32;


namespace LogTool
{
    #region GridData
    public class GridData
    {
        #region Private Variables

        string componentName;
        bool traceStatus;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Leaves the name null and the flag false until the properties are set.
        /// </summary>
        public GridData() { ; }

        #endregion

        #region Constructor
        
        public GridData(string component, bool trace)
        {
            componentName = component;
            traceStatus = trace;

            
        }

        #endregion

        #region Property

        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public bool TraceStatus
        {
            get { return traceStatus; }
            set { traceStatus = value; }
        }
      
        #endregion
    }
   
    #endregion
    
    #region GridDataLIst
    /// <summary>
    /// Wraps CollectionBase so callers add and read GridData items directly rather than untyped
    /// objects.
    /// </summary>
    public class GridDataList : CollectionBase
    {
        #region Constructor

        /// <summary>
        /// Rows are added in a fixed order, so an index always maps to the same component: 0 is
        /// "Dictation Module" and 12 is "Update Manager".
        /// </summary>
        public GridDataList()
        {
            GridData gridData = null;
            gridData = new GridData("Dictation Module", false);
            Add(gridData);
            gridData = new GridData("Transcription Module", false);
            Add(gridData);
            gridData = new GridData("Device Detector 4", false);
            Add(gridData);
            gridData = new GridData("Direct Recording Window", false);
            Add(gridData);
            gridData = new GridData("Playback Control Window", false);
            Add(gridData);
            gridData = new GridData("Transcribe Bar", false);
            Add(gridData);
            gridData = new GridData("Device Manager", false);
            Add(gridData);
            gridData = new GridData("Audio Procedure", false);
            Add(gridData);
            gridData = new GridData("Option Manager", false);
            Add(gridData);
            gridData = new GridData("Notification Manager", false);
            Add(gridData);
            gridData = new GridData("Email/FTP", false);
            Add(gridData);
            gridData = new GridData("Licensing", false);
            Add(gridData);
            gridData = new GridData("Update Manager", false);
            Add(gridData);            
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Returns the zero-based position of the new item, so after the constructor the first
        /// extra item gets index 13. Duplicate names are not rejected.
        /// </summary>
        public int Add(GridData gridData)
        {
            return List.Add(gridData);
        }

        #endregion

        #region Property

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
        /// list.
        /// </summary>
        public GridData this[int index]
        {
            get { return (GridData)List[index]; }
            set { List[index] = value; }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Takes no arguments and returns nothing.
    /// </summary>
    public delegate void SendLogAsync();

}
