using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Holds the framework SocketInformation that Socket.DuplicateAndClose returns, boxed, so it can
	/// be handed back to the Socket(SocketInformation) constructor. A class, so that attaching the
	/// framework value through IWrapper changes this object and not a boxed copy.
	/// </summary>
	public class SocketInformation : IWrapper {
		internal object NativeInformation;

		internal SocketInformation() {
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeInformation = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeInformation;
		}
	}
}
