/*
 * Holds serialized language settings: a default language, a path for language data, and an
 * override language that, unlike the other two, can also be set at runtime.
 */
using UnityEngine;

namespace Game.Localization
{
	public class LocalizationConfig : ScriptableObject
	{
		[SerializeField] private string _defaultLanguage;
		[SerializeField] private string _languagesPath;
		[SerializeField] private string _forceLanguage;

		public string defaultLanguage { get { return _defaultLanguage; } }
		public string languagesPath { get { return _languagesPath; } }

		public string forceLanguage
		{
			get { return _forceLanguage; }
			set { _forceLanguage = value; }
		}
	}
}
