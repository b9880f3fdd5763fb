/*
 * A message filter that brings its owner form to the front, restores it if minimized and consumes
 * the message when a WM_SHOWWINDOW arrives with no target window handle.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Security;

namespace welsaRio.Util {
    public class FormMessageFilter : IMessageFilter {
        public const int WM_SHOWWINDOW = 0x0018;
        Form owner;
        public FormMessageFilter(Form owner) {
            this.owner = owner;
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode=true)]
        bool IMessageFilter.PreFilterMessage(ref Message m) {
            // Only thread messages (HWnd zero) are handled, so WM_SHOWWINDOW sent to real windows
            // passes through. If showing the form throws, the exception is swallowed and false
            // lets the message continue.
            if (m.HWnd == IntPtr.Zero) {
                if (m.Msg == WM_SHOWWINDOW) {
                    try {
                        owner.Show();
                        owner.Activate();
                        if (owner.WindowState == FormWindowState.Minimized) owner.WindowState = FormWindowState.Normal;
                        return true;
                    } catch { }
                }
            }
            return false;
        }
    }
}
