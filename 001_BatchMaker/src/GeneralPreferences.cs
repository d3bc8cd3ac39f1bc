/*
 * Keeps the application's UI culture in one static place, applies it to the thread, the string
 * resources and WinForms, saves it to the registry and raises change events. The static
 * constructor first sets the thread's UI culture to the startup culture. It then calls
 * LoadFromRegistry, which passes any saved culture through the CurrentCulture setter, and finally
 * installs the DevExpress grid and editor localizers. The setter raises BeforeLanguageChanging
 * before storing the new culture, then LanguageChanging and LanguageChanged after it, and does so
 * only when the LCID changes. Exceptions in both loading and setting are swallowed, so a failure
 * leaves the remaining steps undone without telling the caller.
 */
using System;

using Seagull.BtSystem.UI;

namespace BatchMaker
{
    /// <summary>
    /// 言語環境を保持するクラス
    /// 設定、読み込み用
    /// </summary>
    public static class GeneralPreferences
    {
        #region フィールド
        /// <summary>
        /// Starts as the culture of whichever thread first touches the class; only the setter
        /// replaces it.
        /// </summary>
        private static System.Globalization.CultureInfo m_currentCulture = System.Globalization.CultureInfo.CurrentCulture;			// 言語環境

        /// <summary>
        /// 言語変更中のイベントにハンドルするデリゲート
        /// </summary>
        /// <param name="culture">新しい言語環境</param>
        public delegate void DelegateCulture(System.Globalization.CultureInfo culture);

        /// <summary>
        /// 言語変更中のイベント
        /// </summary>
        public static event DelegateCulture LanguageChanging;

        /// <summary>
        /// 言語変更後のイベント
        /// </summary>
        public static event DelegateCulture LanguageChanged;

        /// <summary>
        /// 言語変更前に発生するイベント
        /// </summary>
        public static event DelegateCulture BeforeLanguageChanging;
        #endregion
        #region コンストラクタ
        static GeneralPreferences()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = m_currentCulture;
            // Goes through the setter, so a saved culture is applied and written back; because
            // subscribing to a static event first runs this constructor, no handler can be
            // attached yet when these events fire here.
            LoadFromRegistry();

            // マスタ画面編集のためにLocalizerを設定
            DevExpress.XtraGrid.Localization.GridLocalizer.Active = new Seagull.BtSystem.DevExpressUtil.SGridLocalizer();
            DevExpress.XtraEditors.Controls.Localizer.Active = new Seagull.BtSystem.DevExpressUtil.SLocalizer();
        }
        #endregion
        #region レジストリ関連

        /// <summary>
        /// レジストリから設定情報を読込む
        /// </summary>
        public static void LoadFromRegistry()
        {
            try
            {
                System.Globalization.CultureInfo cultureInfo = UiHelper.ReadRegistryLanguagePath();
                // A null result keeps the current culture untouched.
                if (cultureInfo != null)
                {
                    CurrentCulture = cultureInfo;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 現在のUIで使用されている言語設定
        /// </summary>
        public static System.Globalization.CultureInfo CurrentCulture
        {
            get
            {
                return m_currentCulture;
            }
            set
            {
                try
                {
                    // Cultures are compared by LCID, so assigning an equal culture still reapplies
                    // everything and rewrites the registry but raises no event; a null value
                    // throws here and is swallowed, changing nothing.
                    bool isChanged = ( m_currentCulture.LCID != value.LCID );
                    if ( isChanged && (BeforeLanguageChanging != null))
                    {//新しいカルチャを渡して前処理イベントをコール
                        // Handlers see the new culture while the getter still returns the old one;
                        // an exception thrown by a handler skips every later step.
                        BeforeLanguageChanging(value);
                    }
                    m_currentCulture = value;

                    System.Threading.Thread.CurrentThread.CurrentUICulture = m_currentCulture;
                    Seagull.BtSystem.BtStringResources.BtStrings.Culture = m_currentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = m_currentCulture;
                    System.Windows.Forms.Application.CurrentCulture = m_currentCulture;
                    // Written on every assignment, changed or not.
                    UiHelper.WriteRegistryLanguagePath(m_currentCulture);

                    // Both post-change events fire after all settings are applied, with the same
                    // culture and in this order.
                    if ( isChanged && (LanguageChanging != null))
                    {
                        LanguageChanging(m_currentCulture);
                    }

                    if ( isChanged && (LanguageChanged != null))
                    {
                        LanguageChanged(m_currentCulture);
                    }
                }
                catch(System.Exception)
                {
                }
            }
        }
        #endregion
    }
}
