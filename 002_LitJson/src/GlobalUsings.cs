// EVTALIASystemLanguage is Unity's SystemLanguage under another name: MasterObject returns
// Application.systemLanguage as it, and LocaleManager passes it where SystemLanguage is expected.
global using EVTALIASystemLanguage = UnityEngine.SystemLanguage;
