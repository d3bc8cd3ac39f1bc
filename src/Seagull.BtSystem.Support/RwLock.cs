using System.Threading;

// In Seagull.BtSystem so that DbProviderProperties (Seagull.BtSystem.DataAccess) finds its base as written.
namespace Seagull.BtSystem
{
	/// <summary>
	/// Base of settings read by many threads and written by few: values are read under a shared
	/// lock and set under an exclusive one.
	/// </summary>
	public abstract class RwLock
	{
		private readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		protected string GetValueWithLock(string value)
		{
			m_lock.EnterReadLock();
			try
			{
				return value;
			}
			finally
			{
				m_lock.ExitReadLock();
			}
		}

		protected void SetValueWithLock(ref string field, string value)
		{
			m_lock.EnterWriteLock();
			try
			{
				field = value;
			}
			finally
			{
				m_lock.ExitWriteLock();
			}
		}
	}
}
