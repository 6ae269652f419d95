/*
 * Static helpers that read a whole file into a byte array in 1024-byte chunks, split a base64
 * string into lines of at most 76 characters each ending in CRLF, and throw ArgumentNullException
 * on a null argument.
 */
using System;
using System.IO;
using System.Text;

namespace MiroRex.Mail
{
	internal sealed class IOBase
	{
		internal static byte[] ReadFile(string path)
		{
			using (MemoryStream output = new MemoryStream())
			{
				#region
				using (FileStream input = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None, 1024, false))
				{
					int bytesRead;
					byte[] buffer = new byte[1024];
					long count = input.Length;
					// Reads at most the remaining length and stops early if Read returns 0.
					while ((count > 0) && (0 != (bytesRead = input.Read(buffer, 0, (int) Math.Min(count, buffer.Length)))))
					{
						output.Write(buffer, 0, bytesRead);
						output.Seek(0, SeekOrigin.End);
						count -= bytesRead;
					}
					return output.ToArray();
				}
				#endregion
			}
		}

		internal static string SplitBase64String(string base64)
		{
			#region
			StringBuilder encodedString = new StringBuilder(
				base64.Length + (base64.Length / 76 + 1));

			for(int charPos = 0; charPos < base64.Length; charPos +=
				76)
			{
				// For 100 characters this yields 76, then 24, each followed by CRLF; an empty
				// input yields an empty string.
				encodedString.Append(base64.Length - charPos >
					76 ?
					base64.Substring(charPos, 76) :
					base64.Substring(charPos, base64.Length - charPos));

				encodedString.Append("\r\n");
			}
			return encodedString.ToString();
			#endregion
		}

		internal static void CheckForNull(Object value)
		{
			if (value == null) throw new System.ArgumentNullException();
		}
	}
}
