/*
 * Keeps one shared cache that maps substring-value texts to their database IDs and back, using
 * StringIdCache's lookup logic. CopyItem turns a BtSubStringValuesEntity into a cache item of ID
 * and text. ItemToEntity fills a query entity with the key and text that FindId and FindString
 * search by.
 */
using System;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Serialize;

namespace Seagull.BtSystem.Server
{
  /// <summary>
  /// Cache used for label objects currently.
  /// </summary>
  internal class LabelObjectStringCache : StringIdCache
  {
    private static readonly LabelObjectStringCache m_Instance = null;
    public static LabelObjectStringCache Instance { get { return m_Instance; } }

    static LabelObjectStringCache()
    {
      m_Instance = new LabelObjectStringCache(ECacheLoadMethod.Triggered);
    }

    private LabelObjectStringCache(ECacheLoadMethod loadMethod)
      : base(loadMethod)
    {
      // Holds up to 1000 entries, compared with 50 for UsersCache.
      m_capacity = 1000;
    }

    protected override StringKeyInfo CopyItem(IDataEntity iEntity)
    {
      if (iEntity == null)
        return null;

      BtSubStringValuesEntity entity = iEntity as BtSubStringValuesEntity;

      if (entity == null)
        return null;

      StringKeyInfo info = new StringKeyInfo(entity.SubStringValueID, entity.String);
      return info;
    }

    protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
    {
      BtSubStringValuesEntity entity = iEntity as BtSubStringValuesEntity;

      if (entity == null)
        return;

      entity.SecondaryKey = item.Key;
      // Marks the secondary key as the selected field; when called from FindId, all other fields
      // were already cleared by ToggleAllSelected.
      entity.FlagSelectedForSubKey(true);

      entity.String = sText;
    }


  }

}
