namespace Leguar.TotalJSON {

	using System;

	/// <summary>
	/// Fields with this attribute are included as JSON items in deserialization. If class has even one field with this attribute then other serializable fields must use <c>ExcludeFromJSONSerializeAttribute</c> to be excluded.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = false)]
	public sealed class IncludeToJSONSerializeAttribute : Attribute {

		/// <summary>
		/// Once a class has one field with this attribute, its other serializable fields need
		/// ExcludeFromJSONSerialize to stay out.
		/// </summary>
		public IncludeToJSONSerializeAttribute() {
		}

	}

}
