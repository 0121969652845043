namespace Leguar.TotalJSON {

	using System;

	/// <summary>
	/// Fields with this attribute are not included as JSON items in deserialization.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = false)]
	public sealed class ExcludeFromJSONSerializeAttribute : Attribute {

		/// <summary>
		/// Only fields can carry this attribute, and it is not inherited.
		/// </summary>
		public ExcludeFromJSONSerializeAttribute() {
		}

	}

}
