/*
 * Holds one leftover dictation set awaiting deletion: its folder and the file names inside it,
 * stored as XML in the pending cleanup list.
 */
using System;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.PlayerLib;
using DSS.GUIResourceLib;
using DSS.FileOperationLib.Log;
using DSS.DeviceOperation;
using System.Security.Cryptography;

namespace DSS.FileOperationLib
{
    public class TrashDictationInfo
    {
        #region "メンバ変数"

        public DateTime RecordDate;
        public string FolderPath;
        /// <summary>
        /// Also determines the names of its management and .xml companion files.
        /// </summary>
        public string DictationFileName;
        public string InstructionCommentName;
        public string VRWorkDocName;

        #endregion
    }
}
