using System;
using System.Collections.Generic;

namespace mercApp.models
{
	public class Localization : ChangeEventSource<Localization>
	{
		public Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>
		/// The text of the key with each {name} filled by the value that follows the name; the key
		/// itself when it has no text.
		/// </summary>
		public string Get(string key, params object[] namesAndValues)
		{
			string text;
			if (!texts.TryGetValue(key, out text)) return key;

			for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
			{
				text = text.Replace("{" + namesAndValues[i] + "}", Convert.ToString(namesAndValues[i + 1]));
			}
			return text;
		}
	}
}
