/*
 * Looks up display text by key; a key missing from the table throws KeyNotFoundException.
 */
using System.Collections.Generic;

public static class Language {

	static Dictionary<string, string> texts = new Dictionary<string, string> {
		{ "_SOUND", "Sound" },
		{ "_ON", "On" },
		{ "_OFF", "Off" }
	};

	public static string Get(string key) {
		return texts[key];
	}
}
