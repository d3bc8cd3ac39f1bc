using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Resources;
using System.Globalization;
using System.Windows;
using Microsoft.Win32;
using Seagull.Framework;
using Seagull.Localization;

namespace PrintStation.Support
{
  /// <summary>
  /// Maps between display language names, cultures and the registry's installer language, and loads
  /// strings from the shared string table.
  /// </summary>
  public class Localize
  {
    #region Public Properties
    
    public static string RegistryLanguagePath 
    { 
      get { return "Software\\Seagull Scientific\\Common\\Preferences"; } 
    }

    public static string RegistryInstallerLanguagePath
    {
      get { return "Software\\Seagull Scientific\\BarTender\\General"; }
    }

    public static bool UsingDefaultCulture
    {
      get { return m_usingDefaultCulture; }
    }

    #endregion
    #region Public Methods

    public static string GetString(string stringName)
    {
      return LocalizedObjectOperation.GetString("PrintStation.Resources", "StringTable", stringName);
    }

    #endregion
    #region Private Fields

    /// <summary>
    /// Parallel to SeagullCultures, SeagullLegacyLanguageNames and SeagullLanguageNames: entry n in
    /// each array describes the same language, so all four must keep the same length and order.
    /// </summary>
    private static readonly CultureInfo[] SeagullBaseCultures = new CultureInfo[]
      {
        new CultureInfo(5), new CultureInfo(6), new CultureInfo(7), new CultureInfo(127), 
        new CultureInfo(10), new CultureInfo(12), new CultureInfo(16), new CultureInfo(14), 
        new CultureInfo(19), new CultureInfo(20), new CultureInfo(21), new CultureInfo(22), 
        new CultureInfo(1046), new CultureInfo(11), new CultureInfo(29), new CultureInfo(31), 
        new CultureInfo(8), new CultureInfo(25), new CultureInfo(30), new CultureInfo(18), 
        new CultureInfo(4), new CultureInfo(31748), new CultureInfo(17)
      };

    /// <summary>
    /// Specific cultures matched by index to SeagullBaseCultures; the 0x7f entry is treated as
    /// English throughout this class.
    /// </summary>
    private static readonly CultureInfo[] SeagullCultures = new CultureInfo[]
      {
        new CultureInfo(1029), new CultureInfo(1030), new CultureInfo(1031), new CultureInfo(0x7f), 
        new CultureInfo(3082), new CultureInfo(1036), new CultureInfo(1040), new CultureInfo(1038), 
        new CultureInfo(1043), new CultureInfo(1044), new CultureInfo(1045), new CultureInfo(2070), 
        new CultureInfo(1046), new CultureInfo(1035), new CultureInfo(1053), new CultureInfo(1055),
        new CultureInfo(1032), new CultureInfo(1049), new CultureInfo(1054), new CultureInfo(1042), 
        new CultureInfo(2052), new CultureInfo(1028), new CultureInfo(1041)
     };

    private static readonly string[] SeagullLegacyLanguageNames = new string[]
      {
        "Czech", "Danish", "German", "English", "Spanish", "French", "Italian", "Hungarian", "Dutch", "Norwegian", 
        "Polish", "Standard Portuguese", "Portuguese", "Finnish", "Swedish", "Turkish", "Greek", "Russian", "Thai", 
        "Korean", "Chinese Simplified", "Chinese Traditional", "Japan"
      };

    private static readonly string[] SeagullLanguageNames = new string[]
      {
        "Česky", "Dansk", "Deutsch", "English", "Español", "Français", "Italiano", "Magyar", "Nederlands", "Norsk", 
        "Polski", "Português (Portugal)", "Português (Brasil)", "Suomi", "Svenska", "Türkçe", "Ελληνικά", "Русский", 
        "ภาษาไทย", "한글", "简体中文", "繁體中文", "日本語"
      };

    private static ResourceManager m_manager;
    private static CultureInfo m_defaultCulture;
    private static bool m_usingDefaultCulture;
    #endregion

    #region Private Methods
    [DllImport("kernel32.dll", EntryPoint = "IsValidLocale")]
    private static extern int IsValidLocale(int locale, int flags);
    #endregion

    #region Static Methods
    /// <summary>
    /// Gets the list of available cultures that PrintStation is localized for.
    /// </summary>
    public static string[] AvailableCultures
    {
      // The first entry is always the localized system-default label, so index 0 of the result
      // does not match index 0 of the culture arrays.
      get
      {
        List<string> store = new List<string>();
        store.Add(GetString("Language_SystemDefault"));     
       
        // Get the seagull cultures that we should support.
        for (int n = 0; n < SeagullCultures.Length; n++)
        {
          bool foundValidCulture = true;
          // The resource lookup uses the base culture while the Windows locale check uses the
          // specific culture at the same index.
          CultureInfo cultureInfo = SeagullBaseCultures[n];

          // seagull's resource set
          if (m_manager.GetResourceSet(cultureInfo, true, false) == null)
            foundValidCulture = false;
          
          // windows resource set
          int cultureId = SeagullCultures[n].LCID;
          // Culture 0x7f is exempt from the Windows locale check, so English is listed whenever
          // its resource set loads.
          if (cultureId != 0x7f && IsValidLocale(cultureId, 1) == 0) // if not english and windows doesn't support, don't add
            foundValidCulture = false;

          if (foundValidCulture)
          {
            // English is listed by the fixed name "English" so that GetCulture can map it back to
            // culture 127.
            if (cultureInfo.LCID == 127)
              store.Add("English");
            else
              store.Add(SeagullLanguageNames[n]);
          }
        }

        return store.ToArray() as string[];
      }
    }

    /// <summary>
    /// Inverse of AvailableCultures; an empty or unknown name falls back to the current culture.
    /// </summary>
    public static CultureInfo GetCulture(string nativeName)
    {
      if (nativeName == String.Empty)
        return CultureInfo.CurrentCulture;

      if (nativeName == "English")
        return new CultureInfo(127);

      for (int i = 0; i < SeagullLanguageNames.Length; i++)
        if (SeagullLanguageNames[i] == nativeName)
          return SeagullCultures[i];
      
      return CultureInfo.CurrentCulture;
    }

    /// <summary>
    /// Returns "English", an IETF tag, or an empty string when the installer language is absent,
    /// unmatched or equal to the default culture; it also sets UsingDefaultCulture.
    /// </summary>
    public static string GetInstallerLanguage()
    {
      RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(RegistryInstallerLanguagePath);
      CultureInfo languageCultureInfo = null;     

      // we are only going to respect the installer language if the user is using a default culture. (if they changed language, don't set the installer language, otherwise installer language gets lost)
      if (registryKey != null)
      {
        // GetValue returns null when the value is missing; Convert.ToString turns that into an
        // empty string, which matches no language.
        string registryInstallerLanguage = Convert.ToString(registryKey.GetValue("Installer Language"));
        for (int i = 0; i < SeagullLegacyLanguageNames.Length; i++)
        {
          if (SeagullLegacyLanguageNames[i] == registryInstallerLanguage)
          {
            languageCultureInfo = SeagullCultures[i];
            break;
          }
        }
      }
           
      string usingCulture = String.Empty;
      CultureInfo defaultSeagullCultureInfo = GetDefaultSeagullCulture();
      // Only a language differing from the default Seagull culture counts as a user choice; the
      // comparison is by LCID.
      if (languageCultureInfo != null && languageCultureInfo.LCID != defaultSeagullCultureInfo.LCID)
      {
        m_usingDefaultCulture = false;
        if (languageCultureInfo.LCID == 127)
          usingCulture = "English";
        else
          usingCulture = languageCultureInfo.IetfLanguageTag;

      }
      else
        m_usingDefaultCulture = true;
      
      return usingCulture;
    }

    /// <summary>
    /// Picks the supported culture closest to the startup culture: any English gives 127, then an
    /// exact name match, then a match on the first two letters, else English.
    /// </summary>
    public static CultureInfo GetDefaultSeagullCulture()
    {
      // Assumes the culture name has at least two characters; an invariant culture with an empty
      // name would make Substring throw.
      string defaultLanguagePrefix = m_defaultCulture.Name.Substring(0, 2);

      // if we are dealing with English which is in the base culture.
      if (defaultLanguagePrefix == "en")
        return new CultureInfo(127);
      
      // try to find culture definked in both Seagull and .Net
      foreach (CultureInfo cultureInfo in SeagullCultures)
        if (m_defaultCulture.Name == cultureInfo.Name)
          return cultureInfo;
      
      // try to find culture define in either Seagull or .Net
      foreach (CultureInfo cultureInfo in SeagullCultures)
        if (cultureInfo.Name.Length >= 2 && defaultLanguagePrefix == cultureInfo.Name.Substring(0, 2))
          return cultureInfo;

      // We default to English
      return new CultureInfo(127);
    }
    #endregion

    #region Constructor
    
    //Initialize the ResourceManager and the CultureInfo
    static Localize()
    {
      // AvailableCultures needs a non-null manager; this value is replaced a few lines below.
      m_manager = new ResourceManager(typeof(App)); // Hack: just to give manager a default value - needed to get AvailableCultures going.
   
      // Captured once, so later changes to CurrentCulture do not affect GetDefaultSeagullCulture.
      m_defaultCulture = System.Globalization.CultureInfo.CurrentCulture;
      m_usingDefaultCulture = false;

      // Get the resource manager.
      m_manager = LocalizeDictionary.Instance.GetResourceManager("PrintStation.Resources", "StringTable");
    }
    #endregion
  }
}
