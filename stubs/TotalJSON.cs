// Stand-in for the part of the Total JSON asset that src/Leguar/TotalJSON lacks: the JSON class,
// with the members that script_expe calls, handing the parsing on to Newtonsoft.Json.
namespace Leguar.TotalJSON {

	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	public class JSON {

		private JObject jObject;

		public static JSON ParseString(string jsonString) {
			return new JSON { jObject = JObject.Parse(jsonString) };
		}

		/// <summary>
		/// Marks the object read-only; none of the members here change it, so there is nothing more to do.
		/// </summary>
		public void SetProtected() {
		}

		public void DebugInEditor(string debugName) {
			UnityEngine.Debug.Log(debugName + ": " + jObject.ToString(Formatting.None));
		}

		public bool GetBool(string key) {
			return jObject.Value<bool>(key);
		}

	}

}
