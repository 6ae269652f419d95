using System;
using System.Collections;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents a collection of email addresses.
    /// </summary>
    [Serializable]
    public class EmailAddressCollection : CollectionBase
    {
        public EmailAddress this[int index]
        {
            get { return (EmailAddress)List[index]; }
        }

        /// <summary>
        /// CollectionBase rejects a null item with ArgumentNullException; the return value is the
        /// index the item got.
        /// </summary>
        public int Add(EmailAddress item)
        {
            return List.Add(item);
        }

        public int Add(string name, string address)
        {
            return this.Add(new EmailAddress(name, address));
        }
    }
}
