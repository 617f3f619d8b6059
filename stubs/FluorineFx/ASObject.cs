// Stand-in for FluorineFx.ASObject and FluorineFx.ObjectEncoding, written from the calls in src/.
using System.Collections.Generic;

namespace FluorineFx {
	/// <summary>Untyped ActionScript object: named values, as read from or written to AMF.</summary>
	public class ASObject : Dictionary<string, object> {
		public ASObject() { }
	}

	/// <summary>AMF version a ByteArray uses for WriteObject/ReadObject (only AMF3 is implemented).</summary>
	public enum ObjectEncoding {
		AMF0 = 0,
		AMF3 = 3
	}
}
