// Stand-ins for the few members of the UnityScript and Boo runtimes (UnityScript.Lang.Dll, Boo.Lang.dll)
// that the scripts, converted from UnityScript, call.
namespace UnityScript.Lang
{
	// UnityScript's growable array
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }
		public void push(object value) { Add(value); }
	}
}

namespace Boo.Lang
{
	// a function value that UnityScript hands around
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace MiniJSON
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.Json;

	// Stand-in for MiniJSON's decoder: hands on to System.Text.Json and answers as MiniJSON does, with
	// IDictionary, IList, string, number, bool or null (null for text that is not JSON).
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				// A null string throws ArgumentNullException here, while MiniJSON returns null for
				// it.
				using (JsonDocument document = JsonDocument.Parse(json))
					return Read(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
