using System;
using System.Text.RegularExpressions;

namespace Talrevan.Client.UI.Controls.TextBox
{
    /// <summary>
    /// A text box whose text must match a regular expression; it is valid while it does.
    /// </summary>
    public class RegExTextBox : System.Windows.Forms.TextBox
    {
        private string regularExpression = String.Empty;

        public string RegularExpression
        {
            get { return regularExpression; }
            set { regularExpression = value; }
        }

        public bool IsValid
        {
            get { return Regex.IsMatch(Text, regularExpression); }
        }
    }
}
