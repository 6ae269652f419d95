namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// “更多...”链接打开的网站列表，与“更多>>”的网站列表对话框相同。
    /// </summary>
    public class TargetWebListDialog : TargetWebListViewDialog
    {
    }
}
