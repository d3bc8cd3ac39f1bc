// Temporary: members that 005 calls in libraries other issues are still writing. Each goes once its
// owner's library lands (then 005 references that library instead).
//  - Seagull.Librarian.RepositoryClientSupport (the Librarian issue)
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
