/*
 * Declares Win32 functions from kernel32 and user32 for event objects, waiting and window
 * messages, as internal static externs callable only within this assembly. The private constructor
 * below keeps the class from being instantiated. A handle obtained from CreateEvent or OpenEvent
 * is released with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace baseUI
{
	/// <summary>
	/// Metody službící k využití funkcí windows API
	/// </summary>
	public sealed class NativeMethods
	{
		#region Inicializace singletonu

		private NativeMethods(){}

		#endregion

		#region Win32 API

		//Wait for sync objects - mutexu
		[DllImport("kernel32.dll",EntryPoint="WaitForSingleObject")]
		internal static extern uint WaitForSingleObject( IntPtr hHandle, uint dwMilliseconds );

		/// <summary>
		/// Under Win32, bManualReset true keeps the event signaled until ResetEvent, and a zero
		/// handle means failure.
		/// </summary>
		[DllImport("kernel32.dll",EntryPoint="CreateEvent")]
		internal static extern IntPtr CreateEvent( IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName );

		[DllImport("kernel32.dll",EntryPoint="SetEvent")]
		internal static extern bool SetEvent( IntPtr hEvent );

		[DllImport("kernel32.dll",EntryPoint="OpenEvent")]
		internal static extern IntPtr OpenEvent( uint dwDesiredAccess, bool bInheritable, string lpName );

		[DllImport("kernel32.dll",EntryPoint="CloseHandle")]
		internal static extern bool CloseHandle( IntPtr hHandle );

		[DllImport("kernel32.dll",EntryPoint="ResetEvent")]
		internal static extern bool ResetEvent( IntPtr hEvent );

		[DllImport("user32.dll",EntryPoint="SendMessage")]
		internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		#endregion
	}
}
