	namespace NativeDialogModes
{
	/// <summary>
	/// Modos de creación de los diálogos nativos: Facebook(FSASSD), WebView
	/// </summary>
	public enum eModes {
		/// <summary>
		/// WEBVIEW_DIALOG_MODE is 0 and therefore the default mode.
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG,
	}
}
