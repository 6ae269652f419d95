using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Caching;
using System.Web.Services;
using System.Web.Services.Protocols;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// Registration of new users behind a validate-code image; hands the registration on to
	/// RegisteService. The proxies keep no cookies, so the code shown to a client is kept for that
	/// client's address until its next registration attempt (or for ten minutes).
	/// </summary>
	[WebService(Namespace = ServiceInterfaces.RegisteWebNamespace)]
	public class RegisteWebService : SignInWebService
	{
		private static readonly Random random = new Random();
		private RegisteService service = new RegisteService();

		private string ValidateCodeKey
		{
			get { return "ValidateCode:" + this.Context.Request.UserHostAddress; }
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public byte[] GetValidateImage()
		{
			return Anonymous(delegate
			{
				string code;
				lock (random)
					code = random.Next(10000).ToString("0000");
				this.Context.Cache.Insert(ValidateCodeKey, code, null, DateTime.Now.AddMinutes(10), Cache.NoSlidingExpiration);
				using (Bitmap image = new Bitmap(60, 22))
				using (Graphics graphics = Graphics.FromImage(image))
				using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
				using (MemoryStream stream = new MemoryStream())
				{
					graphics.Clear(Color.White);
					lock (random)
						for (int i = 0; i < 6; i++)
							graphics.DrawLine(Pens.Silver, random.Next(60), random.Next(22), random.Next(60), random.Next(22));
					graphics.DrawString(code, font, Brushes.DarkBlue, 3, 2);
					image.Save(stream, ImageFormat.Png);
					return stream.ToArray();
				}
			});
		}

		/// <summary>
		/// Refused unless validateCode is the code of the last image this client fetched; each code
		/// serves one attempt.
		/// </summary>
		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void RegisteNewUser(RegisterUserData users, string validateCode)
		{
			Anonymous(delegate
			{
				string code = this.Context.Cache.Remove(ValidateCodeKey) as string;
				if (code == null || code != validateCode)
					throw new ArgumentException("The validate code is wrong or has expired.", "validateCode");
				service.RegisteNewUser(users);
			});
		}
	}
}
