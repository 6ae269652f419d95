using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Label
{
    public enum UrlType { Unknown, Http, Mailto, File }

    /// <summary>
    /// Describes a property for the designer; the text is the description's resource key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SRDescriptionAttribute : DescriptionAttribute
    {
        public SRDescriptionAttribute(string description) : base(description)
        {
        }
    }

    /// <summary>
    /// A label that cuts text too long for it with an ellipsis, aligned as Alignment says.
    /// </summary>
    public class EllipsisLabel : System.Windows.Forms.Label
    {
        private ContentAlignment alignment = ContentAlignment.MiddleLeft;

        public EllipsisLabel()
        {
            AutoEllipsis = true;
        }

        public ContentAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; TextAlign = value; }
        }
    }
}
