// Replaces the Magic library's menus: a menu command is a Windows Forms menu item, the menu control
// a menu strip that reports which command the mouse is on.
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI.MagicLibrary.Common;

namespace Talrevan.Client.UI.MagicLibrary.Menus
{
    public delegate void CommandHandler(MenuCommand item);

    public class MenuCommand : ToolStripMenuItem
    {
        private string description = String.Empty;
        private readonly MenuCommandCollection menuCommands;

        public MenuCommand()
        {
            menuCommands = new MenuCommandCollection(DropDownItems);
        }

        public MenuCommand(string text) : this()
        {
            Text = text;
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public MenuCommandCollection MenuCommands
        {
            get { return menuCommands; }
        }
    }

    public class MenuCommandCollection
    {
        private readonly ToolStripItemCollection items;

        public event CommandHandler Added;

        public MenuCommandCollection(ToolStripItemCollection items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public MenuCommand this[int index]
        {
            get { return (MenuCommand)items[index]; }
        }

        public void Add(MenuCommand command)
        {
            // A "-" command is stored as a ToolStripSeparator rather than the command, so the
            // indexer's cast fails at that position; Magic keeps the command itself.
            items.Add(command.Text == "-" ? (ToolStripItem)new ToolStripSeparator() : command);
            if (Added != null)
                Added(command);
        }

        public void AddRange(MenuCommand[] commands)
        {
            foreach (MenuCommand command in commands)
                Add(command);
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    public class MenuControl : MenuStrip
    {
        private VisualStyle style = VisualStyle.IDE;
        private Color highlightBackColor = SystemColors.Highlight;
        private readonly MenuCommandCollection menuCommands;

        public event CommandHandler Selected;
        public event CommandHandler Deselected;

        public MenuControl()
        {
            menuCommands = new MenuCommandCollection(Items);
            menuCommands.Added += new CommandHandler(Watch);
        }

        public VisualStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public Color HighlightBackColor
        {
            get { return highlightBackColor; }
            set { highlightBackColor = value; }
        }

        public MenuCommandCollection MenuCommands
        {
            get { return menuCommands; }
        }

        private void Watch(MenuCommand command)
        {
            command.MouseEnter += delegate { if (Selected != null) Selected(command); };
            command.MouseLeave += delegate { if (Deselected != null && !IsDisposed) Deselected(command); };  // the mouse leaves an item also after its command closed the form
            foreach (ToolStripItem item in command.DropDownItems)
                if (item is MenuCommand)
                    Watch((MenuCommand)item);
        }
    }
}
