// Small working replacement of the LitJson plug-in (JsonMapper, JsonData): only the members the game calls, the JSON work done by Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public interface IJsonWrapper
	{
	}

	/// <summary>
	/// Has no members here, unlike LitJson's JsonWriter, which writes JSON text.
	/// </summary>
	public class JsonWriter
	{
	}

	public class JsonData : IJsonWrapper
	{
		readonly JToken token;

		internal JsonData(JToken token)
		{
			this.token = token;
		}

		public JsonData this[string prop_name]
		{
			get
			{
				JObject obj = token as JObject;
				if (obj == null) throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
				JToken value;
				if (!obj.TryGetValue(prop_name, out value)) throw new KeyNotFoundException(prop_name);
				return Wrap(value);
			}
		}

		internal static JsonData Wrap(JToken token)
		{
			return token == null || token.Type == JTokenType.Null ? null : new JsonData(token);
		}

		public override string ToString()
		{
			JValue value = token as JValue;
			// Numbers are formatted with the invariant culture here, whereas LitJson uses the
			// current culture.
			if (value != null) return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
			return token.Type == JTokenType.Array ? "JsonData array" : "JsonData object";
		}
	}

	public static class JsonMapper
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			DateParseHandling = DateParseHandling.None,
			FloatParseHandling = FloatParseHandling.Double,
		};

		public static JsonData ToObject(string json)
		{
			return JsonData.Wrap(JsonConvert.DeserializeObject<JToken>(json, settings));
		}

		public static T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}
}
