using System;

namespace QuadaVan.Serialization {
	/// <summary>
	/// Exception type for serialization failures; each constructor passes its message and inner
	/// exception straight to Exception.
	/// </summary>
	public class QuadaVanSerializeException : Exception {
		public QuadaVanSerializeException() { }
		public QuadaVanSerializeException(string message) : base(message) { }
		public QuadaVanSerializeException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class QuadaVanSerializeAttribute : Attribute {
		/// <summary>
		/// Set only by the constructor and stored exactly as passed, null included.
		/// </summary>
		public readonly String Name;
		public QuadaVanSerializeAttribute(string name) {
			Name = name;
		}
	}

}
