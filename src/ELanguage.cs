/// <summary>
/// The languages SettingPopup cycles through; their names must match Localization.language, which
/// it parses.
/// </summary>
public enum ELanguage {
	English = 0,
	Korean,
	Spanish,
	Russian,
	German,
	French,
}
