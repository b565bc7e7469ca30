namespace DSS.FTP.SocketTools
{
	/// <summary>
	/// Constants used by the SocketTools managed classes which wrap the v6 FTP API.
	/// </summary>
	public class Constants
	{
		#region Other base constants

		/// <summary>
		/// All bits set. Connect returns this value on failure, and Disconnect restores it so the
		/// handle reads as closed.
		/// </summary>
		public const uint	invalidHandle = 0xFFFFFFFF;	// Invalid Handle Constant
		public const uint	invalidClient = 0xFFFFFFFF;	// Invalid Handle Constant
		public const uint	invalidSocket = 0xFFFFFFFF;	// Invalid Handle Constant

		public const uint	securityProtocolNone = 0x00000000;	// No security protocol supported
		public const uint	securityProtocolSSL2 = 0x00000001;	// SSL V2.0
		public const uint	securityProtocolSSL3 = 0x00000002;	// SSL V3.0
		public const uint	securityProtocolTLS1 = 0x00000008;	// TLS V1.0

		#endregion
	}
}
