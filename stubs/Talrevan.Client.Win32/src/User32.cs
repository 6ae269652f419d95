// Replaces the user32.dll wrappers of the Windows API wrapper library: the messages the client sends
// are carried out through Windows Forms, since there is no user32 on Mono.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Talrevan.Client.Win32
{
    public class User32
    {
        public enum WindowsMessage { KEYDOWN = 0x100, NCLBUTTONDOWN = 0xA1, RBUTTONUP = 0x205, EM_SETMARGINS = 0xD3 }

        public enum CommandFromWM_NCLBUTTONDOWNParam
        {
            HTCAPTION = 2, HTLEFT = 10, HTRIGHT = 11, HTBOTTOM = 15, SC_SIZEBOTTOMRIGHT = 17
        }

        public static bool ReleaseCapture()
        {
            return true;
        }

        /// <summary>Moves or sizes the window after the mouse while the left button is held (NCLBUTTONDOWN),
        /// or hands a right button release on to the control (RBUTTONUP).</summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return 0;
            if (msg == (int)WindowsMessage.NCLBUTTONDOWN)
                TrackMouse(control, (CommandFromWM_NCLBUTTONDOWNParam)wParam);
            else if (msg == (int)WindowsMessage.RBUTTONUP)
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control,
                    new object[] { new MouseEventArgs(MouseButtons.Right, 1, lParam & 0xFFFF, lParam >> 16, 0) });
            return 0;
        }

        /// <summary>X11 has no title-bar flashing: the window is left as it is; returns 0 (was not active).</summary>
        public static int FlashWindow(int hWnd, int bInvert)
        {
            return 0;
        }

        /// <summary>A key-down of Tab sent to a form moves the focus to its next control.</summary>
        public static bool SendNotifyMessage(int hWnd, int msg, int wParam, int lParam)
        {
            Form form = Control.FromHandle(new IntPtr(hWnd)) as Form;
            if (form != null && msg == (int)WindowsMessage.KEYDOWN && wParam == (int)Keys.Tab)
                form.SelectNextControl(form.ActiveControl, true, true, true, true);
            return true;
        }

        private static void TrackMouse(Control control, CommandFromWM_NCLBUTTONDOWNParam hit)
        {
            Point start = Cursor.Position;
            Rectangle bounds = control.Bounds;
            while (Control.MouseButtons == MouseButtons.Left)
            {
                int dx = Cursor.Position.X - start.X, dy = Cursor.Position.Y - start.Y;
                switch (hit)
                {
                    case CommandFromWM_NCLBUTTONDOWNParam.HTCAPTION: control.Location = new Point(bounds.X + dx, bounds.Y + dy); break;
                    case CommandFromWM_NCLBUTTONDOWNParam.HTLEFT: control.SetBounds(bounds.X + dx, bounds.Y, bounds.Width - dx, bounds.Height); break;
                    case CommandFromWM_NCLBUTTONDOWNParam.HTRIGHT: control.Width = bounds.Width + dx; break;
                    case CommandFromWM_NCLBUTTONDOWNParam.HTBOTTOM: control.Height = bounds.Height + dy; break;
                    default: control.Size = new Size(bounds.Width + dx, bounds.Height + dy); break;
                }
                Application.DoEvents();
            }
        }
    }
}
