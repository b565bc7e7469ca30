/*
 * Holds a FolderReference together with a list of strings so both travel as one value; the
 * parameterless constructor starts with a null folder and an empty list, while the other keeps the
 * caller's references as given.
 */
using System.Collections.Generic;
using DSS.FolderLib;

namespace DSS.FileOperationLib
{
    class AutoSendParam
    {
        private FolderReference folder = null;
        private List<string> fileList = null;

        public AutoSendParam()
        {
            this.Folder = null;
            this.FileList = new List<string>();
        }

        public AutoSendParam(FolderReference folder, List<string> fileList)
        {
            this.Folder = folder;
            this.FileList = fileList;
        }

        internal FolderReference Folder
        {
            get { return this.folder; }
            set { this.folder = value; }
        }

        internal List<string> FileList
        {
            get { return this.fileList; }
            set { this.fileList = value; }
        }
    }
}
