// Stands in for the file vault's client library (Seagull.Librarian.RepositoryClientSupport), which is not in
// the repo: the data service reaches no vault here.
using System;

namespace Seagull.Librarian
{
	public class RepositoryClientSupport
	{
		/// <summary>
		/// No file vault is reachable here, so no path is in one.
		/// </summary>
		public bool Exists(string path)
		{
			return false;
		}
	}
}
