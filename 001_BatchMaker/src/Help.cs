/*
 * Locates the compiled help file next to the executing assembly and opens it through WinForms
 * Help, either at its contents or at a named topic. The full path is built once in the static
 * constructor and read through HelpFilePath. The topic overload converts that path to its short
 * form with the kernel32 GetShortPathName call and builds a "path::/topic" URL for
 * HelpNavigator.Topic. Any exception there is reported with a file-not-found message that shows
 * the full path, while the contents overload lets exceptions reach the caller.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Text;

using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;

namespace BatchMaker
{
    /// <summary>
    /// ヘルプファイルの表示をサポートするクラス
    /// </summary>
    public static class Help
    {
        #region フィールド
        private const string HelpFileName = "BatchMaker.chm";  // ヘルプファイル名
        private static string m_helpFilePath;			// ヘルプファイルのフルパス
        #endregion
        #region コンストラクタ
        static Help()
        {
            // ヘルプファイルの存在場所を特定する
            m_helpFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The file name is appended to the assembly's folder, so an assembly in C:\App gives
            // C:\App\BatchMaker.chm.
            m_helpFilePath = m_helpFilePath + "\\" + HelpFileName;
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// ヘルプファイルのフルパス名
        /// </summary>
        public static string HelpFilePath
        {
            get
            {
                return m_helpFilePath;
            }
        }
        #endregion
        #region ヘルプを表示
        /// <summary>
        /// ヘルプファイルの目次を表示する
        /// </summary>
        /// <param name="form">コンテキストフォーム</param>
        public static void ShowHelp(Form form)
        {
            // No exception handling here, unlike the topic overload.
            System.Windows.Forms.Help.ShowHelp(form, HelpFilePath);
        }

        /// <summary>
        /// ヘルプファイルの特定トピックを表示する
        /// </summary>
        /// <param name="form">コンテキストフォーム</param>
        /// <param name="topic">トピック名</param>
        public static void ShowHelp(Form form, string topic)
        {
            // ヘルプファイルの（ショートネーム）を取得するためにAPIを使う
            try
            {
                // The buffer holds up to 1024 characters; the length the API returns is not used,
                // only the text it writes.
                StringBuilder shortPath = new StringBuilder(1024);
                GetShortPathName(Help.HelpFilePath, shortPath, shortPath.Capacity);
                string path = shortPath.ToString();
                // For topic "a.htm" the URL becomes the short path followed by "::/a.htm".
                System.Windows.Forms.Help.ShowHelp(form, path, HelpNavigator.Topic, path + "::/" + topic);
            }
            catch
            {
                // The message shows the full long path, not the converted one.
                SeagullMessage.Show(SeagullMessage.MsgNum.E_FILE_NF1, HelpFilePath);
            }
        }

        /// <summary>
        /// ファイルのパス文字列をショートネームに変換
        /// </summary>
        /// <param name="path">変換するパス文字列</param>
        /// <param name="shortPath">ショートネームのバッファ</param>
        /// <param name="shortPathLength">バッファのサイズ</param>
        /// <returns>変換後のパスの長さ。失敗した場合は 0</returns>
        [ DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto) ]
        public extern static int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]string path,
            [MarshalAs(UnmanagedType.LPTStr)]StringBuilder shortPath,
            int shortPathLength
            );
        #endregion
    }
}
