using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Holds the framework LingerOption that Socket.LingerState returns, so it can be set back on a
	/// socket through the same property.
	/// </summary>
	public class LingerOption : IWrapper {
		internal object NativeOption;

		internal LingerOption() {
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeOption = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeOption;
		}
	}
}
