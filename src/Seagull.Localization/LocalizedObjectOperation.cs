namespace Seagull.Localization
{
	public static class LocalizedObjectOperation
	{
		/// <summary>
		/// The text of key in the given dictionary of the resource assembly, in the current UI culture.
		/// </summary>
		public static string GetString(string resourceAssembly, string resourceDictionary, string resourceKey)
		{
			return LocalizeDictionary.Instance.GetResourceManager(resourceAssembly, resourceDictionary).GetString(resourceKey);
		}
	}
}
