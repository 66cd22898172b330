/*
 * Declares Win32 functions from version.dll, kernel32.dll and user32.dll, along with the
 * structures they fill. To read a file version, the size query runs first, then the block read
 * into a buffer of that size, then VerQueryValue on the root block, whose pointer is marshalled
 * into VS_FIXEDFILEINFO. Window handles are passed as int.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Genesis.Utility
{
	/// <summary>
	/// Externs from Win32 API DLLs
	/// </summary>
	internal class Win32
	{
		#region Externs
		/// <summary>
		/// The returned size is the buffer length that GetFileVersionInfo needs, and 0 means the
		/// file has no version information.
		/// </summary>
		[DllImport("version.dll",CharSet=CharSet.Ansi)]
		public static extern UInt32 GetFileVersionInfoSize(     
			string filePath,
			[In,Out]Int32[] arrayOfOneElement);

		[DllImport("version.dll",CharSet=CharSet.Ansi)]
		public static extern bool GetFileVersionInfo(
			string filePath,
			Int32 unused,
			Int32 resultBufferLength,
			[In,Out]Byte[] resultBuffer);

		[DllImport("version.dll",CharSet=CharSet.Ansi)]
		public static extern bool VerQueryValue(
			[In,Out]Byte[] versionInfoBuffer,
			String  versionBlockName,
			ref IntPtr bufferPointer,
			ref UInt32 bufferSize);

		/// <summary>
		/// Sequential layout maps these fields in order onto the native structure. Because it is a
		/// class, Marshal.PtrToStructure can fill an existing instance.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class VS_FIXEDFILEINFO
		{
			public Int32 dwSignature;
			public Int32 dwStrucVersion;
			public Int32 dwFileVersionMS;
			public Int32 dwFileVersionLS;
			public Int32 dwProductVersionMS;
			public Int32 dwProductVersionLS;
			public Int32 dwFileFlagsMask;
			public Int32 dwFileFlags;
			public Int32 dwFileOS;
			public Int32 dwFileType;
			public Int32 dwFileSubtype;
			public Int32 dwFileDateMS;
			public Int32 dwFileDateLS;

			/// <summary>
			/// Each 32-bit MS and LS value is split into its high and low 16 bits, which gives four
			/// parts. The second part is padded to two digits; for example, MS 0x00010002 with LS 0
			/// gives "1.02".
			/// </summary>
			public string ProductVersion
			{
				get
				{
					Int32[] versionParts = new Int32[4];
					versionParts[0] = dwProductVersionMS >> 16;
					versionParts[1] = dwProductVersionMS & 0xFFFF;
					versionParts[2] = dwProductVersionLS >> 16;
					versionParts[3] = dwProductVersionLS & 0xFFFF;
					string result;
					// Only trailing zero parts are dropped, so parts 1, 0, 3, 0 give "1.00.3".
					if (versionParts[3] == 0)
					{
						if (versionParts[2] == 0)
						{
							if (versionParts[1] == 0)
							{
								result = String.Format("{0}", versionParts[0]);
							}
							else
							{
								result = String.Format("{0}.{1}",
									versionParts[0], versionParts[1].ToString("D02"));
							}
						}
						else
						{
							result = String.Format("{0}.{1}.{2}",
								versionParts[0], versionParts[1].ToString("D02"), 
								versionParts[2]);
						}
					}
					else
					{
						result = String.Format("{0}.{1}.{2}.{3}",
							versionParts[0], versionParts[1].ToString("D02"), 
							versionParts[2], versionParts[3]);
					}
					return result;
				}
			}
		}


		/// <summary>
		/// bufferSize is the capacity in characters on input and holds the name length on return.
		/// </summary>
		[DllImport("kernel32.dll",CharSet=CharSet.Unicode)]
		public static extern bool GetComputerName(
			StringBuilder nameBuffer,
			ref int bufferSize);

		/// <summary>
		/// The return value is the length written, and 0 means the call failed.
		/// </summary>
		[DllImport("kernel32.dll",CharSet=CharSet.Ansi)]
		public static extern int GetLongPathName(
			string shortPath,
			StringBuilder longPathBuffer,
			int bufferSize);

		#region User32

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(int hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(int hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(int hWnd);

		[DllImport("user32.dll")]
		public static extern Int32 PostMessage(int hWnd, Int32 message, Int32 wParam, Int32 lParam);

		[DllImport("user32.dll")]
		public static extern bool GetWindowPlacement(int hWnd, ref WINDOWPLACEMENT windowPlacement);

		/// <summary>
		/// POINT and RECT follow the native layouts nested inside WINDOWPLACEMENT.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT 
		{ 
			public int X; 
			public int Y;
		} 

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT 
		{ 
			public int Left; 
			public int Top; 
			public int Right; 
			public int Bottom;
		}

		/// <summary>
		/// ShowCommand holds the window's show state as a number that callers cast to
		/// ShowWindowCommand.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct WINDOWPLACEMENT 
		{ 
			public UInt32 Length; 
			public UInt32 Flags;
			public UInt32 ShowCommand;
			public POINT MinPosition; 
			public POINT MaxPosition; 
			public RECT NormalPosition;
		}
		#endregion
		#endregion

	}
}
