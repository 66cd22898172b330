using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace Genesis.Utility
{
	/// <summary>
	/// some useful things aren't exposed by .NET.  This class fills in some of the blanks
	/// </summary>
	public abstract class Win32Util
	{
		/// <summary>
		/// These are the Win32 WM_KEYDOWN (0x100) and WM_KEYUP (0x101) message values.
		/// </summary>
		private const int WM_KEYDOWN = 256;
		private const int WM_KEYUP = 257;
		public const int VK_ESCAPE = 0x1B;
		public const int VK_RETURN = 0x0D;

		#region Window Control Functions
		/// <summary>
		/// The ShowWindowCommand value is passed through as nCmdShow, so the enum's numbers must
		/// equal the Win32 SW_ values. The API result is ignored.
		/// </summary>
		public static void ShowWindow(IntPtr windowHandle, ShowWindowCommand command)
		{
			Win32.ShowWindow(windowHandle.ToInt32(), (int)command);
		}
		public static void ShowWindowAsync(IntPtr windowHandle, ShowWindowCommand command)
		{
			Win32.ShowWindowAsync(windowHandle.ToInt32(), (int)command);
		}
		public static void SetForegroundWindow(IntPtr windowHandle)
		{
			Win32.SetForegroundWindow(windowHandle.ToInt32());
		}
		#endregion

		#region Exe Version Functions

		// Returns the product version of the specified file
		public static string GetProductVersion(string filename)
		{
			if (!File.Exists(filename))
			{
				return "";
			}
			int[] hdl = new int[1];   // an 'unused' value

			// Allocate a byte array to receive the file version info block
			UInt32 bufferSize   = Win32.GetFileVersionInfoSize(filename, hdl);
			if(bufferSize< 0)
				return string.Empty;

			byte[] versionInfo  = new byte[bufferSize];

			// Get version information for the file
			if(!Win32.GetFileVersionInfo(filename, 0, versionInfo.Length, versionInfo))
				return string.Empty;

			IntPtr pVersionInfo = new IntPtr( 0 );
			UInt32 puLen        = 0;

			// Query the value for the "\\" key which indicates the root block
			if(!Win32.VerQueryValue(versionInfo, "\\", ref pVersionInfo, ref puLen))
				return string.Empty;

			Win32.VS_FIXEDFILEINFO fileInfo = new Win32.VS_FIXEDFILEINFO();
			
			// Copy the bytes from the point location into the block
			Marshal.PtrToStructure(pVersionInfo,fileInfo);

			// Return it
			return fileInfo.ProductVersion;
		}

		// Given a classid this will return the exe that is associcated with this class
		public static string GetExeAssociatedWithClassID(string classID)
		{
			string exe = "";
			try
			{
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(classID + @"\shell\open\command");
				string value;

				value = (string) key.GetValue("");
				key.Close();

				if (value != null && value.Length > 0) 
				{
					exe = value.Replace("\"%1\"","").Trim(" \"".ToCharArray());
				}
			}
			catch
			{}
			if(exe!=null && exe.Length>0 && File.Exists(exe))
				return exe;
			else
				return "";
		}
		#endregion

		#region Misc Functions
		// Returns the computer name
		public static string GetComputerName()
		{
			// The buffer holds 80 characters. Any API failure throws ApplicationException.
			int bufferSize = 80;
			StringBuilder sb=new StringBuilder(bufferSize);
			if(!Win32.GetComputerName(sb, ref bufferSize))
				throw new ApplicationException("Failed to retrieve computer name");
			return sb.ToString();
		}

		public static string GetLongPathName(string shortName)
		{
			// Converts a short path to its long form through a 255-character buffer.
			int buflen = 255;

			StringBuilder sb=new StringBuilder(buflen);
			Win32.GetLongPathName(shortName, sb, buflen);

			return sb.ToString();
		}
		#endregion

		#region Handle User Input

		/// <summary>
		/// PostMessage only queues each message and returns, so the target handles both keys later
		/// on its own thread.
		/// </summary>
		public static void SendKeyPress(IntPtr windowHandle, int vkCode)
		{
			int repeatCount = 1;
			int doNotCare = 0;
			int scanCode = 0;
			int extKeyFlag = 0;
			int previousKeyState = 0;
			int transitionStateDown = 0;

			//Set bits
			int downKeyFlags = repeatCount | 
				doNotCare << 16 |
				scanCode << 24 | 
				extKeyFlag << 29 | 
				previousKeyState << 30 | 
				transitionStateDown << 31;

			//send the three events the GetMessage function is expecting
			Win32.PostMessage(
				windowHandle.ToInt32(),
				Win32Util.WM_KEYDOWN,
				vkCode,
				downKeyFlags
				);
			// This blocks the calling thread for 50 ms between posting the down and up messages.
			Thread.Sleep(50);
            // Setting bits 30 and 31 makes upKeyFlags 0xC0000001, which as an Int32 is negative.
            previousKeyState = transitionStateDown = 1;
			int upKeyFlags = repeatCount | 
				doNotCare << 16 |
				scanCode << 24 | 
				extKeyFlag << 29 | 
				previousKeyState << 30 | //bit 30 and 31 
				transitionStateDown << 31;

			Win32.PostMessage(
				windowHandle.ToInt32(), 
				Win32Util.WM_KEYUP,
				vkCode,
				upKeyFlags);
		}
		#endregion
		/// <summary>
		/// Throws when GetWindowPlacement fails. ShowCommand is cast directly, so ShowWindowCommand
		/// must use the Win32 SW_ numbers.
		/// </summary>
		public static ShowWindowCommand GetWindowState(IntPtr windowHandle)
		{
			Win32.WINDOWPLACEMENT windowPlacement = 
				new Win32.WINDOWPLACEMENT();
			// The API refuses a structure whose Length isn't its size.
			windowPlacement.Length = (UInt32)Marshal.SizeOf(windowPlacement);
			if(!Win32.GetWindowPlacement(windowHandle.ToInt32(), ref windowPlacement))
				throw new ApplicationException("Failed to retrieve the window state for the specified window handle");

			return (ShowWindowCommand)windowPlacement.ShowCommand;
		}
	}
}
