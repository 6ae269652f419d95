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
			using(MemoryStream memoryStream=new MemoryStream())
			{
				using(CryptoStream cryptoStream=new CryptoStream(memoryStream, 
					encryptor, 
					CryptoStreamMode.Write))
				{
					byte[] sourceBuffer=Encoding.UTF8.GetBytes(source);
					cryptoStream.Write(sourceBuffer, 0, sourceBuffer.Length);
					cryptoStream.FlushFinalBlock();
					return Convert.ToBase64String(memoryStream.ToArray());					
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

			using(MemoryStream memoryStream=new MemoryStream())
			{
				using(CryptoStream cryptoStream=new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
				{
					byte[] destBuffer=Convert.FromBase64String(source);
					//write the data from the buffer into the stream
					memoryStream.Write(destBuffer, 0, destBuffer.Length);
					memoryStream.Position=0;		
					return new StreamReader(cryptoStream).ReadToEnd();
				}
			}
		}

		#endregion
	}
}
