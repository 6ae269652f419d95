/*
 * Assembles a complete multipart/mixed MIME message as one string from an IEmailMessage: address
 * and subject headers, custom headers, one body part, then one part per attachment, all fenced by
 * a fresh boundary. Header values containing any non-ASCII character are wrapped as base64 encoded
 * words in the body's charset. The body is either encrypted and base64-encoded, quoted-printable
 * encoded, or plain base64-encoded, and the Content-Transfer-Encoding header is chosen by the same
 * test so the two agree. The private helpers are stateless and are called only from
 * GenerateMimeMessage.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Globalization;

namespace MiroRex.Mail
{
    /// <summary>Build MIME encoded email message.</summary>
    public sealed class MimeMessage
    {
        /// <summary>
        /// Every header and part line ends with CR LF, the line terminator MIME and SMTP expect; a
        /// blank CrLf pair separates headers from content.
        /// </summary>
        private const string CrLf = "\r\n";
        /// <summary>
        /// All members are static, so no instance is ever needed.
        /// </summary>
        private MimeMessage() {}

        /// <summary>Generate and return MIME formatted message as string from IEmailMessage interface</summary>
        public static string GenerateMimeMessage(IEmailMessage emailMessage)
        {
            // Generate boundary Guid
            string boundaryGuid = Guid.NewGuid().ToString();

            StringBuilder strMessage = new StringBuilder();

            // A non-ASCII display name is replaced by an encoded word, e.g. "é" in UTF-8 becomes
            // =?utf-8?B?w6k=?=, while the address itself is written unchanged.
            if (emailMessage.FromName != String.Empty)
                strMessage.AppendFormat("From: \"{0}\" <{1}>{2}", IsAscii(emailMessage.FromName) ? emailMessage.FromName : ConvertHeader(emailMessage.FromName, emailMessage.BodyEncoding), emailMessage.FromAddress, CrLf);
            else
                strMessage.AppendFormat("From: <{0}>{1}", emailMessage.FromAddress, CrLf);

            if (emailMessage.ToName != String.Empty)
                strMessage.AppendFormat("To: \"{0}\" <{1}>{2}", IsAscii(emailMessage.ToName) ? emailMessage.ToName : ConvertHeader(emailMessage.ToName, emailMessage.BodyEncoding), emailMessage.ToAddress, CrLf);
            else
                strMessage.AppendFormat("To: <{0}>{1}", emailMessage.ToAddress, CrLf);

            // Now all recipients
            foreach (EmailAddress email in emailMessage.Recipients)
            {
                // Each extra recipient gets its own To line rather than being joined into one
                // comma-separated header.
                if (email.Name != String.Empty)
                    strMessage.AppendFormat("To: \"{0}\" <{1}>{2}", IsAscii(email.Name) ? email.Name : ConvertHeader(email.Name, emailMessage.BodyEncoding), email.Address, CrLf);
                else
                    strMessage.AppendFormat("To: <{0}>{1}", email.Address, CrLf);
            }

            // Now all CC's
            foreach (EmailAddress email in emailMessage.CcAddresses)
            {
                if (email.Name != String.Empty)
                    strMessage.AppendFormat("CC: \"{0}\" <{1}>{2}", IsAscii(email.Name) ? email.Name : ConvertHeader(email.Name, emailMessage.BodyEncoding), email.Address, CrLf);
                else
                    strMessage.AppendFormat("CC: <{0}>{1}", email.Address, CrLf);
            }

            if (emailMessage.Subject != String.Empty)
                strMessage.AppendFormat("Subject: {0}{1}", IsAscii(emailMessage.Subject) ? emailMessage.Subject : ConvertHeader(emailMessage.Subject, emailMessage.BodyEncoding), CrLf);

            // Add date always in UTC/GMT
            strMessage.AppendFormat("Date: {0}{1}", DateTime.Now.ToUniversalTime().ToString( "r", DateTimeFormatInfo.InvariantInfo), CrLf);

            // Messages priority
            strMessage.AppendFormat("X-Priority: {0}{1}", ((int)emailMessage.Priority).ToString(), CrLf);

            // The receipt address falls back in order: ReturnReceiptTo if set, else "FromName
            // <FromAddress>" if a name exists, else the bare FromAddress.
            if (emailMessage.RequestReturnReceipt)
                strMessage.AppendFormat("Return-Receipt-To: {0}{1}", emailMessage.ReturnReceiptTo != String.Empty ? emailMessage.ReturnReceiptTo : emailMessage.FromName != String.Empty ? String.Format("{0} <{1}>", emailMessage.FromName, emailMessage.FromAddress) : emailMessage.FromAddress, CrLf);

            strMessage.AppendFormat("X-Mailer: MiroRex SMTP Client, Version: {0}{1}", Assembly.GetExecutingAssembly().GetName().Version.ToString(), CrLf);

            // Now process custom headers
            foreach (Header header in emailMessage.Headers)
                strMessage.AppendFormat("{0}: {1}{2}", header.Name, IsAscii(header.Value) ? header.Value : ConvertHeader(header.Value, emailMessage.BodyEncoding), CrLf);

            strMessage.AppendFormat("MIME-Version: 1.0{0}", CrLf);
            // The doubled CrLf ends the header block, so any header appended after this line would
            // land in the body. A new Guid per call keeps the boundary distinct from content;
            // base64 text has no hyphen, so encoded parts cannot contain the delimiter.
            strMessage.AppendFormat("Content-Type: multipart/mixed; boundary=\"{0}\"{1}{1}", boundaryGuid, CrLf);
            // This preamble before the first boundary is skipped by MIME readers.
            strMessage.AppendFormat("This is a multi-part message in MIME format.{0}{1}", CrLf, CrLf);

            strMessage.AppendFormat("--{0}{1}", boundaryGuid, CrLf);

            // Any BodyFormat other than TextOnly is labelled text/html.
            if (emailMessage.BodyFormat == BodyFormat.TextOnly)
                strMessage.AppendFormat("Content-Type: text/plain; charset=\"{0}\"{1}", emailMessage.BodyEncoding.BodyName, CrLf);
            else
                strMessage.AppendFormat("Content-Type: text/html; charset=\"{0}\"{1}", emailMessage.BodyEncoding.BodyName, CrLf);

            // An encrypted body is base64 ciphertext whatever transfer encoding is asked for.
            if (emailMessage.BodyTransferEncoding == TransferEncoding.QuotedPrintable && !(emailMessage.EncryptMessage && emailMessage.EncryptionKey != String.Empty))
                strMessage.AppendFormat("Content-Transfer-Encoding: quoted-printable{0}{1}", CrLf, CrLf);
            else
                strMessage.AppendFormat("Content-Transfer-Encoding: base64{0}{1}", CrLf, CrLf);

            // With BodyType.FileName, Body holds a path; the file bytes are decoded with
            // BodyEncoding and later re-encoded with it.
            string body = emailMessage.Body;
            if (emailMessage.BodyType == BodyType.FileName)
                body = emailMessage.BodyEncoding.GetString(IOBase.ReadFile(emailMessage.Body));

            // This condition must stay identical to the one choosing the transfer-encoding header
            // above, or the header would announce quoted-printable over base64 ciphertext.
            if (emailMessage.EncryptMessage && emailMessage.EncryptionKey != String.Empty)
                body = IOBase.SplitBase64String(EncryptMessage(emailMessage.EncryptionKey, emailMessage.BodyEncoding.GetBytes(body)));
            else
            {
                if (emailMessage.BodyTransferEncoding == TransferEncoding.QuotedPrintable)
                    // Encode message
                    body = EncodeAsQuotedPrintable(emailMessage.BodyEncoding.GetBytes(body));
                else
                    // Encode message as Base64
                    body = IOBase.SplitBase64String(Convert.ToBase64String(emailMessage.BodyEncoding.GetBytes(body)));
            }

            strMessage.AppendFormat("{0}{1}{2}", body, CrLf, CrLf);

            // Process attachments
            foreach (Attachment attachment in emailMessage.Attachments)
            {
                // Adding attachment
                strMessage.AppendFormat("--{0}{1}", boundaryGuid, CrLf);
                // Attachment data is written verbatim under a base64 header, so FileBase64Data
                // must already be base64 text.
                strMessage.AppendFormat("Content-Type: {0}; name=\"{1}\"{2}", attachment.ContentType, attachment.FileName, CrLf);
                strMessage.AppendFormat("Content-Transfer-Encoding: base64{0}", CrLf);
                strMessage.AppendFormat("Content-Disposition: attachment; filename=\"{0}\"{1}{2}", attachment.FileName, CrLf, CrLf);
                strMessage.AppendFormat("{0}{1}{2}", attachment.FileBase64Data, CrLf, CrLf);
            }

            // Adding closing boundary
            strMessage.AppendFormat("--{0}--{1}", boundaryGuid, CrLf);

            return strMessage.ToString();
        }

        /// <summary>
        /// Works in two passes: first escape bytes, then insert soft line breaks so no encoded line
        /// grows past about 76 characters.
        /// </summary>
        private static string EncodeAsQuotedPrintable(byte[] inArray)
        {
            StringBuilder stringBuilder = new StringBuilder();
			
            for (int i = 0; i < inArray.Length; i++)
            {
                // Printable ASCII except '=' (61), plus CR, LF, tab and space, stays literal;
                // everything else becomes =XX, e.g. byte 0xE9 becomes "=E9" and '=' becomes "=3D".
                if (inArray[i] >= 33 && inArray[i] <= 60 || inArray[i] >= 62 && inArray[i] <= 126 || inArray[i] == 13 || inArray[i] == 10 || inArray[i] == 9 || inArray[i] == 32)
                    stringBuilder.Append((char)inArray[i]);
                else
                {
                    stringBuilder.Append('=');
                    stringBuilder.Append(inArray[i].ToString("X2"));
                }
            }
			
            string tmpStr = stringBuilder.ToString();
            stringBuilder.Length = 0;
            int posStart = 0;
			
            for (int i = 0; i < tmpStr.Length; i++)
            {
                // A CR, an LF or the final character ends the current run, which is copied whole,
                // so existing hard breaks reset the length count.
                if (tmpStr[i] == '\n' || tmpStr[i] == '\r' || i == tmpStr.Length - 1)
                {
                    stringBuilder.Append(tmpStr.Substring(posStart, i - posStart + 1));
                    posStart = i + 1;
                }
                else
                {
                    // Once a run exceeds 76 characters, the loop walks back to a break point that
                    // is whitespace or the last hex digit of an escape (tmpStr[i-2] is '='), so an
                    // =XX sequence is never split across lines.
                    if ((i - posStart) > 76)
                    {
                        bool decodeFailed = true;
						
                        while (decodeFailed)
                        {
                            if (i > 1)
                                decodeFailed = !(Char.IsWhiteSpace(tmpStr, i) || (tmpStr[i - 2] == '='));
							
                            if (decodeFailed)
                                i--;
							
                            // If no break point exists back to the run start, the run is cut at a
                            // fixed 76 characters past posStart.
                            if (i == posStart)
                            {
                                i = posStart + 76;
                                break;
                            }
                        }
						
						
                        stringBuilder.Append(tmpStr.Substring(posStart, i-posStart+1));
                        // "=" followed by CR LF is a soft break that decoders remove, rejoining
                        // the line.
                        stringBuilder.Append("=\r\n");
                        posStart = i + 1;
                    }
                }
            }
			
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns true for an empty string and false as soon as any char is above 127.
        /// </summary>
        private static bool IsAscii(string chars)
        {
            for (int i = 0 ; i < chars.Length ; i++)
                if (chars[i] > 127)
                    return false;
			
            return true;
        }

        /// <summary>
        /// Produces an RFC 2047 encoded word: charset name, B for base64, then the base64 of the
        /// header bytes.
        /// </summary>
        private static string ConvertHeader(string header, Encoding encoding)
        {
            return String.Format("=?{0}?B?{1}?=", encoding.BodyName, Convert.ToBase64String(encoding.GetBytes(header)));
        }

        /// <summary>
        /// The key string is turned into bytes as UTF-16, two bytes per character, so only 8, 12 or
        /// 16 characters give a 128, 192 or 256-bit key that Rijndael accepts.
        /// </summary>
        private static string EncryptMessage(string key, byte[] text)
        {
            using (MemoryStream memStreamInst = new MemoryStream())
            using (CryptoStream cryptStreamInst = new CryptoStream(memStreamInst, (new RijndaelManaged()).CreateEncryptor(Encoding.Unicode.GetBytes(key), new byte[16]), CryptoStreamMode.Write))
            {
                cryptStreamInst.Write(text, 0, text.Length);
                // FlushFinalBlock writes the padded last block; reading the memory stream before
                // it would lose the tail of the ciphertext.
                cryptStreamInst.FlushFinalBlock();
                return Convert.ToBase64String(memStreamInst.ToArray());
            }
        }
    }
}
