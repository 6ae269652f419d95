using System;
using System.Collections;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents a collection of attachments.
    /// </summary>
    [Serializable]
    public class AttachmentCollection : CollectionBase
    {
        public Attachment this[int index]
        {
            get { return (Attachment)List[index]; }
        }

        /// <summary>
        /// CollectionBase rejects a null item with ArgumentNullException; returns the new item's
        /// index.
        /// </summary>
        public int Add(Attachment item)
        {
            return List.Add(item);
        }
    }
}
