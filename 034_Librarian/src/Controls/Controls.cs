using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian.Controls
{
    // This class contains helper functions for adding nodes, and handling the
    // root directory node. It is not meant to be a replacement for the native
    // TreeView class, but to enumerate common features we wish to reuse.
    internal class TreeControlHelper
    {
        /// <summary>
        /// Both arguments must be TreeNodes. Nodes are ordered naturally by display text, not by
        /// key.
        /// </summary>
        public class NodeSorter : IComparer
        {
            #region Methods

            public int Compare(object x, object y)
            {
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                return _stringComparer.Compare(tx.Text, ty.Text);
            }

            #endregion

            #region Private Fields

            private NaturalStringComparer _stringComparer = new NaturalStringComparer();
            #endregion
        }

        #region Constructors

        public TreeControlHelper(System.Windows.Forms.TreeView TreeControl)
        {
            _control = TreeControl;
            ApplyStyles();
        }
        #endregion

        #region Methods

        public void Clear()
        {
            if (_rootNode != null)
            {
                // Only the children are removed; the root node stays, so Initialize does not
                // recreate it.
                _rootNode.Nodes.Clear();
            }
        }

        public void Initialize()
        {
            if (_rootNode == null)
            {
                // The root's key is VaultRootString, so AddNode can find it as a parent key. It is
                // created once, on first use.
                _rootNode = _control.Nodes.Add(Constants.VaultRootString, Properties.Resources.rootDirectoryName, (int)NodeImages.Folder);
            }
        }

        public TreeNode RootNode
        {
            get
            {
                Initialize();
                return _rootNode;
            }
        }
        #endregion

        #region Private Fields

        private readonly System.Windows.Forms.TreeView _control;
        private TreeNode _rootNode;
        #endregion

        #region Private Methods

        private void ApplyStyles()
        {
            _control.BorderStyle = BorderStyle.None;
            _control.ShowPlusMinus = true;
            _control.ImageList = new ImageList();
            _control.ImageList.ImageSize = new Size(16, 16);
            _control.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            _control.ShowLines = true;
            // Matches the '/' separator used in vault paths.
            _control.PathSeparator = "/";
            // Assigning a sorter makes the TreeView keep nodes sorted as they are added.
            _control.TreeViewNodeSorter = new NodeSorter();
        }
        #endregion

        // this function allows us to add a new node using a parent key
        // when given a parent key and a node name, we find the parent node based on it's key
        // then we add a node to the parent key using the child node name
        public TreeNode AddNode(string parentKey, string nodeName)
        {
            Initialize();

            if (String.IsNullOrEmpty(parentKey))
            {
                return null;
            }

            // Searches keys at every depth. Child keys are full vault paths, so parentKey must be
            // a full path or the root key.
            TreeNode[] treeNodes = _control.Nodes.Find(parentKey, true);

            if (treeNodes.Length > 1)
            {
                // we should not be able to add a node to multiple places
                // that would be an error case and we should handle it gracefully
                Support.ShowMessage(Properties.Resources.duplicateNodeMessage, MessageBoxIcon.Error);
                return null;
            }
            else if (treeNodes.Length < 1)
            {
                // should not happen either
                Support.ShowMessage(Properties.Resources.unknownNodeMessage, MessageBoxIcon.Error);
                return null;
            }

            // form the full path
            string nodePath = VaultPath.Combine(parentKey, nodeName);

            // now go and add the node to it's parent.
            return treeNodes[0].Nodes.Add(nodePath, nodeName, (int)NodeImages.Folder);
        }
    }

    public static class ControlUtility
    {
        private const int WM_SETREDRAW = 0x0B;

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Turns off painting. Every call must be paired with EndDraw, or the control stays
        /// unpainted.
        /// </summary>
        public static void BeginDraw(System.Windows.Forms.Control control)
        {
            SendMessage(control.Handle, WM_SETREDRAW, false, 0);
        }

        public static void EndDraw(System.Windows.Forms.Control control)
        {
            SendMessage(control.Handle, WM_SETREDRAW, true, 0);
            // Re-enabling redraw does not repaint by itself, so the refresh shows the changes made
            // meanwhile.
            control.Refresh();
        }
    }
}
