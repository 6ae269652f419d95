// Replaces the utility library's command bars: a toolbar is a Windows Forms tool strip whose buttons
// carry a tooltip, a rebar stacks toolbars at the top of a form.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talrevan.Client.UI.UtilityLibrary.CommandBars
{
    public class ToolBarItem : ToolStripButton
    {
        public string ToolTip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }
    }

    public class ToolBarEx : ToolStrip
    {
        public new readonly List<ToolBarItem> Items = new List<ToolBarItem>();

        public ToolBarEx()
        {
            Dock = DockStyle.None;
            GripStyle = ToolStripGripStyle.Hidden;
        }

        public void AddItem(ToolBarItem item)
        {
            Items.Add(item);
            base.Items.Add(item);
        }
    }

    public class ReBar : Panel
    {
        public readonly BandCollection Bands;

        public ReBar()
        {
            Bands = new BandCollection(this);
            Dock = DockStyle.Top;
            Height = 0;
        }

        public class BandCollection
        {
            private readonly ReBar owner;

            public BandCollection(ReBar owner)
            {
                this.owner = owner;
            }

            public void Add(ToolBarEx toolBar)
            {
                // Bands are stacked in the order added and stay fixed, unlike Windows rebar bands,
                // which the user can drag.
                toolBar.Location = new System.Drawing.Point(0, owner.Height);
                toolBar.Width = owner.Width;
                toolBar.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                owner.Controls.Add(toolBar);
                owner.Height += toolBar.Height;
            }
        }
    }
}
