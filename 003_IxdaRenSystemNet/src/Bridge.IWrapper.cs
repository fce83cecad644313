namespace Bridge {
	/// <summary>
	/// Implemented by every wrapper of this library, so code that only knows the wrapper type (the
	/// enumerators, Equals, the unwrapping of arguments) can attach or read the framework object it
	/// forwards to.
	/// </summary>
	internal interface IWrapper {
		/// <summary>
		/// Replaces the framework object the wrapper forwards to, without checking its type.
		/// </summary>
		void SetWrappedObject(object obj);
		/// <summary>
		/// Returns the framework object the wrapper forwards to, or null if none is attached.
		/// </summary>
		object GetWrappedObject();
	}
}
