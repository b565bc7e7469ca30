#region Using directives

using System;
using System.IO;
using System.Windows.Forms; 
using System.Xml;
using DSS.UpdateManagerLibrary;

#endregion Using directives

///////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The UpdateManager namespace.
/// </summary>

namespace UpdateManager
{
    #region CLASS SharedProfile

	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// This class reads the DssProfile.xml shared between
	/// UpdateManager and Prayer applications.
	/// </summary>

    class SharedProfile : XMLDataReader
    {
        #region Private Fields
        
        /// <summary>
		/// Default Language to use
		/// </summary>
    	private const string DEFAULT_LANGAGE = "ENU";
		
        /// <summary>
        /// Default proxy to use
        /// </summary>
        private const Proxy DEFAULT_PROXY_VALUE = Proxy.InternatExplorer;
		
        /// <summary>
        /// Author Path of the data
        /// </summary>
        private const string DM_LANGUAGE = "/Profile/AuthorInformation/UserSetting/General/LanguageSelection/Language[1]/text()";
        
        /// <summary>
        /// Author Path of the data
        /// </summary>
        private const string TM_LANGUAGE = "/Profile/TranscriptionInformation/UserSetting/General/LanguageSelection/Language[1]/text()";
        
		/// <summary>
        /// Author Path of the data
        /// </summary>
        private const string DM_PROXY_VALUE = "/Profile/AuthorInformation/MailFtp/Proxy/Proxy/Value/text()";
        
        /// <summary>
        /// Transcribtion Path of the data
        /// </summary>
        private const string TM_PROXY_VALUE = "/Profile/TranscriptionInformation/MailFtp/Proxy/Proxy/Value/text()";

		/// <summary>
        /// Author Path of the data
        /// </summary>
        private const string DM_PROXY_ADDRESS = "/Profile/AuthorInformation/MailFtp/Proxy/Proxy/Address/text()";
        
        /// <summary>
        /// Transcribtion Path of the data
        /// </summary>
        private const string TM_PROXY_ADDRESS = "/Profile/TranscriptionInformation/MailFtp/Proxy/Proxy/Address/text()";

		/// <summary>
        /// Author Path of the data
        /// </summary>
        private const string DM_PROXY_PORT = "/Profile/AuthorInformation/MailFtp/Proxy/Proxy/Port/text()";
        
        /// <summary>
        /// Transcribtion Path of the data
        /// </summary>
        private const string TM_PROXY_PORT = "/Profile/TranscriptionInformation/MailFtp/Proxy/Proxy/Port/text()";

		/// <summary>
		/// Type of application hosting the DssProfile.xml
		/// 
		/// The root element of DssProfile.xml is <Profile>
		/// If Profile/TranscriptionInformation Element exists, the application is PrayerTM
		/// If Profile/AuthorInformation Element exists, the application is PrayerDM
		/// </summary>
		private ProfileSource _appType;
		
        /// <summary>
        /// Working Path of the DssProfile.xml file
        /// </summary>
        private string _path = string.Empty;

		/// <summary>
		/// xpathLangage
		/// </summary>
		private string _xpathLangage = string.Empty;

		/// <summary>
		/// xpathProxyValue
		/// </summary>
		private string _xpathProxyValue = string.Empty;

		/// <summary>
		/// xpathProxyAddress
		/// </summary>
		private string _xpathProxyAddress = string.Empty;

		/// <summary>
		/// xpathProxyPort
		/// </summary>
		private string _xpathProxyPort = string.Empty;
        #endregion Private Fields

		#region Constructor

		/// <summary>
		/// Customised version of SharedProfile
		/// <exception cref="System.Exception">System.Exception</exception>
		/// </summary>
        public SharedProfile()
            : base(new XmlDocument())
		{
		}

		/// <summary>
		/// Customised version of SharedProfile
		/// </summary>
		/// <param name="apptype">ProfileSource parameter</param>
		/// <param name="path">string parameter</param>
		/// <exception cref="System.Exception">System.Exception</exception>
		public SharedProfile(ProfileSource apptype, string path)
            : base(new XmlDocument())
		{
			// The constructor never throws. Any failure from the switch or from Load is swallowed
			// so that a missing or malformed profile only leads to default values.
			try
			{
				// Any other ProfileSource leaves every XPath empty, so the getters always return
				// their defaults for that source.
				switch (apptype)
				{
					// Both author variants read from the AuthorInformation branch of the same file
					// layout, and both transcription variants read from the
					// TranscriptionInformation branch.
					case ProfileSource.DSSPrayerProDM:
					case ProfileSource.DSSPrayerStdDM:		
						_appType = apptype;
						_xpathLangage = DM_LANGUAGE;
						_xpathProxyValue = DM_PROXY_VALUE;
						_xpathProxyAddress = DM_PROXY_ADDRESS;
						_xpathProxyPort = DM_PROXY_PORT;
						break;
					case ProfileSource.DSSPrayerProTM:
					case ProfileSource.DSSPrayerStdTM:
						_appType = apptype;
						_xpathLangage = TM_LANGUAGE;
						_xpathProxyValue = TM_PROXY_VALUE;
						_xpathProxyAddress = TM_PROXY_ADDRESS;
						_xpathProxyPort = TM_PROXY_PORT;
						break;
				}

				// If Load throws, _path stays empty and the document stays empty, so every
				// property getter later falls back to its default instead of failing here.
				this.XML.Load(path);
				this._path = path;
			}
			catch (System.Exception)
			{
			}

		}

		#endregion Constructor

		#region Properties
		
		/// <summary>
		/// Return Language defined by User
		/// <exception cref="System.Exception">System.Exception</exception>
		/// </summary>
		public string Language
		{
			get
			{
				// The default is set before the lookup so that it survives an exception thrown by
				// getValue.
				string result = DEFAULT_LANGAGE;
				try
				{
					string value = this.getValue(_xpathLangage);
					// An empty text node counts as unset, so "ENU" is kept rather than an empty
					// language code being returned.
					if (value.Length != 0)
					{
						result = value;
					}
				}
				catch (System.Exception)
				{
					// all errors are ignored
				}
				return result;
			}
		}
        /// <summary>
        /// Return Proxy Value defined by User
        /// <exception cref="System.Exception">System.Exception</exception>
        /// </summary>
        public Proxy ProxyValue
        {
            get
            {
                // The default proxy is set before parsing for the same reason, so a failed read or
                // conversion leaves it in place.
                Proxy result = DEFAULT_PROXY_VALUE;
                try
                {
                    string value = this.getValue(_xpathProxyValue);
                    if (value.Length != 0)
                    {
                        // Convert.ToUInt32 accepts only decimal digits within the uint range, so
                        // text like "2" maps to the enum member with that number. Non-numeric,
                        // negative or overflowing text throws and is swallowed, leaving the
                        // default. A number with no matching member is still cast and returned.
                        result = (Proxy)Convert.ToUInt32(value);
                    }
                }
                catch (System.Exception)
                {
                    // all errors are ignored
                }
                return result;
            }
        }

		/// <summary>
		/// Return ProxyAddress defined by User
		/// <exception cref="System.Exception">System.Exception</exception>
		/// </summary>
		public string ProxyAddress
		{
			get
			{
				string result = string.Empty;
				try
				{
					// Nothing replaces an empty or absent address here, so callers see whatever
					// getValue returns and must check for an empty string themselves.
					result = this.getValue(_xpathProxyAddress);
				}
				catch (System.Exception)
				{
					// all errors are ignored
				}
				return result;
			}
		}

		/// <summary>
		/// Return ProxyPort defined by User
		/// <exception cref="System.Exception">System.Exception</exception>
		/// </summary>
		public int ProxyPort
		{
			get
			{
				int result = 0;
				try
				{
					string address = this.getValue(_xpathProxyPort);
					// Convert.ToInt32 turns a null into 0, while empty or non-numeric text throws
					// and is swallowed, so a missing or invalid port gives 0. For example, "8080"
					// becomes 8080 and "80a" becomes 0.
					result = Convert.ToInt32(address);
				}
				catch (System.Exception)
				{
					// all errors are ignored
				}
				return result;
			}
		}
		#endregion Properties
   }

    #endregion CLASS SharedProfile
}
