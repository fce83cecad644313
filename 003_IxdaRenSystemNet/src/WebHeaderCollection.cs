using System;
using System.Reflection;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net {
	/// <summary>
	/// Wraps a framework header collection held in NativeCollection. The request and response
	/// wrappers hand out the framework's own collection, so a header set here reaches the request.
	/// </summary>
	public class WebHeaderCollection : IWrapper {
		internal object NativeCollection;

		public WebHeaderCollection() {
			this.NativeCollection = Activator.CreateInstance(ReflectionCache.Types[19], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
		}

		public string this[string name] {
			get { return (string)InvokeInner(530, new object[] { name }); }
			set { InvokeInner(531, new object[] { name, value }); }
		}

		public override string ToString() {
			return this.NativeCollection.ToString();
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeCollection = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeCollection;
		}

		private object InvokeInner(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.NativeCollection, arguments);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}
	}
}
