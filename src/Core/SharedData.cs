/*
 * Process-wide key/value store; Get returns null for a missing key, so a stored null and an absent
 * key look the same, and Set overwrites.
 */
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Core
{
	public static class SharedData
	{
		private static readonly Dictionary<string, object> Data = new Dictionary<string, object>();
		
		public static object Get(string key)
		{
			return Data.TryGetValue(key, out object data) ? data : null;
		}

		public static void Set(string key, object value)
		{
			if (Data.ContainsKey(key))
			{
				Data[key] = value;
			}
			else
			{
				Data.Add(key, value);
			}
		}
	}
}
