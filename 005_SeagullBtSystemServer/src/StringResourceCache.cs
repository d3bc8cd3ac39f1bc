using System;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
  #region Resource Information

  /// <summary>
  /// Private class used to contain information about a non-string parameter type string that
  /// includes its resource name and category ID.
  /// </summary>
  internal class StringResourceInfo
  {
    /// <summary>
    /// int.MinValue marks an ID or category that has not been set.
    /// </summary>
    private int m_stringId = int.MinValue;
    private int m_categoryId = int.MinValue;
    private string m_resourceName = String.Empty;
    private string m_string = String.Empty;
    private int m_enumeration;

    public int StringId
    {
      get { return m_stringId; }
      set { m_stringId = value; }
    }

    public int CategoryId
    {
      get { return m_categoryId; }
      set { m_categoryId = value; }
    }

    public int Enumeration
    {
      get { return m_enumeration; }
      set { m_enumeration = value; }
    }

    /// <summary>
    /// Gets or sets the name of the resource.
    /// </summary>
    /// <value>The name of the resource.</value>
    public string ResourceName
    {
      get { return m_resourceName; }
      set { m_resourceName = value; }
    }


    /// <summary>
    /// Gets or sets the string.
    /// </summary>
    /// <value>The string.</value>
    public string String
    {
      get { return m_string; }
      set { m_string = value; }
    }
    /// <summary>
    /// Leaves IDs and category at int.MinValue, which is how the search templates below start out.
    /// </summary>
    public StringResourceInfo()
    {
    }

    public StringResourceInfo(string sName, string sResource, int categoryId, int enumeration)
    {
      m_string = sName;
      m_resourceName = sResource;
      m_categoryId = categoryId;
      m_enumeration = enumeration;
    }

    /// <summary>
    /// Determines whether it matches both the string and the category.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <returns>
    /// 	<c>true</c> if [is match string] [the specified info]; otherwise, <c>false</c>.
    /// </returns>
    public bool MatchString(StringResourceInfo info)
    {
      //Check that the category ID matches.
      if (m_categoryId != info.m_categoryId)
        return false;

      //Check that the condition string is premit.
      if (m_string != info.m_string)
        return false;

      return true;
    }

    /// <summary>
    /// Determines whether the specified string matches, ignoring the category.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <returns>
    /// 	<c>true</c> if the specified string matches; otherwise, <c>false</c>.
    /// </returns>
    public bool MatchStringNoCategory(StringResourceInfo info)
    {
      //Check that the cond string is premit.
      if (m_string != info.m_string)
        return false;

      return true;
    }

    /// <summary>
    /// Determines whether it matches the string id.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <returns>
    /// 	<c>true</c> if [is match id] [the specified info]; otherwise, <c>false</c>.
    /// </returns>
    public bool MatchId(StringResourceInfo info)
    {
      // Only the string ID is compared; category and text are ignored.
      if (m_stringId != info.m_stringId)
        return false;

      return true;
    }

    /// <summary>
    /// Determines whether it matches the enumeration.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <returns>
    /// 	<c>true</c> if [is match enum] [the specified info]; otherwise, <c>false</c>.
    /// </returns>
    public bool MatchEnum(StringResourceInfo info)
    {
      //Check that the category ID matches.
      if (m_categoryId != info.m_categoryId)
        return false;

      //Check that the condition string is premit.
      if (m_enumeration != info.m_enumeration)
        return false;

      return true;
    }



  }
  #endregion // ResourceInfo

  /// <summary>
  /// Cache used to match string resources to data base IDs.
  /// </summary>
  internal class StringResourceCache : EntitySourcedCache<StringResourceInfo>
  {
    /// <summary>
    /// The ones we care about which will be automatically updated at startup.
    /// </summary>
    private static StringResourceInfo[] m_info = 
      {
        new StringResourceInfo ("GS1 Data Matrix", "IDS_GS1_DATA_MATRIX", 3, 133),
        new StringResourceInfo ("GS1 Composite", "IDS_GS1_COMPOSITE", 3, 134),
        new StringResourceInfo ("GS1-128", "IDS_GS1_128", 3, 135)
      };

    private static readonly StringResourceCache m_Instance = null;
    public static StringResourceCache Instance { get { return m_Instance; } }

    static StringResourceCache ()
    {
      // Created in the static constructor, so the Initialized load happens the first time the
      // class is touched.
      m_Instance = new StringResourceCache(ECacheLoadMethod.Initialized);
    }

    private StringResourceCache(ECacheLoadMethod loadMethod) : base(loadMethod)
    {
    }

    protected override StringResourceInfo CopyItem(IDataEntity iEntity)
    {
      if (iEntity == null)
        return null;

      StringResourcesEntity entity = iEntity as StringResourcesEntity;

      if (entity == null)
        return null;

      StringResourceInfo info = new StringResourceInfo();

      info.StringId = entity.StringID;
      info.CategoryId = entity.CategoryID;
      info.ResourceName = entity.ResourceName;
      info.String = entity.String;
      info.Enumeration = entity.Enumeration;

      return info;
    }

    /// <summary>
    /// Finds the cache ID using the passed string and category.
    /// </summary>
    /// <param name="category">The category to match.</param>
    /// <param name="text">The string to match.</param>
    /// <returns>The ID of the matched item, or int.MinValue</returns>
    public int FindId(int category, string text)
    {
      // The category comes from the caller and the text is matched exactly, so the same text in
      // another category does not match.
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.CategoryId = category;
      findInfo.String = text;

      StringResourceInfo info = Find(new Predicate<StringResourceInfo>(findInfo.MatchString));

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    /// <summary>
    /// Finds the cache ID using the passed string. NOTE - independant of category.
    /// </summary>
    /// <param name="text">The string to match.</param>
    /// <returns>The ID of the matched item, or int.MinValue</returns>
    public int FindId(string text)
    {
      // Category stays at int.MinValue; MatchStringNoCategory never reads it.
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.String = text;

      StringResourceInfo info = Find(new Predicate<StringResourceInfo>(findInfo.MatchStringNoCategory));

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    /// <summary>
    /// Finds the cache ID using the passed enumeration and category.
    /// </summary>
    /// <param name="category">The category.</param>
    /// <param name="enumeration">The enumeration.</param>
    /// <returns></returns>
    public int FindId(EResourceCategories category, int enumeration)
    {
      // Text is left empty because MatchEnum compares only category and enumeration.
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.CategoryId = (int)category;
      findInfo.Enumeration = enumeration;

      StringResourceInfo info = Find(new Predicate<StringResourceInfo>(findInfo.MatchEnum));

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    /// <summary>
    /// Finds the cache string using the passed ID.
    /// </summary>
    /// <param name="id">The string ID to match.</param>
    /// <returns>The string, or null</returns>
    public string FindString(int id)
    {
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.StringId = id;

      StringResourceInfo info = Find(new Predicate<StringResourceInfo>(findInfo.MatchId));

      // Returns null when nothing matches, whereas StringIdCache.FindString returns string.Empty.
      if (info != null)
        return info.String;
      else
        return null;
    }



    public int FindId(EResourceCategories category, string text, EntityConnection connection)
    {
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.CategoryId = (int)category;
      findInfo.String = text;

      StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
      // The entity mirrors the search template so the lookup by connection searches for the same
      // category and text.
      entity.CategoryID = findInfo.CategoryId;
      entity.String = findInfo.String;

      StringResourceInfo info = Find<StringResourcesEntity>(new Predicate<StringResourceInfo>(findInfo.MatchString), entity);

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    public int FindId(string text, EntityConnection connection)
    {
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.String = text;

      StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
      // When searching by string only, we really don't need to check the category, in
      // fact we don't even need to set the category, but we will set it to 1 of the
      // reserved category values (1=CategoryStrTable) in case of some possible
      // future issues.
      entity.CategoryID = 1;
      // Next, we set the enumeration to -1 to indicate to the server that it should always
      // do a string-only search and ignore the Enumeration and CategoryID values.
      entity.Enumeration = -1;
      
      entity.String = findInfo.String;

      StringResourceInfo info = Find<StringResourcesEntity>(new Predicate<StringResourceInfo>(findInfo.MatchStringNoCategory), entity);

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    public int FindId(EResourceCategories category, int enumeration, EntityConnection connection)
    {
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.CategoryId = (int)category;
      findInfo.Enumeration = enumeration;

      StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
      // The entity is left unset; only the predicate carries the category and enumeration.
      StringResourceInfo info = Find<StringResourcesEntity>(new Predicate<StringResourceInfo>(findInfo.MatchEnum), entity);

      if (info != null)
        return info.StringId;
      else
        return int.MinValue;
    }

    public string FindString(int id, EntityConnection connection)
    {
      StringResourceInfo findInfo = new StringResourceInfo();
      findInfo.StringId = id;

      StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
      StringResourceInfo info = Find<StringResourcesEntity>(new Predicate<StringResourceInfo>(findInfo.MatchId), entity);

      if (info != null)
        return info.String;
      else
        return null;
    }

    /// <summary>
    /// Updates the database with new string/enumeration and their values.
    /// </summary>
    public void UpdateWithNewValues()
    {
      // With no connection string configured there is nothing to update, so this returns quietly.
      if (string.IsNullOrEmpty(EntityFactory.ConnectionString))
        return;

      using (EntityConnection connection = EntityFactory.CreateConnection(false))
      {
        // Null connections or entities end the update quietly rather than throwing.
        if (connection == null)
          return;

        StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
        if (entity == null)
          return;

        // One entity is reused for each entry; every field is overwritten before each Find, so no
        // value from the previous entry is left behind.
        foreach (StringResourceInfo info in m_info)
        {
          entity.CategoryID = info.CategoryId;
          entity.String = info.String;
          entity.ResourceName = info.ResourceName;
          entity.Enumeration = info.Enumeration;
          // The result is discarded; the call is made for the lookup and any writing Find does
          // with the filled entity.
          Find(new Predicate<StringResourceInfo>(info.MatchString), entity);
        }
      }
    }

  }
}
