/*
 * Avro specific record that maps a parsed schema's four fields to typed properties, so the Avro
 * library can read and write it by field position. Get and Put switch on that position, whose
 * order must match the field order in the schema JSON: 0 id, 1 mptype, 2 time, 3 message.
 */
namespace com.zenronex.data {
	using System;
	using Avro;
	using Avro.Specific;
	
	public class MadPick : SpecificRecord {
		/// <summary>
		/// Parsed once for the type; time and message are unions of string and null, so those
		/// properties may hold null, while id is a plain string and mptype a MadPickType enum.
		/// </summary>
		private static Schema _SCHEMA = Schema.Parse("{\"type\":\"record\",\"name\":\"MadPick\",\"namespace\":\"com.zenronex.data\",\"fields\":[{\"name\":\"id\",\"type\":\"string\"},{\"name\":\"mptype\",\"type\":{\"type\":\"enum\",\"name\":\"MadPickType\",\"namespace\":\"com.zenronex.data\",\"symbols\":[\"HB\",\"NewLong\",\"NewShort\",\"NewStop\",\"StopUpdate\",\"RollOver\",\"Exit\",\"Market\",\"Update\",\"LongEntry\",\"ShortEntry\",\"ExitEntry\",\"LongUpdate\",\"ShortUpdate\"]}},{\"name\":\"time\",\"type\":[\"string\",\"null\"]},{\"name\":\"message\",\"type\":[\"string\",\"null\"]}]}");
		private string _id;
		private com.zenronex.data.MadPickType _mptype;
		private string _time;
		private string _message;
		public override Schema Schema {
			get {
				return MadPick._SCHEMA;
			}
		}
		public string id {
			get {
				return this._id;
			}
			set {
				this._id = value;
			}
		}
		public com.zenronex.data.MadPickType mptype {
			get {
				return this._mptype;
			}
			set {
				this._mptype = value;
			}
		}
		public string time {
			get {
				return this._time;
			}
			set {
				this._time = value;
			}
		}
		public string message {
			get {
				return this._message;
			}
			set {
				this._message = value;
			}
		}
		/// <summary>
		/// Any position outside 0 to 3 throws AvroRuntimeException; for example Get(4) fails with
		/// "Bad index 4 in Get()".
		/// </summary>
		public override object Get(int fieldPos) {
			switch (fieldPos) {
			case 0: return this.id;
			case 1: return this.mptype;
			case 2: return this.time;
			case 3: return this.message;
			default: throw new AvroRuntimeException("Bad index " + fieldPos + " in Get()");
			}
		}
		/// <summary>
		/// Each value is cast to the property's type, so an object of another type throws
		/// InvalidCastException. A null passes the string casts but not the MadPickType cast.
		/// </summary>
		public override void Put(int fieldPos, object fieldValue) {
			switch (fieldPos) {
			case 0: this.id = (System.String)fieldValue; break;
			case 1: this.mptype = (com.zenronex.data.MadPickType)fieldValue; break;
			case 2: this.time = (System.String)fieldValue; break;
			case 3: this.message = (System.String)fieldValue; break;
			default: throw new AvroRuntimeException("Bad index " + fieldPos + " in Put()");
			}
		}
	}
}
