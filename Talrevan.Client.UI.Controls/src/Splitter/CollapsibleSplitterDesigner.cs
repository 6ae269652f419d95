/*
 * A Windows Forms designer that hides the IsCollapsed, BorderStyle and Size properties from the
 * design-time property list of the control it is attached to.
 */
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Talrevan.Client.UI.Controls.Splitter
{
    public class CollapsibleSplitterDesigner : ControlDesigner
    {
        public CollapsibleSplitterDesigner()
        {
        }

        /// <summary>
        /// Runs before the designer exposes the component's properties, so removing these keys
        /// keeps them out of the property grid; removing a key that is absent does nothing.
        /// </summary>
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            properties.Remove("IsCollapsed");
            properties.Remove("BorderStyle");
            properties.Remove("Size");
        }
    }
}
