/*
 * Add-in codon that builds an AbstractTabPage from an add-in entry. When the entry names a class,
 * the codon creates that class as the page's content panel. The required title goes through
 * StringParserService before the page uses it.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.AddIns.Conditions;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.MagicLibrary.Controls;
using Talrevan.Client.ApplicationBase.Gui.Components;

namespace Talrevan.Client.Core.AddIns.Codons
{
	[CodonName("AbstractTabPage")]
	public class TabPageCodon : AbstractCodon
    {
        /// <summary>
        /// Read from the required title attribute of the add-in entry.
        /// </summary>
        [XmlMemberAttribute("title", IsRequired = true)]
        private string title = null;
 	    public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}
		
		public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
		{
			AbstractTabPage page = new AbstractTabPage();
            StringParserService stringParserService = (StringParserService)ServiceManager.Services.GetService(typeof(StringParserService));
            // With no class given, the page has no content panel and keeps its default background
            // colour.
            if (Class != null)
            {
                // The named class must derive from AbstractPagePanel, or the cast throws.
                page.ContentPanel = (AbstractPagePanel)AddIn.CreateObject(this.Class);
                page.BackColor = Color.FromArgb(240, 240, 240);
            }
		    page.Title = stringParserService.Parse(this.Title);
			return page;				
		}
		
		/// <summary>
		/// Overload without a tag; it forwards a null tag to the main BuildItem.
		/// </summary>
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			return BuildItem(owner, null, subItems, action);
		}
	}
}
