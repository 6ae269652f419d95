/*
 * Menu command that does nothing and returns true.
 */
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class Option : AbstractMenuCommand
    {
        public override bool Run()
        {
            return true;
        }
    }
}
