using System;
using Talrevan.Client.UI.MagicLibrary.Controls;

namespace Talrevan.Client.UI.Controls.Tab
{
    /// <summary>
    /// The page of a ShadowTabControl: a tab page with the light face colour the control paints its tabs in.
    /// </summary>
    public class ShadowTabPage : TabPage
    {
        public ShadowTabPage()
        {
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
        }
    }
}
