/*
 * Binds two functions of the native AMI32.DLL, maps its status codes to text and splits a reply
 * into its fields. Every import argument goes by reference, with strings marshaled as VB strings,
 * so the native side can write sizes and status back into the caller's variables. AMI_REQUEST
 * writes its reply into unmanaged memory that the caller passes as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RENROZA
{
	public class AMI
	{
		[DllImport("AMI32.DLL")]
		public static extern int AMI_SESSION([MarshalAs(UnmanagedType.VBByRefStr)] ref string sessionId, ref int size);

		[DllImport("AMI32.DLL")]
		public static extern int AMI_REQUEST([MarshalAs(UnmanagedType.VBByRefStr)] ref string hostName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string sendData, ref int sendSize, IntPtr replyData, ref int replyMax, ref int replySize, ref int timeLimit, ref int status);

		public class AMI_STATUS
		{
			/// <summary>
			/// Codes not listed, 0 among them, all give "UNKNOWN STATUS".
			/// </summary>
			public string GetStatus3Description(int status)
			{
				switch (status)
				{
					case 101:
						return "REQUEST TIMEOUT";
					case 102:
						return "CONNECT LOST";
					case 103:
						return "CAN'T START SERVER";
					case 105:
						return "CONNECTION FULL";
					case 107:
						return "CAN'T CONNECT";
					case 109:
						return "NO REQUEST CONNECTION";
					case 111:
						return "SEND ERROR";
					case 113:
						return "RECV ERROR";
					case 115:
						return "MESSAGE TOO LARGE";
					case 201:
						return "UNKNOWN MODE";
					case 203:
						return "WRONG MODE";
					default:
						return "UNKNOWN STATUS";
				}
			}
		}

		/// <summary>
		/// A reply of the Linkage server, UTF-8: the action code (4 characters), the return status
		/// (5 digits) and the data as JSON.
		/// </summary>
		public class Recive5000
		{
			public string ReActioCode4 { get; }

			public string ReturnStatus5 { get; }

			public string DataJSON { get; }

			public Recive5000(ref byte[] data)
			{
				// Decoding first makes the offsets count characters, not bytes, and trailing NULs
				// are dropped. For example, "600000000{...}\0" yields "6000", "00000" and "{...}".
				string reply = Encoding.UTF8.GetString(data).TrimEnd('\0');
				// A trimmed reply shorter than 9 characters makes Substring throw.
				ReActioCode4 = reply.Substring(0, 4);
				ReturnStatus5 = reply.Substring(4, 5);
				DataJSON = reply.Substring(9);
			}
		}
	}
}
