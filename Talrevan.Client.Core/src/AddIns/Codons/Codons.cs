using System;
using System.Collections;
using System.Windows.Forms;
using Talrevan.Client.Core.AddIns.Conditions;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Talrevan.Client.UI.UtilityLibrary.CommandBars;

namespace Talrevan.Client.Core.AddIns.Codons
{
    /// <summary>
    /// Names the XML element of the .addin file that a codon class reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CodonNameAttribute : Attribute
    {
        private string name;

        public CodonNameAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }

    public interface ICodon
    {
        string ID { get; }

        object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action);
    }

    public abstract class AbstractCodon : ICodon
    {
        /// <summary>
        /// Required, because it names the node below that holds this codon's children.
        /// </summary>
        [XmlMember("id", IsRequired = true)]
        private string id = null;

        [XmlMember("class")]
        private string className = null;

        private AddIn addIn;

        public string ID
        {
            get { return id; }
        }

        public string Class
        {
            get { return className; }
        }

        public AddIn AddIn
        {
            get { return addIn; }
            set { addIn = value; }
        }

        public abstract object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action);

        /// <summary>
        /// By default the tag is dropped and the three-argument overload runs. Codons that pass the
        /// tag on override this one.
        /// </summary>
        public virtual object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
        {
            return BuildItem(owner, subItems, action);
        }

        /// <summary>Creates the codon's class; a command gets the owner and tag it runs for.</summary>
        protected object CreateObject(object owner, object tag)
        {
            object o = AddIn.CreateObject(Class);
            // Owner and tag are set before the object is returned, so a command has them before
            // Run. A menu command is also a command, so it gets both.
            if (o is AbstractCommand)
                ((AbstractCommand)o).Owner = owner;
            if (o is AbstractMenuCommand)
                ((AbstractMenuCommand)o).Tag = tag;
            return o;
        }
    }

    public interface ICommand
    {
        bool Run();
    }

    public abstract class AbstractCommand : ICommand
    {
        private object owner;

        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public abstract bool Run();
    }

    public abstract class AbstractMenuCommand : AbstractCommand
    {
        private object tag;

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }

    /// <summary>&lt;Class id class&gt;: an object of the class (service, subject, command).</summary>
    [CodonName("Class")]
    public class ClassCodon : AbstractCodon
    {
        public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
        {
            return BuildItem(owner, null, subItems, action);
        }

        /// <summary>
        /// A new object is made on every build. Sub items are ignored, and a Disable action has no
        /// effect.
        /// </summary>
        public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
        {
            return CreateObject(owner, tag);
        }
    }

    /// <summary>&lt;MenuItem id label description icon class&gt;: a menu command running the class's command.
    /// Its child codons are its submenu; label "-" is a separator.</summary>
    [CodonName("MenuItem")]
    public class MenuItemCodon : AbstractCodon
    {
        [XmlMember("label")]
        private string label = String.Empty;

        [XmlMember("description")]
        private string description = String.Empty;

        [XmlMember("icon")]
        private string icon = null;

        public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
        {
            return BuildItem(owner, null, subItems, action);
        }

        public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
        {
            MenuCommand item = new MenuCommand(label);
            item.Description = description;
            // A failing Disable condition leaves the item shown but disabled. Exclude never gets
            // here.
            item.Enabled = action != ConditionFailedAction.Disable;
            if (icon != null)
                item.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap(icon);
            if (Class != null)
            {
                // One command is made per build of the menu, not per click. Run's result is
                // ignored.
                ICommand command = (ICommand)CreateObject(owner, tag);
                item.Click += delegate { command.Run(); };
            }
            // Sub items must all be MenuCommands, or the conversion throws.
            item.MenuCommands.AddRange((MenuCommand[])subItems.ToArray(typeof(MenuCommand)));
            return item;
        }
    }

    /// <summary>&lt;ToolbarItem id label tooltip icon class&gt;: a toolbar button running the class's command.</summary>
    [CodonName("ToolbarItem")]
    public class ToolbarItemCodon : AbstractCodon
    {
        [XmlMember("label")]
        private string label = null;

        [XmlMember("tooltip")]
        private string tooltip = null;

        [XmlMember("icon")]
        private string icon = null;

        public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
        {
            return BuildItem(owner, null, subItems, action);
        }

        public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
        {
            // Child codons are built but ignored; a toolbar item has no sub items.
            ToolBarItem item = new ToolBarItem();
            item.Text = label;
            item.ToolTip = tooltip;
            item.Enabled = action != ConditionFailedAction.Disable;
            if (icon != null)
                item.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap(icon);
            // Without a label the button shows only its image.
            item.DisplayStyle = label == null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (Class != null)
            {
                ICommand command = (ICommand)CreateObject(owner, tag);
                item.Click += delegate { command.Run(); };
            }
            return item;
        }
    }

    /// <summary>&lt;StatusbarItem id text autosize width icon&gt;: the description of one status bar panel.</summary>
    [CodonName("StatusbarItem")]
    public class StatusbarItemCodon : AbstractCodon
    {
        [XmlMember("text")]
        private string text = String.Empty;

        [XmlMember("autosize")]
        private string autoSize = "None";

        /// <summary>
        /// These defaults apply when the element omits the attribute.
        /// </summary>
        [XmlMember("width")]
        private string width = "100";

        [XmlMember("icon")]
        private string icon = null;

        public string Text
        {
            get { return text; }
        }

        public string AutoSize
        {
            get { return autoSize; }
        }

        public string Width
        {
            get { return width; }
        }

        public string Icon
        {
            get { return icon; }
        }

        /// <summary>
        /// Returns the codon itself, so the values stay strings for the reader of the item to
        /// parse.
        /// </summary>
        public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
        {
            return this;
        }
    }
}
