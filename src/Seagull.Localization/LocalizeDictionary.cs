using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Seagull.Localization
{
	/// <summary>
	/// Finds the string tables ("dictionaries") of resource assemblies: dictionary D of assembly A is
	/// the resources embedded in A whose name ends in ".D.resources". One manager per table.
	/// </summary>
	public class LocalizeDictionary
	{
		private static readonly LocalizeDictionary instance = new LocalizeDictionary();
		private readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

		public static LocalizeDictionary Instance
		{
			get { return instance; }
		}

		public ResourceManager GetResourceManager(string resourceAssembly, string resourceDictionary)
		{
			string key = resourceAssembly + ":" + resourceDictionary;
			lock (managers)
			{
				ResourceManager manager;
				if (!managers.TryGetValue(key, out manager))
				{
					Assembly assembly = LoadAssembly(resourceAssembly);
					string baseName = resourceAssembly + "." + resourceDictionary;
					foreach (string name in assembly.GetManifestResourceNames())
					{
						if (name.EndsWith("." + resourceDictionary + ".resources", StringComparison.Ordinal))
						{
							baseName = name.Substring(0, name.Length - ".resources".Length);
							break;
						}
					}
					manager = new ResourceManager(baseName, assembly);
					managers.Add(key, manager);
				}
				return manager;
			}
		}

		private static Assembly LoadAssembly(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name == name)
					return assembly;
			}
			return Assembly.Load(name);
		}
	}
}
