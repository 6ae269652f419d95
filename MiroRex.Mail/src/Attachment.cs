using System;
using System.IO;

namespace MiroRex.Mail
{
    /// <summary>
    /// A file attached to an email message, held base64 encoded.
    /// </summary>
    [Serializable]
    public sealed class Attachment
    {
        private string contentType;
        private string fileName;
        private string fileBase64Data;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">Path of the file to attach; it is read at once</param>
        /// <param name="contentType">MIME type of the file (e.g. "application/octet-stream")</param>
        public Attachment(string path, string contentType)
        {
            this.contentType = contentType;
            this.fileName = Path.GetFileName(path);
            this.fileBase64Data = IOBase.SplitBase64String(Convert.ToBase64String(IOBase.ReadFile(path)));
        }

        public string ContentType
        {
            get { return contentType; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public string FileBase64Data
        {
            get { return fileBase64Data; }
        }
    }
}
