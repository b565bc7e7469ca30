/*
 * Holds the settings for one routing folder (a path, a password and an encryption flag) as plain
 * properties, and pairs a transfer error kind with a file name in a small internal record. Neither
 * type does any I/O; other code sets and reads their values.
 */
using System.IO;
using DSS.DSSLogger;
using DSS.Mail;

namespace DSS.TransferOperationLib
{
    /// <summary>Store Routing information to using mail settings.</summary>
    public class RoutingFolder
    {
        #region Properties
        /// <summary>The folder path.</summary>
        private string folderPath = string.Empty;
        /// <summary>The password.</summary>
        private string password = string.Empty;
        /// <summary>The encryption flag.</summary>
        private bool encryption = false;

        /// <summary>
        /// Path to folder
        /// </summary>
        public string Path
        {
            get { return this.folderPath; }
            // Null is stored as an empty string, so Path never returns null; Password below
            // follows the same rule.
            set { this.folderPath = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// Encryption enabled/disabled
        /// </summary>
        public bool Encryption
        {
            get { return this.encryption; }
            set { this.encryption = value; }
        }

        /// <summary>
        /// Routing Password
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value == null ? string.Empty : value; }
        }
        #endregion
     }

    /// <summary>
    /// Internal record that links an EnumDSSTransfer value with the file it concerns; unlike
    /// RoutingFolder, its Filename keeps a null exactly as given.
    /// </summary>
    class TransferErrorData
    {
        private EnumDSSTransfer _errorType;
        private string _filename = string.Empty;

        public TransferErrorData( EnumDSSTransfer err, string filename )
        {
            ErrorType = err;
            Filename  = filename;
        }

        #region properties
        public EnumDSSTransfer ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        #endregion
    }

}
