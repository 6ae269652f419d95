using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Talrevan.Server.Security
{
	public sealed class SecurityUtils
	{
		private SecurityUtils(){}

		#region Patterns
		/// <summary>
		/// Encrypts the source text with DES and returns it Base64 encoded.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="key"></param>
		/// <param name="vector"></param>
		/// <returns></returns>
		public static string Encrypt(string source, string key, string vector)
		{
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

			ICryptoTransform encryptor = cryptoProvider.CreateEncryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(vector));


			//Write the data to the stream
			using(MemoryStream sourceMz=new MemoryStream())
			{
				using(CryptoStream csMz=new CryptoStream(sourceMz, 
					encryptor, 
					CryptoStreamMode.Write))
				{
					byte[] sourceBuffer=Encoding.UTF8.GetBytes(source);
					csMz.Write(sourceBuffer, 0, sourceBuffer.Length);
					csMz.FlushFinalBlock();
					return Convert.ToBase64String(sourceMz.ToArray());					
				}
			}
		}

		/// <summary>
		/// Decrypts Base64 encoded DES encrypted text.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="key"></param>
		/// <param name="vector"></param>
		/// <returns></returns>
		public static string Decrypt(string source, string key, string vector)
		{
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			ICryptoTransform decryptor = cryptoProvider.CreateDecryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(vector));

			using(MemoryStream destMz=new MemoryStream())
			{
				using(CryptoStream destCms=new CryptoStream(destMz, decryptor, CryptoStreamMode.Read))
				{
					byte[] destBuffer=Convert.FromBase64String(source);
					//write the data from the buffer into the stream
					destMz.Write(destBuffer, 0, destBuffer.Length);
					destMz.Position=0;		
					return new StreamReader(destCms).ReadToEnd();
				}
			}
		}

		#endregion
	}
}
