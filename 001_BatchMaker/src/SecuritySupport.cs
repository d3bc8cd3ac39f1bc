/*
 * Checks the current Windows user's permissions through one SecurityManager that is created on
 * first use and shared by all calls. Each public check maps to one SecurityPermission value and
 * goes through HasPermission. HasPermission parents the manager's dialog to the first open form,
 * or to no window when none is open. On denial it shows an error naming the user, the permission
 * and the application, then returns false. Cleanup disposes the manager and clears the field, so a
 * later check builds a fresh one.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;

using Seagull.BtSystem.UI;
using Seagull.Security;

namespace BatchMaker
{
    /// <summary>
    /// セキュリティ関係のヘルパクラス
    /// </summary>
    public class SecuritySupport
    {
        #region フィールド
        /// <summary>
        /// Set only by Manager and cleared only by Cleanup.
        /// </summary>
        private static SecurityManager _manager;		// セキュリティマネージャのインスタンス
        #endregion

        #region ライセンスチェック
        /// <summary>
        /// 現在のユーザにアプリケーションを実行する権限が有るかどうか判定する。
        /// </summary>
        /// <returns>権限が有れば true、無い場合は false</returns>
        public static bool HasRunPermission()
        {
            SecurityPermission permission = SecurityPermission.ExecuteBatchMakerApplication;
            return HasPermission(permission);
        }

        /// <summary>
        /// 現在のユーザに管理者機能操作の権限が有るかどうか判定する。
        /// </summary>
        /// <returns>権限が有れば true、無い場合は false</returns>
        public static bool HasAdministerPermission()
        {
            SecurityPermission permission = SecurityPermission.ExecuteAdministrationPlan;
            return HasPermission(permission);
        }

        /// <summary>
        /// 現在のユーザにバッチを印刷する権限が有るかどうか判定する。
        /// </summary>
        /// <returns>権限が有れば true、無い場合は false</returns>
        public static bool HasPrintBatchPermission()
        {
            SecurityPermission permission = SecurityPermission.PrintBatchFromBatchMaker;
            return HasPermission(permission);
        }

        /// <summary>
        /// 現在のユーザが、指定された権限を持っているかどうか判定する
        /// </summary>
        /// <param name="permission">判定するパーミッション</param>
        /// <returns>持っていれば true、無い場合は false</returns>
        private static bool HasPermission(SecurityPermission permission)
        {
            // 開いているウインドウがあるなら最初のウインドウのハンドルを取り、
            // 権限（パスワード）入力ダイアログの親ウインドウにする
            Manager.ParentWindow = Application.OpenForms.Count == 0 ?
                IntPtr.Zero : Application.OpenForms[0].Handle;
            // The message is already shown before false is returned, so callers need not report
            // the denial themselves; its arguments are the Windows account name, the permission
            // text and the application text.
            if ( Manager.HasPermission(permission) == false )
            {
                SeagullMessage.Show(
                    SeagullMessage.MsgNum.E_SECURITY_PERMISSION,
                    WindowsIdentity.GetCurrent().Name,
                    SecurityManager.SecurityPermissionText(permission),
                    SecurityManager.SecurityApplicationText(permission)
                    );
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// セキュリティマネージャを得る
        /// </summary>
        private static SecurityManager Manager
        {
            get
            {
                // Created on first access, and again after Cleanup has cleared it.
                if ( _manager == null )
                {
                    _manager = new SecurityManager();
                }
                return _manager;
            }
        }
        #endregion

        #region 終了処理
        /// <summary>
        /// 解放処理
        /// </summary>
        public static void Cleanup()
        {
            // セキュリティマネージャの生成先で処理する
            if ( _manager != null )
            {
                _manager.Dispose();
                // Clearing the field lets Manager create a new instance if a check runs after
                // cleanup.
                _manager = null;
            }
        }
        #endregion
    }
}
