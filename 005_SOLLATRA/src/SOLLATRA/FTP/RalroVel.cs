/*
 * Wraps the SocketTools FtpClient calls behind methods that return EnumRALROVELResult codes
 * instead of throwing. RalroVel forwards every call to one RalroVelExec, which keeps the client
 * handle, the connection timeout and the last RalroVelException between calls. A caller connects
 * with an FtpConnect, then uploads, downloads, deletes, renames or lists files on that handle,
 * then disconnects. After a non-normal result, the error code, the error text and error() describe
 * that failure. Remote paths are split into directory and name, and the session moves into the
 * directory before acting on the name.
 */
using System;
using System.Text;
using DSS.DSSLogger;
using DSS.FTP.SocketTools;

namespace DSS.FTP
{
    /// <summary>
    /// Settings handed to Connect by value. A default-constructed struct never runs the protocol
    /// setter, so protocol stays null, and Connect then treats it as plain FTP.
    /// </summary>
    public struct FtpConnect
    {
        public const string FtpProtocolTypeFtp = "FTP";
        public const string FtpProtocolTypeFtpS = "FTPS";
        public const string FtpProtocolTypeFtpES = "FTPES";
        public const string FtpProtocolTypeSFtp = "SFTP";

        public string hostName;
        public uint port;
        private string _protocol;
        public string protocol
        { 
            get
            {
                return _protocol;
            }
            set
            {
                // Any other value, including null or a different case such as "ftps", is stored as
                // FTP.
                if ( value == FtpProtocolTypeFtpS || value == FtpProtocolTypeFtpES || value == FtpProtocolTypeSFtp )
                {
                    _protocol = value;
                }
                else
                {
                    _protocol = FtpProtocolTypeFtp;
                }
            } 
        }
        public string userName;
        public string password;
        public bool isPassive;
    }

    /// <summary>
    /// One directory entry, filled by RalroVelExec.FileList from the library's FileStatus with the
    /// values copied as given.
    /// </summary>
    public class DirFile
    {
        public string szFileName;
        public string szFileOwner;
        public string szFileGroup;
        public bool isDirectory;
        public uint dwFileSize;
        public uint dwFileLinks;
        public uint dwFileVersion;
        public uint dwFilePerms;
        public DateTime stFileDate;

        public override string ToString()
        {
            // The doubled braces print literal braces, so an entry prints as
            // {DirFile:"name","owner","group",False,size,links,version,perms,date}, with the date
            // in the current culture's format.
            const string format = "{{DirFile:\"{0}\",\"{1}\",\"{2}\",{3},{4},{5},{6},{7},{8}}}";
            string buffer =
                string.Format( format, szFileName, szFileOwner, szFileGroup, isDirectory, dwFileSize, dwFileLinks,
                               dwFileVersion, dwFilePerms, stFileDate );
            return buffer;
        }
    }

    public class DirFileList
        : System.Collections.CollectionBase
    {
        public int Add( DirFile mailaddrs )
        {
            // Returns the zero-based index at which the entry was stored.
            return ( List.Add( mailaddrs ) );
        }

        public DirFile this[int index]
        {
            get { return (DirFile)List[index]; }
            set { List[index] = value; }
        }


        public override string ToString()
        {
            // Gives "{DirFileList(2):" followed by each entry and a comma, then "}", so a trailing
            // comma comes before the closing brace.
            string buffer = string.Format( "{{DirFileList({0}):", Count );
            foreach ( DirFile s in this )
            {
                buffer += s + ",";
            }
            buffer += "}";
            return buffer;
        }
    }

    /// <summary>
    /// SollatraFTPE
    /// </summary>
    public class RalroVel
    {
        /// <summary>
        /// Every public call forwards to this single instance, so one RalroVel holds one server
        /// session and one last error.
        /// </summary>
        private RalroVelExec m_ftp;

        /// <summary>
        /// SollatraFTPコンストラクター
        /// </summary>
        public RalroVel()
        {
            // Building a RalroVel therefore also initialises the FTP library and opens a file
            // logger, through the RalroVelExec constructor.
            m_ftp = new RalroVelExec();
        }

        /// <summary>
        /// FTPサーバー接続
        /// </summary>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Connect( FtpConnect connect )
        {
            // The struct is copied, so later changes to the caller's FtpConnect do not affect the
            // open session.
            return m_ftp.Connect( connect  );
        }

        /// <summary>
        /// FTP切断
        /// </summary>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Disconnect()
        {
            return m_ftp.Disconnect();
        }

        /// <summary>
        /// FTPファイルアップロード
        /// </summary>
        /// <param name="szLocalFileName">アップロードするローカルファイル名</param>
        /// <param name="szRemoteFileName">アップロード先リモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Upload( string szLocalFileName, string szRemoteFileName )
        {
            return m_ftp.Upload( szLocalFileName, szRemoteFileName );
        }

        /// <summary>
        /// FTPファイルダウンロード
        /// </summary>
        /// <param name="szLocalFileName">ローカル保存ファイル名</param>
        /// <param name="szRemoteFileName">ダウンロードするリモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Download( string szLocalFileName, string szRemoteFileName )
        {
            return m_ftp.Download( szLocalFileName, szRemoteFileName );
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="szRemoteFileName">削除リモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Delete( string szRemoteFileName )
        {
            return m_ftp.Delete( szRemoteFileName );
        }

        /// <summary>
        /// ファイル名変更
        /// </summary>
        /// <param name="from">現在のファイル名</param>
        /// <param name="to">変更後のファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Rename( string from, string to )
        {
            return m_ftp.Rename( from, to );
        }

        /// <summary>
        /// ファイル一覧
        /// </summary>
        /// <param name="szRemoteDir">ディレクトリ</param>
        /// <param name="fileList">ファイルリスト(出力)</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult FileList( string szRemoteDir, ref DirFileList fileList )
        {
            // fileList is replaced with a new list even when the call fails part-way, so the
            // caller still gets the entries read before the failure.
            return m_ftp.FileList( szRemoteDir, ref fileList );
        }

        /// <summary>
        /// 詳細エラーコード取得
        /// </summary>
        /// <returns>SOLLATRA.FTP.SocketTools.FtpClient.GetLastError()で取得できるエラーコード</returns>
        public uint GetLatestLibErrorCode
        {
            // m_err is only replaced when a call fails, so after a successful call this still
            // reports the previous failure. Check the returned result code first.
            get { return m_ftp.GetLatestLibErrorCode; }
        }

        /// <summary>
        /// 詳細エラー情報取得
        /// </summary>
        /// <returns>SOLLATRA.FTP.SocketTools.FtpClient.GetLastError()で取得すエラー情報</returns>
        public string GetLatestLibErrorText
        {
            get { return m_ftp.GetLatestLibErrorText; }
        }

        /// <summary>
        /// RalroVelException返却
        /// </summary>
        /// <returns></returns>
        public RalroVelException error()
        {
            return m_ftp.error();
        }
    }


    /// <summary>
    /// Does the actual FtpClient calls for RalroVel. Each public method turns a RalroVelException
    /// into its own error type and any other exception into EFTPExceptionError, and on failure
    /// stores that exception in m_err before returning the code.
    /// </summary>
    class RalroVelExec
    {
        const string CSTOOLS6_LICENSE_KEY = "YOUR_LICENSE_KEY";
        const string CSTOOLS_LICENSE_KEY = "YOUR_LICENSE_KEY";
        /// <summary>
        /// Option bits ORed into the options argument of FtpClient.Connect. They are distinct bits,
        /// so passive FTPES gives 0x2000 | 0x0001 = 0x2001.
        /// </summary>
        const uint optionPassiveMode = 0x0001;
        const uint optionFtpS = 0x1000;
        const uint optionFtpES = 0x2000;
        const uint optionSecureShell = 0x4000;
        /// <summary>
        /// credentialTypeClient goes to CreateSecurityCredentials, and transferModeAutomatic goes
        /// to PutFile and GetFile.
        /// </summary>
        const uint credentialTypeClient = 8;
        const uint transferModeAutomatic = 0;
        /// <summary>
        /// Status values read from FtpClient.GetStatus after an upload. statusLoading keeps the
        /// wait loop polling, and statusUnused afterwards is reported as
        /// EFTPPutFileDisconnectError.
        /// </summary>
        const int statusUnused = 5;
        const int statusLoading = 9;
        /// <summary>
        /// Holds Constants.invalidClient whenever no session is open. Connect replaces it, and
        /// Disconnect sets it back.
        /// </summary>
        uint m_hClient;
        /// <summary>
        /// Seconds passed to FtpClient.Connect. The constructor sets 60, and nothing in this class
        /// changes it.
        /// </summary>
        uint m_ftpTimeout;
        /// <summary>
        /// Starts as an EFTPNormal exception, so the error getters have an object to read before
        /// any failure.
        /// </summary>
        RalroVelException m_err;
        IDssLog m_logger;
        /// <summary>
        /// Copy of the settings from the last connection that got past login.
        /// </summary>
        private FtpConnect m_connectParams;

        /// <summary>
        /// SollatraFTPコンストラクター
        /// </summary>
        public RalroVelExec()
        {
            m_err = new RalroVelException( EnumRALROVELResult.EFTPNormal );
            // Marks "no session", so Disconnect before Connect makes no library calls.
            m_hClient = (uint)(Constants.invalidClient);
            m_ftpTimeout = 60; // 既定は 60 秒

            // FTP init
            FtpClient.Initialize( CSTOOLS6_LICENSE_KEY, 0 );
            m_logger = LogManager.GetFileLogger( ComponentType.MailFTP );
        }


        /// <summary>
        /// FTPサーバー接続
        /// </summary>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Connect( FtpConnect connect )
        {
            // Every path below either sets EFTPNormal or sets a code in a catch block.
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;
            try
            {
                m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(), "Connect" );
                // Stays none for FTP and SFTP. For FTPS and FTPES it is filled through ref by
                // CreateSecurityCredentials and then passed to Connect.
                uint securityProtocol = Constants.securityProtocolNone;
                uint opsions = 0;

                // FTPS sets bit 0x1000 and FTPES sets 0x2000. Both then build client credentials.
                if ( connect.protocol == FtpConnect.FtpProtocolTypeFtpS || connect.protocol == FtpConnect.FtpProtocolTypeFtpES )
                {
                    if ( connect.protocol == FtpConnect.FtpProtocolTypeFtpES )
                    {
                        opsions |= optionFtpES;
                    }
                    else if ( connect.protocol == FtpConnect.FtpProtocolTypeFtpS )
                    {
                        opsions |= optionFtpS;
                    }

                    // The same empty string is passed for all four certificate arguments.
                    string certificate = String.Empty;
                    FtpClient.CreateSecurityCredentials( credentialTypeClient, 0, certificate, certificate, certificate,
                                                         certificate, 0, ref securityProtocol );
                }
                else if ( connect.protocol == FtpConnect.FtpProtocolTypeSFtp )
                {
                    m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(), "SSH mode connect" );
                    opsions |= optionSecureShell;
                }

                // Passive mode is only added for FTP, FTPS and FTPES. SFTP with isPassive set
                // stays at 0x4000.
                if (connect.protocol != FtpConnect.FtpProtocolTypeSFtp )
                {
                    if ( connect.isPassive )
                    {
                        opsions |= optionPassiveMode;
                    }
                }
                // m_ftpTimeout and the option and security values built above are passed here; a
                // failed connect returns invalidClient instead of throwing.
                m_hClient = FtpClient.Connect( connect.hostName, connect.port, connect.userName, connect.password,
                                               m_ftpTimeout, opsions, securityProtocol );

                // Connect reports failure through the invalid handle value rather than an
                // exception. The RalroVelException built here captures the library's last error.
                if ( m_hClient == unchecked((uint)(Constants.invalidClient)) )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPConnectError );
                }


                // サーバーへのFTPコマンド ログインメッセージ
                int result;
                // The login banner is only logged. The empty catch discards any exception, so
                // reading the banner never fails the connection.
                try
                {
                    StringBuilder szResultBuffer = new StringBuilder( 512 );
                    result = FtpClient.GetResultString( m_hClient, szResultBuffer, szResultBuffer.Capacity + 1 );
                    // The code takes -1 as "no banner text read". Any other value logs the buffer
                    // contents.
                    if ( result == -1 )
                    {
                        m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                       "Login Infomation --> no have" );
                    }
                    else
                    {
                        m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                       "Login Infomation --> " + szResultBuffer.ToString() );
                    }                      
                }
                catch
                {

                }

                // UTF8オフ
                FtpClient.Command( m_hClient, "OPTS UTF8 OFF", null );                
                // The connection counts as successful from here. The server information query
                // below only logs and cannot change ret.
                m_connectParams = connect;
                ret = EnumRALROVELResult.EFTPNormal;


                // サーバーへのFTPコマンド サーバー情報
                try
                {
                    result = 0;
                    StringBuilder buffer = new StringBuilder( 512 );
                    result = FtpClient.GetServerInformation( m_hClient, buffer, buffer.Capacity + 1 );
                    if ( result == -1 )
                    {
                        m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                       "ServerInfomation --> error return");
                    }
                    else
                    {
                        m_logger.Info( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                       "ServerInfomation --> " + buffer.ToString() );
                    }
                }
                catch
                {

                }
            }
            catch (RalroVelException fe)
            {
                // A failed connect ends here with the exception's error type and the library error
                // it captured.
                m_err = fe;
                ret = fe.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                fe.ToString(),
                                String.Format( "MailFTP::{0}({1})", fe.ErrType, fe.LocalError ), fe );
                // IsConnected is asked even when m_hClient is invalidClient. Only a non-zero
                // answer closes the session, and Disconnect then resets the handle.
                if (FtpClient.IsConnected( m_hClient ) != 0)
                {
                    Disconnect();
                }
            }
            catch ( Exception e )
            {
                // Any other exception becomes EFTPExceptionError with LocalError 0, because the
                // two-argument RalroVelException constructor does not read the library error.
                ret = EnumRALROVELResult.EFTPExceptionError; 
                m_err = new RalroVelException( ret, e );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e );
                if (FtpClient.IsConnected( m_hClient ) != 0)
                {
                    Disconnect();
                }
            }
            return ret;
        }

        /// <summary>
        /// MailFTP切断
        /// </summary>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Disconnect()
        {
            // With no open session this skips the library calls and returns EFTPNormal, so a
            // second Disconnect also succeeds.
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;
            try
            {
                if ( m_hClient != unchecked((uint)(Constants.invalidClient)) )
                {
                    // Logs out, then closes the handle. The handle is reset only after both calls
                    // return, so an exception here leaves m_hClient unchanged.
                    FtpClient.Logout( m_hClient );
                    FtpClient.Disconnect( m_hClient );
                    m_hClient = unchecked((uint)(Constants.invalidClient));
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        private void CreateDir( string strPath )
        {
        }

        /// <summary>
        /// FTPファイル名変更
        /// </summary>
        /// <param name="from">現在のファイル名</param>
        /// <param name="to">変更後のファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        internal EnumRALROVELResult Rename( string from, string to )
        {
            // Renames within one directory. The directory parts of both paths must match, ignoring
            // case, or the call fails with EFTPPutFileRenameError before any server call.
            int iRes;
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;

            try
            {
                // rename の場合は、基本カレントにあってないといけない
                string oldDirPath;
                string oldFileName;
                string newDirPath;
                string newFileName;

                SplitPath( from, out oldDirPath, out oldFileName );
                SplitPath( to, out newDirPath, out newFileName );

                // A path with no slash has a null directory, and two nulls compare equal, so
                // "a.txt" to "b.txt" renames in the current directory. "x/a.txt" to "b.txt"
                // compares "x" with null, and "/a.txt" to "b.txt" compares "" with null; both
                // differ and fail.
                if ( 0 != String.Compare( oldDirPath, newDirPath, true ) )
                {
                    // 両方のパスが違う場合はエラー
                    // ここからは、移動(renameではない)になる
                    m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                "パスが異なるため変名不可" );
                    m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                " from : {0}", from );
                    m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                " to   : {0}", to );
                    throw new RalroVelException( EnumRALROVELResult.EFTPPutFileRenameError );
                }
                else
                {
                    // パスが同じ または片方にパスが無い場合
                    if ( !String.IsNullOrEmpty( newDirPath ) )
                    {
                        // パスが指定されているならカレント移動してリトライ
                        if (!ChangeDirectory( newDirPath ))
                        {
                            // If the directory cannot be entered, the full paths as passed are
                            // used as names, relative to wherever ChangeDirectory left the session
                            // (possibly root).
                            oldFileName = from;
                            newFileName = to;
                        }
                    }

                    // Moves any existing file at the target aside first and puts it back if the
                    // rename fails; a missing target is not an error. Only the rename result
                    // decides success.
                    bool sameName = 0 == String.Compare( oldFileName, newFileName, true );
                    // For example, an existing target "data.csv" is moved to "data.csv.bak" first.
                    // If that rename returns -1, backedUp is false and nothing is restored later.
                    string backupFileName = newFileName + ".bak";
                    bool backedUp = !sameName && FtpClient.RenameFile( m_hClient, newFileName, backupFileName ) != -1; // リネーム前に退避
                    iRes = FtpClient.RenameFile( m_hClient, oldFileName, newFileName ); // リネーム
                    if ( iRes == -1 )
                    {
                        // The exception is built before the restore rename, so its LocalError
                        // records the failed rename and not the restore.
                        RalroVelException renameError = new RalroVelException( EnumRALROVELResult.EFTPPutFileRenameError );
                        if ( backedUp )
                        {
                            FtpClient.RenameFile( m_hClient, backupFileName, newFileName );
                        }
                        throw renameError;
                    }
                    if ( backedUp )
                    {
                        // The delete result is ignored, so a leftover .bak does not change the
                        // outcome.
                        FtpClient.DeleteFile( m_hClient, backupFileName );
                    }
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        /// <summary>
        /// FTPファイルアップロード
        /// </summary>
        /// <param name="szLocalFileName">アップロードするローカルファイル名</param>
        /// <param name="szOrgRemoteFileName">アップロード先リモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Upload( string szLocalFileName, string szOrgRemoteFileName )
        {
            // Uploads to a temporary name and waits until the status leaves statusLoading. It then
            // deletes any existing target and renames the temporary file into place with retries,
            // so the target name is only written by that final rename.
            int iRes;
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;

            try
            {
                CreateDir( szOrgRemoteFileName );

                string dirPath;
                string remoteFileName;
                SplitPath( szOrgRemoteFileName, out dirPath, out remoteFileName );

                if ( !String.IsNullOrEmpty( dirPath ) )
                {
                    // ディレクトリ名が合った場合はカレント移動する
                    if (!ChangeDirectory(dirPath))
                    {
                        // If the directory cannot be entered, the full path as passed is used as
                        // the target name.
                        remoteFileName = szOrgRemoteFileName;
                    }
                }

                // For example, "out/report.txt" is uploaded as "report.txt.tmp" inside "out".
                string remoteSrcFileName = remoteFileName + ".tmp";
                m_logger.Info( ToString(),
                               System.Reflection.MethodInfo.GetCurrentMethod().ToString(), remoteSrcFileName );
                // Removes any temporary file left by an earlier attempt. The result is not
                // checked, so a missing file is not an error.
                FtpClient.DeleteFile(m_hClient, remoteSrcFileName );
                iRes = FtpClient.PutFile( m_hClient,
                                          szLocalFileName, remoteSrcFileName,
                                          transferModeAutomatic, 0 ); // 自動判別でアップロード
                
                // A -1 from PutFile gives EFTPPutFileError, and nothing has been deleted or
                // renamed at this point.
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPPutFileError );
                }

                DateTime stTimeout = DateTime.Now;
                bool bWaitFlag = true;
                // Polls GetStatus every 10 ms and stops once it reports anything other than
                // statusLoading.
                while ( bWaitFlag )
                {
                    int iRes2 = FtpClient.GetStatus( m_hClient );
                    if ( iRes2 != statusLoading )
                    {
                        bWaitFlag = false;
                    }
                    System.Threading.Thread.Sleep( 10 );
                    DateTime stNow = DateTime.Now;
                    int iTotal = ( stNow.Millisecond - stTimeout.Millisecond ) / 1000;
                }
                // A status of statusUnused after the wait is reported as a disconnect, before the
                // existing target is touched.
                if (bWaitFlag || FtpClient.GetStatus(m_hClient) == statusUnused) // 無し
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPPutFileDisconnectError );
                }

                // 元ファイルが存在したら削除(move once) FTPはリネーム移動(上書き不可)
                iRes = FtpClient.DeleteFile( m_hClient, remoteFileName );

                // The retry count and interval come from FTPRegReader, and the do-while always
                // makes at least one attempt, even for a count of 0 or less. For a count of 3: up
                // to three renames, with the interval slept after each failure, the last one
                // included.
                int retry = FTPRegReader.GetTimes();
                int retryInterval = FTPRegReader.GetInterval();
                m_logger.Info( ToString(),
                               System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                               "リトライ設定:" + retry.ToString() + "/" + retryInterval.ToString() );

                do
                {
                    // Clearing the library error before each attempt makes the exception built on
                    // failure report this rename's error.
                    FtpClient.SetLastError(0);
                    iRes = FtpClient.RenameFile( m_hClient, remoteSrcFileName, remoteFileName );
                    if ( iRes != -1 )
                    {
                        break;
                    }
                    // Built only to read the library's error code and text for the log line; it is
                    // not thrown.
                    var exception = new RalroVelException( (EnumRALROVELResult.EFTPPutFileTmpRenameError));
                    retry--;
                    // Thread.Sleep takes milliseconds, and an interval of 0 or less becomes 1 ms.
                    System.Threading.Thread.Sleep( 0 < retryInterval ? retryInterval : 1 );
                    m_logger.Info(ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                "リトライ中..." + exception.GetLatestLibErrorText + "(" + exception.LocalError + ")");
                }
                while( retry > 0 );
                // iRes holds the last attempt's result, so -1 here means every attempt failed and
                // the file is still under the .tmp name.
                if( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPPutFileTmpRenameError );
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        /// <summary>
        /// FTPファイルダウンロード
        /// </summary>
        /// <param name="szLocalFileName">ローカル保存ファイル名</param>
        /// <param name="szRemoteFileName">ダウンロードするリモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Download( string szLocalFileName, string szRemoteFileName )
        {
            // Uses the same directory handling as Upload but no temporary name. GetFile writes
            // straight to szLocalFileName, and the log line shows the remote path as passed in.
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;
            try
            {
                string dirPath;
                string remoteFileName;
                SplitPath( szRemoteFileName, out dirPath, out remoteFileName );

                if ( !String.IsNullOrEmpty( dirPath ) )
                {
                    // ディレクトリ名が合った場合はカレント移動する
                    if (!ChangeDirectory(dirPath))
                    {
                        remoteFileName = szRemoteFileName;
                    }
                }
                m_logger.Info( ToString(),
                               System.Reflection.MethodInfo.GetCurrentMethod().ToString(), szRemoteFileName );
                int iRes = FtpClient.GetFile( m_hClient, szLocalFileName, remoteFileName,
                                              transferModeAutomatic, 0 ); // 自動判別でダウンロード
                
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPGetFileError );
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="szRemoteFileName">削除リモートファイル名</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult Delete( string szRemoteFileName )
        {
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;
            try
            {
                string dirPath;
                string remoteFileName;
                SplitPath( szRemoteFileName, out dirPath, out remoteFileName );

                if ( !String.IsNullOrEmpty( dirPath ) )
                {
                    // ディレクトリ名が合った場合はカレント移動する
                    if (!ChangeDirectory(dirPath))
                    {
                        remoteFileName = szRemoteFileName;
                    }
                }

                // The name is relative to the directory entered above, or is the full path as
                // passed if that change failed.
                int iRes = FtpClient.DeleteFile( m_hClient, remoteFileName );
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPDeleteFileError );
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        /// <summary>
        /// ファイル一覧
        /// </summary>
        /// <param name="szRemoteDir">ディレクトリ</param>
        /// <param name="fileList">ファイルリスト(出力)</param>
        /// <returns>処理結果　EnumRALROVELResultを使用</returns>
        public EnumRALROVELResult FileList( string szRemoteDir, ref DirFileList fileList )
        {
            // On every path fileList ends up as a new list, filled only as far as the listing got.
            EnumRALROVELResult ret = EnumRALROVELResult.EFTPUnknownError;

            try
            {
                fileList = new DirFileList();
                // A null or empty directory lists the root.
                if ( szRemoteDir == null || "" == szRemoteDir )
                {
                    szRemoteDir = "/";
                }
                m_logger.Info( ToString(),
                               System.Reflection.MethodInfo.GetCurrentMethod().ToString(), szRemoteDir );

                // ディレクトリ変更
                int iRes = FtpClient.ChangeDirectory( m_hClient, szRemoteDir );
                // Unlike the other operations, the path is used as given, relative to the current
                // directory, and a failure is an error rather than a fallback. A failure to change
                // and a failure to open both give EFTPOpenDirectoryError.
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPOpenDirectoryError );
                }

                // ディレクトリを開く
                iRes = FtpClient.OpenDirectory( m_hClient, "" );
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPOpenDirectoryError );
                }

                FtpClient.FileStatus objFileStatus = new FtpClient.FileStatus();

                // The code takes 1 as "an entry was read", and any other value ends the loop. An
                // empty directory therefore gives an empty list and still reaches CloseDirectory.
                iRes = FtpClient.GetFirstFile( m_hClient, ref objFileStatus );

                while ( iRes == 1 ) // 取得成功
                {
                    DirFile di = new DirFile();

                    di.szFileName = objFileStatus.szFileName;
                    di.szFileOwner = objFileStatus.szFileOwner;
                    di.szFileGroup = objFileStatus.szFileGroup;
                    // Any non-zero library flag counts as a directory.
                    if ( objFileStatus.bIsDirectory == 0 )
                    {
                        di.isDirectory = false;
                    }
                    else
                    {
                        di.isDirectory = true;
                    }
                    di.dwFileSize = objFileStatus.dwFileSize;
                    di.dwFileLinks = objFileStatus.dwFileLinks;
                    di.dwFileVersion = objFileStatus.dwFileVersion;
                    di.dwFilePerms = objFileStatus.dwFilePerms;
                    // Keeps whole seconds only, as DateTimeKind.Unspecified. Date parts outside
                    // DateTime's ranges throw ArgumentOutOfRangeException, which the generic catch
                    // turns into EFTPExceptionError.
                    di.stFileDate = new DateTime( objFileStatus.stFileDate.wYear,
                                                  objFileStatus.stFileDate.wMonth,
                                                  objFileStatus.stFileDate.wDay,
                                                  objFileStatus.stFileDate.wHour,
                                                  objFileStatus.stFileDate.wMinute,
                                                  objFileStatus.stFileDate.wSecond );
                    fileList.Add( di );

                    iRes = FtpClient.GetNextFile( m_hClient, ref objFileStatus ); // 次のファイルを取得
                }

                // ディレクトリを閉じる
                iRes = FtpClient.CloseDirectory( m_hClient );
                // The entries already added stay in fileList, but the result is
                // EFTPCloseDirectoryError.
                if ( iRes == -1 )
                {
                    throw new RalroVelException( EnumRALROVELResult.EFTPCloseDirectoryError );
                }
                ret = EnumRALROVELResult.EFTPNormal;
            }
            catch ( RalroVelException e )
            {
                m_err = e;
                ret = e.ErrType;
                m_logger.Error( ToString(),
                                System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}({1})", ret, e.LocalError), e );
            }
            catch ( Exception e2 )
            {
                ret = EnumRALROVELResult.EFTPExceptionError;
                m_err = new RalroVelException( ret, e2 );
                m_logger.Error( ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                                String.Format( "MailFTP::{0}", ret ), e2 );
            }
            return ret;
        }

        /// <summary>
        /// 詳細エラーコード
        /// </summary>
        /// <returns>SOLLATRA.FTP.SocketTools.FtpClient.GetLastError()で取得できるエラーコード</returns>
        public uint GetLatestLibErrorCode
        {
            // Gives 0 when the last failure wrapped a .NET exception. Before any failure it is the
            // library code read when m_err was built in the constructor.
            get { return m_err.LocalError; }
        }

        /// <summary>
        /// 詳細エラー情報
        /// </summary>
        /// <returns>SOLLATRA.FTP.SocketTools.FtpClient.GetLastError()で取得できるエラーメッセージ</returns>
        public string GetLatestLibErrorText
        {
            // Null when the last failure came from a .NET exception, since only the one-argument
            // constructor fills the message.
            get { return m_err.GetLatestLibErrorText; }
        }

        public RalroVelException error()
        {
            return m_err;
        }

        /// <summary>
        /// FTPクラスの中身を表示する
        /// </summary>
        /// <returns>ファイル一覧などの詳細はログに出力する</returns>
        public override string ToString()
        {
            // Used as the source label in every log call. With no session it prints
            // {RalroVel:4294967295,60 }, the invalidClient value as a uint.
            string buffer = string.Format( "{{RalroVel:{0},{1} }}",
                                           m_hClient, m_ftpTimeout);
            return buffer;
        }

        /// <summary>
        /// remotePath は / か \ どちらも使われる可能性があるため、統一
        /// パス無し(現在のパスを使用する場合)の場合は、パス部分には null を返す
        /// </summary>
        /// <param name="orgPath">スプリットするパス</param>
        /// <param name="path">ディレクトリパス</param>
        /// <param name="fname">ファイル名(処理によってはオリジナルと違う：Rename参照)</param>
        private void SplitPath( string orgPath, out string path, out string fname )
        {
            // Null or empty input gives null for both parts, and callers then skip the directory
            // change.
            if ( string.IsNullOrEmpty( orgPath ) )
            {
                path = null;
                fname = null;
                return;
            }

            // Backslashes count as separators, so "dir\sub\a.txt" gives path "dir/sub" and name
            // "a.txt".
            string buffer = orgPath.Replace( @"\", "/" );

            int i = buffer.LastIndexOf( '/' );
            if ( i != -1 )
            {
                // A leading slash gives an empty path: "/a.txt" gives path "" and name "a.txt",
                // and callers skip the directory change. "dir/" gives path "dir" and a null name.
                path = buffer.Substring(0, i);
                if ( i == (buffer.Length - 1) )
                {
                    // / で終了している場合はフォルダ
                    fname = null;
                }
                else
                {
                    // Taken from orgPath rather than buffer. The one-for-one replace keeps every
                    // index the same, so i + 1 still starts the name.
                    fname = orgPath.Substring( i + 1 );
                }
            }
            else
            {
                path = null;
                // With no separator the whole input is the name, unchanged.
                fname = orgPath;
            }
        }

        /// <summary>
        /// 絶対パスのカレントディレクトリ変更
        /// 相対パスが指定された場合は例外処理
        /// </summary>
        /// <param name="remotePath">移動したいディレクトリ名</param>
        /// <returns>成功の可否</returns>
        private bool ChangeDirectory(string remotePath)
        {
            // Starts from root so remotePath is resolved from "/" rather than from wherever an
            // earlier call left the session. Failure returns false instead of throwing, and the
            // session may then be left at root. Only RalroVelException is caught here; other
            // exceptions reach the caller's catch.
            bool ret = false;
            try
            {
                int iRes = FtpClient.ChangeDirectory( m_hClient, @"/" );
                // ほとんどの場合、 / は有効なため、エラーの場合はおかしな状態
                if ( iRes == -1 )
                {
                    m_logger.Error( ToString(),
                        System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                        "ルートへのカレント移動に失敗" );
                    throw new RalroVelException( EnumRALROVELResult.EFTPOpenDirectoryError );
                }
                // remotePath is used as given, so a path without a leading slash is resolved below
                // root.
                iRes = FtpClient.ChangeDirectory(m_hClient, remotePath);
                if (iRes == -1)
                {
                    m_logger.Error(ToString(),
                        System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                        "カレント移動に失敗 : {0}", remotePath);
                    throw new RalroVelException(EnumRALROVELResult.EFTPOpenDirectoryError);
                }

                m_logger.Info( ToString(),
                    System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                    "カレントフォルダの移動 : {0}", remotePath );

                ret = true;
            }
            catch ( RalroVelException e )
            {
                // Logged at Info level, since each throw above has already logged an Error.
                m_logger.Info( ToString(),
                               System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                               "カレント移動に失敗", e );
                ret = false;
            }
            return ret;
        }
    }
}
