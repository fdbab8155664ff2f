/*
 * Gives each dialog mode a fixed int; the web view mode is 0, which is also the default value.
 */
namespace NativeDialogModes
{
    public enum eModes : int{ WEBVIEW_DIALOG_MODE = 0, FAST_APP_SWITCH_SHARE_DIALOG = 1 };	// these are the possible modes for a dialog to be in 
}
