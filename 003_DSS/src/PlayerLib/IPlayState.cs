using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 再生状態 (returned by IPlayControl.GetState). GetState returns the state itself, not an
	/// HRESULT.
	/// </summary>
	[ Guid("452804c1-18c5-48c6-af0e-bb9011b8bc99"),
	ComImport,
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	internal interface IPlayState
	{
		[ PreserveSig ]
		[ return: MarshalAs(UnmanagedType.U4) ]
		ApPlayState GetState();
	}
}
