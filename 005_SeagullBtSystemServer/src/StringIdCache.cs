using System;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
  /// <summary>
  /// This class maintains the look up cache used to match strings to data base IDs
  /// used in files and printed labels.
  /// </summary>
  internal class StringIdCache : EntitySourcedCache<StringKeyInfo>
  {
    /// <summary>
    /// Sentinel ID returned for a null or empty text instead of searching, so callers can tell an
    /// empty text apart from a text that was not found (int.MinValue).
    /// </summary>
    private const int cnEmptyNullStringID = -2147483647;

    protected StringIdCache(ECacheLoadMethod loadMethod) : base(loadMethod)
    {
    }


    /// <summary>
    /// Copies the search key and text onto the entity before a lookup; the base does nothing, so
    /// subclasses that search by text must override it.
    /// </summary>
    protected virtual void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
    {
    }

    /// <summary>
    /// Copys the ID to a new type item.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns></returns>
    protected override StringKeyInfo CopyItemID(int id)
    {
      StringKeyInfo info = new StringKeyInfo();
      info.ID = id;

      return info;
    }

    /// <summary>
    /// Finds the cache ID using the passed string.
    /// </summary>
    /// <param name="sText">The string to match.</param>
    /// <param name="entity">The entity.</param>
    /// <returns>The ID of the matched item, or int.MinValue</returns>
    public int FindId(string sText, BaseDataEntity entity)
    {
      if (string.IsNullOrEmpty(sText))
      {
        return cnEmptyNullStringID;
      }
      else
      {
        StringKeyInfo info = new StringKeyInfo(sText);

        // Clears every selection flag first so that only the fields ItemToEntity flags afterwards
        // take part in the lookup.
        entity.ToggleAllSelected(false);
        ItemToEntity(info, sText, entity);
        // The info.MatchKey predicate is checked against the cached items; the entity is what gets
        // passed on for anything the predicate does not find there.
        StringKeyInfo findInfo = Find(new Predicate<StringKeyInfo>(info.MatchKey), entity, 2, true);

        if (findInfo != null)
        {
          // An item loaded without a key gets the key of this search, so later key matches can hit
          // it directly.
          if (findInfo.Key == null)
            findInfo.Key = info.Key;

          return findInfo.ID;
        }

        // int.MinValue means not found, which differs from cnEmptyNullStringID above.
        return int.MinValue;
      }
    }

    /// <summary>
    /// Finds the cache string using the passed ID.
    /// </summary>
    /// <param name="dbID">The string ID to match.</param>
    /// <param name="entity">The entity.</param>
    /// <returns>The string, or System.String.Empty</returns>
    public string FindString(int dbID, BaseDataEntity entity)
    {
      StringKeyInfo info = new StringKeyInfo();
      info.ID = dbID;

      // An empty text is passed because only the ID is known here; subclasses still set the key
      // and the selection flag from the item.
      ItemToEntity(info, string.Empty, entity);
      // Unlike FindId, selections are not cleared first and the last argument is false.
      StringKeyInfo findInfo = Find(new Predicate<StringKeyInfo>(info.MatchId), entity, 1, false);

      if (findInfo == null)
        return string.Empty;
      else
        return findInfo.Text;
    }


  }
  /// <summary>
  /// Cache used for users.
  /// </summary>
  internal class UsersCache : StringIdCache
  {
    /// <summary>
    /// One shared instance per process; Triggered load method with a capacity of 50 users.
    /// </summary>
    private static readonly UsersCache m_Instance = new UsersCache(ECacheLoadMethod.Triggered);
    public static UsersCache Instance { get { return m_Instance; } }

    private UsersCache(ECacheLoadMethod loadMethod)
      : base(loadMethod)
    {
      m_capacity = 50;
    }

    protected override StringKeyInfo CopyItem(IDataEntity iEntity)
    {
      // A null or non-user entity yields null rather than throwing.
      if (iEntity == null)
        return null;

      UsersEntity entity = iEntity as UsersEntity;

      if (entity == null)
        return null;

      StringKeyInfo info = new StringKeyInfo(entity.UserID, entity.Name);
      return info;
    }

    protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
    {
      UsersEntity entity = iEntity as UsersEntity;

      if (entity == null)
        return;

      entity.SecondaryKey = item.Key;
      // Only the secondary-key field is flagged, so the lookup goes by key and name.
      entity.FlagSelectedForSubKey(true);

      entity.Name = sText;
    }

    /// <summary>
    /// Finds the cache ID using the passed string.
    /// </summary>
    /// <param name="sName">The string to match.</param>
    /// <returns>The ID of the matched item, or int.MinValue</returns>
    public int FindId(string sName, EntityConnection connection)
    {
      // Unlike the base FindId, a null or empty name is not short-circuited to the sentinel, and a
      // fresh entity is built from the connection.
      StringKeyInfo info = new StringKeyInfo(sName);

      UsersEntity entity = EntityFactory.CreateEntity<UsersEntity>(connection);
      ItemToEntity(info, sName, entity);
      StringKeyInfo findInfo = Find<UsersEntity>(new Predicate<StringKeyInfo>(info.MatchKey), entity, 2, true);

      if (findInfo != null)
      {
        return findInfo.ID;
      }

      return int.MinValue;
    }
  }
}
