/*
 * Holds one user-defined email header as a name and value pair; the constructor stores its
 * arguments directly, while both property setters pass the new value to IOBase.CheckForNull before
 * storing it.
 */
using System;

namespace MiroRex.Mail
{
	/// <summary>
	/// User Defined Email Headers
	/// </summary>
	[Serializable]
	public sealed class Header
	{
        #region fields

        private string name;
        private string value;

        #endregion

        #region constructor

        private Header()
        {}
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Header Name (e.g. "List-Unsubscribe")</param>
        /// <param name="value">Header Value (e.g. "http://www.test.example/unsubscribe.asp")</param>
        public Header(string name,string value)
        {
            // Unlike the setters, this skips IOBase.CheckForNull, so null can be stored here.
            this.name = name;
            this.value = value;
        }

        #endregion

        public string Name 
        {
            get { return name; }
            set
            {
                IOBase.CheckForNull(value);
                name = value;
            }
        }
        public string Value 
        {
            get { return this.value; }
            set
            {
                IOBase.CheckForNull(value);
                // this.value names the field, since plain value is the setter's incoming argument.
                this.value = value;
            }
        }
	}
}
