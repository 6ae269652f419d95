// Replaces the Windows shell wrappers: ShellExecute opens through the desktop's opener (xdg-open; this
// Mono's own shell execute finds none), the shell autocomplete object becomes Windows Forms autocomplete.
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Talrevan.Client.Shell
{
    public class ShellExecute
    {
        private string path;

        public string Path
        {
            set { path = value; }
        }

        public void Execute()
        {
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
        }
    }

    public class ShellApi
    {
        public struct ComboBoxInfo
        {
            public int cbSize;
            public IntPtr hwndEdit;
        }

        /// <summary>A Windows Forms combo box has no edit window of its own: its own handle is given.</summary>
        public static bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo info)
        {
            if (!(Control.FromHandle(hwndCombo) is ComboBox))
                return false;
            info.hwndEdit = hwndCombo;
            return true;
        }
    }

    public class SourceCustomList
    {
        private string[] stringList = new string[0];

        public string[] StringList
        {
            get { return stringList; }
            set { stringList = value; }
        }
    }

    public class ShellAutoComplete
    {
        [Flags]
        public enum AutoCompleteOptions
        {
            SHACF_DEFAULT = 0, SHACF_FILESYSTEM = 1, SHACF_URLHISTORY = 2, SHACF_FILESYS_ONLY = 0x10,
            SHACF_FILESYS_DIRS = 0x20,
            ACO_AUTOSUGGEST = 0x100, ACO_AUTOAPPEND = 0x200, ACO_SEARCH = 0x400, ACO_FILTERPREFIXES = 0x800,
            ACO_USETAB = 0x1000, ACO_UPDOWNKEYDROPSLIST = 0x2000
        }

        private IntPtr editHandle;
        private AutoCompleteOptions acOptions = AutoCompleteOptions.ACO_AUTOSUGGEST;
        private object listSource;

        public IntPtr EditHandle
        {
            set { editHandle = value; }
        }

        public AutoCompleteOptions ACOptions
        {
            get { return acOptions; }
            set { acOptions = value; }
        }

        public object ListSource
        {
            get { return listSource; }
            set { listSource = value; }
        }

        /// <summary>Gives the text box or combo box the list's strings as suggestions, or takes them away.</summary>
        public void SetAutoComplete(bool enable)
        {
            Control control = Control.FromHandle(editHandle);
            if (control == null)
                throw new InvalidOperationException("No edit control for the handle.");
            AutoCompleteMode mode = AutoCompleteMode.None;
            if (enable)
            {
                // Only the suggest and append flags act here; the filesystem, URL-history, tab,
                // search and prefix flags are ignored, unlike Windows shell autocomplete, which
                // acts on them.
                bool suggest = (acOptions & AutoCompleteOptions.ACO_AUTOSUGGEST) != 0;
                bool append = (acOptions & AutoCompleteOptions.ACO_AUTOAPPEND) != 0;
                mode = suggest && append ? AutoCompleteMode.SuggestAppend : append ? AutoCompleteMode.Append : AutoCompleteMode.Suggest;
            }
            AutoCompleteStringCollection source = new AutoCompleteStringCollection();
            if (listSource is SourceCustomList)
                source.AddRange(((SourceCustomList)listSource).StringList);
            if (control is ComboBox)
            {
                ((ComboBox)control).AutoCompleteCustomSource = source;
                ((ComboBox)control).AutoCompleteSource = AutoCompleteSource.CustomSource;
                ((ComboBox)control).AutoCompleteMode = mode;
            }
            else if (control is TextBox)
            {
                ((TextBox)control).AutoCompleteCustomSource = source;
                ((TextBox)control).AutoCompleteSource = AutoCompleteSource.CustomSource;
                ((TextBox)control).AutoCompleteMode = mode;
            }
        }
    }
}
