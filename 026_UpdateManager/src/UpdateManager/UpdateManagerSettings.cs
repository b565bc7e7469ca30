/*
 * Holds three option values in an XmlDocument through the XMLDataReader base, starting from an
 * empty document. InitNodes adds an XML declaration to an empty document and makes sure each
 * option's node exists, both at construction and after every Load. The properties read each value
 * as an integer through the base class, falling back to the constants below, and write values back
 * as text. Save writes the document as it is.
 */
using System.Xml;
using DSS.UpdateManagerLibrary;

namespace UpdateManager
{
    class UpdateManagerSettings : XMLDataReader
    {
        private const string MAXIMUM_RETRIES = "update_manager/optioins/maximum_retries";
        private const string RETRY_DELAY = "update_manager/optioins/retry_delay";
        private const string REQUEST_TIMEOUT = "update_manager/optioins/request_timeout";
        
        /// <summary>
        /// Fallback values passed to getIntValue. The code gives them no unit.
        /// </summary>
        private const int MAXIMUM_RETRIES_DEFAULT = 5;
        private const int RETRY_DELAY_DEFAULT = 3;
        private const int REQUEST_TIMEOUT_DEFAULT = 20;

        public UpdateManagerSettings()
            : base(new XmlDocument())
        {
            InitNodes();
        }
        
        private void InitNodes()
        {
            // Only an empty document gets the declaration. A loaded file already has children, so
            // none is added to it.
            if (XML.ChildNodes.Count == 0)
            {
                // 添加 <?xml version="1.0" encoding="UTF-8" ?>
                XmlNode xnDeclaration = XML.CreateXmlDeclaration("1.0", "UTF-8", null);
                XML.AppendChild(xnDeclaration);
            }

            // create node,set value
            initNode(XML, UpdateManagerSettings.MAXIMUM_RETRIES);
            initNode(XML, UpdateManagerSettings.RETRY_DELAY);
            initNode(XML, UpdateManagerSettings.REQUEST_TIMEOUT);

        }

        public void Load(string path)
        {
            // Load replaces the whole document, so InitNodes runs again to recreate any option
            // nodes that the file lacks.
            XML.Load(path);
            InitNodes();
        }

        public void Save(string path)
        {
            XML.Save(path);
        }

        public int MaximumRetries
        {
            get { return getIntValue(UpdateManagerSettings.MAXIMUM_RETRIES, MAXIMUM_RETRIES_DEFAULT);}
            // The value is stored as its ToString text and is only written to disk by Save.
            set { setValue(UpdateManagerSettings.MAXIMUM_RETRIES, value.ToString()); }
        }

        public int RetryDelay
        {
            get { return getIntValue(UpdateManagerSettings.RETRY_DELAY, RETRY_DELAY_DEFAULT); ; }
            set { setValue(UpdateManagerSettings.RETRY_DELAY, value.ToString()); }
        }

        public int RequestTimeout
        {
            get { return getIntValue(UpdateManagerSettings.REQUEST_TIMEOUT, REQUEST_TIMEOUT_DEFAULT); }
            set { setValue(UpdateManagerSettings.REQUEST_TIMEOUT, value.ToString()); }
        }
    }
}
