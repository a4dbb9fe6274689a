// Stand-in for TinyLocalization's LocalizationManager: reads the game's strings file
// Resources/Localization.txt, lines "KEY=Text" ('#' starts a comment line).
using System.Collections.Generic;
using UnityEngine;

namespace TinyLocalization
{
	public class LocalizationManager
	{
		static LocalizationManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string> ();

		public static LocalizationManager Instance {
			get { return instance ?? (instance = new LocalizationManager ()); }
		}

		LocalizationManager ()
		{
			TextAsset file = Resources.Load ("Localization") as TextAsset;
			if (file == null)
				return;
			foreach (string line in file.text.Split ('\n')) {
				int eq = line.IndexOf ('=');
				if (eq > 0 && !line.StartsWith ("#"))
					texts [line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
			}
		}

		// A missing key returns the key itself.
		public string GetLocalizedText (string key)
		{
			string text;
			return texts.TryGetValue (key, out text) ? text : key;
		}
	}
}
