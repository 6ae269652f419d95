using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// An email address with its display name.
    /// </summary>
    [Serializable]
    public sealed class EmailAddress
    {
        private string name;
        private string address;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Display name, String.Empty for none</param>
        /// <param name="address">Address (e.g. "user@example.test")</param>
        public EmailAddress(string name, string address)
        {
            this.name = name;
            this.address = address;
        }

        public string Name
        {
            get { return name; }
        }

        public string Address
        {
            get { return address; }
        }
    }
}
