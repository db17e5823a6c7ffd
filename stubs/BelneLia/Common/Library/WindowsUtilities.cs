// Stands in for the user32.dll P/Invoke wrapper (SendMessage with WM_VSCROLL), which does not exist under Mono:
// the scroll message is carried out on the managed control behind the window handle.
using System;
using System.Windows.Forms;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Windows API helpers.
    /// </summary>
    public static class WindowsUtilities
    {
        /// <summary>
        /// The user32 messages the program sends.
        /// </summary>
        public static class WindowsApi
        {
            /// <summary>Vertical scroll message.</summary>
            public const int WM_VSCROLL = 0x115;
            /// <summary>Scroll one line up.</summary>
            public const int SB_LINEUP = 0;
            /// <summary>Scroll one line down.</summary>
            public const int SB_LINEDOWN = 1;

            /// <summary>
            /// Sends a message to the control behind the handle. Only WM_VSCROLL with SB_LINEUP or SB_LINEDOWN is
            /// understood: a list view or tree view scrolls by one row. Returns zero.
            /// </summary>
            public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
            {
                Control control = Control.FromHandle(hWnd);
                if (control == null || msg != WM_VSCROLL)
                    return IntPtr.Zero;

                int code = wParam.ToInt32();
                if (code != SB_LINEUP && code != SB_LINEDOWN)
                    return IntPtr.Zero;
                bool up = code == SB_LINEUP;

                ListView listView = control as ListView;
                if (listView != null)
                    ScrollListView(listView, up);

                TreeView treeView = control as TreeView;
                if (treeView != null)
                    ScrollTreeView(treeView, up);

                return IntPtr.Zero;
            }

            /// <summary>
            /// Brings the row just above the first fully visible row (or just below the last one) into view.
            /// </summary>
            private static void ScrollListView(ListView listView, bool up)
            {
                ListViewItem top = listView.TopItem;
                if (top == null)
                    return;
                int index = top.Index + (up ? -1 : 0);
                if (!up)
                {
                    int height = listView.ClientSize.Height;
                    index = -1;
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (item.Bounds.Bottom > height)
                        {
                            index = item.Index;
                            break;
                        }
                    }
                }
                if (index >= 0 && index < listView.Items.Count)
                    listView.EnsureVisible(index);
            }

            /// <summary>
            /// Moves the tree's top node one visible node up or down.
            /// </summary>
            private static void ScrollTreeView(TreeView treeView, bool up)
            {
                TreeNode top = treeView.TopNode;
                if (top == null)
                    return;
                TreeNode next = up ? top.PrevVisibleNode : top.NextVisibleNode;
                if (next != null)
                    treeView.TopNode = next;
            }
        }
    }
}
