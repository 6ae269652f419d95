/*
 * Menu command that only shows a warning that this feature is for full-version users.
 */
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PrepareShutDown : AbstractMenuCommand
    {
        public override bool Run()
        {
            MessageBox.Show("本功能只限正式版用户使用！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }
}
