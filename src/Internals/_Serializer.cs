using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Turns values into the JSON text that crosses to native code, and back.
	/// The format:
	/// - null, strings, booleans and numbers are JSON's own; an enum is its number.
	/// - arrays, lists and other sequences are JSON arrays, read back as object[].
	/// - dictionaries are JSON objects whose keys are the keys' text, read back as
	///   Dictionary&lt;object, object&gt; with string keys.
	/// - a wrapper is a reference {"_class": "ACAccount", "_uuid": "..."}, its native class name
	///   and Uuid, read back as the wrapper that _ObjectCache gives for that Uuid.
	/// - integers are read back as long, other numbers as double.
	/// </summary>
	internal static class _Serializer
	{
		const string ClassKey = "_class";
		const string UuidKey = "_uuid";

		static readonly Dictionary<string, Type> _wrapperTypes = new Dictionary<string, Type>();


		internal static string _Serialize(object value) {
			return _ToToken(value).ToString(Formatting.None);
		}


		internal static object _Deserialize(string json) {
			if (json == null || json.Length == 0) {
				return null;
			}
			// Date-like strings stay strings.
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None }) {
				return _FromToken(JToken.Load(reader));
			}
		}


		static JToken _ToToken(object value) {
			if (value == null) {
				return JValue.CreateNull();
			}
			_IosBaseClass wrapper = value as _IosBaseClass;
			if (wrapper != null) {
				return new JObject(new JProperty(ClassKey, wrapper.GetType().Name), new JProperty(UuidKey, wrapper.Uuid));
			}
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null) {
				JObject obj = new JObject();
				foreach (DictionaryEntry entry in dictionary) {
					obj[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = _ToToken(entry.Value);
				}
				return obj;
			}
			IEnumerable sequence = value as IEnumerable;
			if (sequence != null && !(value is string)) {
				JArray array = new JArray();
				foreach (object item in sequence) {
					array.Add(_ToToken(item));
				}
				return array;
			}
			return JToken.FromObject(value);
		}


		static object _FromToken(JToken token) {
			switch (token.Type) {
			case JTokenType.Object:
				JObject obj = (JObject)token;
				if (obj.Count == 2 && obj[ClassKey] != null && obj[UuidKey] != null) {
					return _ObjectCache._Create(_WrapperType((string)obj[ClassKey]), (string)obj[UuidKey]);
				}
				Dictionary<object, object> dictionary = new Dictionary<object, object>();
				foreach (JProperty property in obj.Properties()) {
					dictionary[property.Name] = _FromToken(property.Value);
				}
				return dictionary;
			case JTokenType.Array:
				List<object> items = new List<object>();
				foreach (JToken item in token) {
					items.Add(_FromToken(item));
				}
				return items.ToArray();
			default:
				return ((JValue)token).Value;
			}
		}


		/// <summary>
		/// The wrapper class of this library that carries the native class name; NSObject when
		/// none does.
		/// </summary>
		static Type _WrapperType(string className) {
			lock (_wrapperTypes) {
				if (_wrapperTypes.Count == 0) {
					foreach (Type type in typeof(_IosBaseClass).Assembly.GetTypes()) {
						if (type.IsSubclassOf(typeof(_IosBaseClass)) && !type.IsAbstract) {
							_wrapperTypes[type.Name] = type;
						}
					}
				}
				Type found;
				return _wrapperTypes.TryGetValue(className, out found) ? found : typeof(NSObject);
			}
		}
	}
}
