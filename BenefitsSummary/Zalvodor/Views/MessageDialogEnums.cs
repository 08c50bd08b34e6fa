/*
 * Options for a message dialog: its icon, its button set, and the chosen result.
 */
namespace Zalvodor.Views
{
    public enum MessageDialogImage
    {
        None,
        Error,
        Warning,
        Information
    }

    public enum MessageDialogButtons
    {
        Ok,
        OkCancel,
        OkCopyToClipboard
    }

    public enum MessageDialogResult
    {
        Ok,
        Cancel
    }
}
