/*
 * Recomputes, on every window message, which system-menu commands a notification window should
 * refuse, using the static Notification_Options window type and button-visibility settings.
 * Window_SourceInitialized attaches WndProc once the window has a native handle. WndProc sets six
 * static flags, collects the command IDs of the true ones into an array, and uses that array to
 * disable system-menu items when the menu opens; the move flag also decides whether move commands
 * are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ElveLia
{
    class WndProc_Class
    {
        // Define Constants For Toggling Menu Items (Found In User32 DLL [Unmanaged])
        private const int HTCAPTION = 0x02;
        private const int MF_BYCOMMAND = 0x00000000;
        private const int MF_DISABLED = 0x00000001;
        private const int MF_ENABLED = 0x00000000;
        private const int SC_MOVE = 0xF010;
        private const int SC_SIZE = 0xF000;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_CLOSE = 0xF060;
        private const int SC_RESTORE = 0xF120;
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WM_INITMENUPOPUP = 0x0117;

        /// <summary>
        /// These flags are static, so every hooked window shares them; a true flag means the
        /// matching command is disabled or blocked.
        /// </summary>
        private static bool var_SC_MOVE = false;
        private static bool var_SC_SIZE = false;
        private static bool var_SC_MINIMIZE = false;
        private static bool var_SC_MAXIMIZE = false;
        private static bool var_SC_CLOSE = false;
        private static bool var_SC_RESTORE = false;

        // Define Application DLLs
        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(nint hMenu, int uIDEnableItem, int uEnable);

        [DllImport("user32.dll")]
        private static extern nint GetSystemMenu(nint hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern int SendMessage(nint hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        // Create Hook To Basic Window Procedure Class
        public static void Window_SourceInitialized(object? sender, EventArgs e)
        {
            if (sender is Window w)
            {
                // FromVisual yields an HwndSource only once the window has a native handle, which
                // is why this runs from SourceInitialized; otherwise nothing is hooked.
                if (PresentationSource.FromVisual(w) is HwndSource hwndSource)
                {
                    hwndSource.AddHook(WndProc);
                }
            }
        }

        // Move / Size / Minimize / Maximize / Restore / Close
        private static nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            // Handle Movement And Size Changes
            var_SC_MOVE = new[] { "MAXIMIZED", "ASWINDOWED", "ESWINDOWED" }.Contains(Notification_Options.Window_Type);

            var_SC_SIZE = new[] { "MAXIMIZED", "ASWINDOWED", "ESWINDOWED", "WINDOWED" }.Contains(Notification_Options.Window_Type);


            // Handle Minimize / Maximize / Restore / Close
            var_SC_MINIMIZE = !Notification_Options.Window_Controls_Minimize_Visible || !Notification_Options.Window_Controls_Visible;
            // Maximize is disabled for every window type and setting.
            var_SC_MAXIMIZE = true;
            // Close, like minimize above, is disabled when its own button or the whole control set
            // is hidden; for example Window_Controls_Visible true with
            // Window_Controls_Close_Visible false gives true.
            var_SC_CLOSE = !Notification_Options.Window_Controls_Close_Visible || !Notification_Options.Window_Controls_Visible;

            var_SC_RESTORE = new[] { "MAXIMIZED", "ASWINDOWED", "ESWINDOWED", "WINDOWED" }.Contains(Notification_Options.Window_Type);

            
            // Return An Array Of Controls To The Required State
            var arrToggleControls = (from kvp in new Dictionary<int, bool>
                                     {
                                         { SC_MOVE, var_SC_MOVE },
                                         { SC_SIZE, var_SC_SIZE },
                                         { SC_MINIMIZE, var_SC_MINIMIZE },
                                         { SC_MAXIMIZE, var_SC_MAXIMIZE },
                                         { SC_CLOSE, var_SC_CLOSE },
                                         { SC_RESTORE, var_SC_RESTORE }
                                     }
                                     where kvp.Value
                                     select kvp.Key).ToArray();
            

            // Handle Window Messages
            switch (msg)
            {
                // https://stackoverflow.com/questions/1592876/make-a-borderless-form-movable
                case WM_NCLBUTTONDOWN:
                    // The message is re-sent below with lParam 0, so that nested call fails this
                    // test and does not recurse.
                    if (lParam.ToInt32() == HTCAPTION)
                    {
                        // Releasing mouse capture first lets the re-sent caption click start the
                        // system's own drag loop.
                        ReleaseCapture();
                        SendMessage(hwnd, WM_NCLBUTTONDOWN, HTCAPTION, 0);
                        handled = true;
                    }
                    break;

                // https://stackoverflow.com/questions/30190812/removing-the-option-to-move-winform
                case WM_SYSCOMMAND: // Note: 'wparam' = System Command, 'lparam' = X & Y Coordinates Of Mouse On Screen
                    if (var_SC_MOVE) // Handle Moving Controls
                    {
                        // The system uses the low four bits of a system command, so they are
                        // masked off; for example the caption-drag command 0xF012 masks to 0xF010
                        // and is caught as SC_MOVE.
                        if ((wParam.ToInt32() & 0xFFF0) == SC_MOVE)
                        {
                            // Marking the command handled keeps it from default processing, so the
                            // window does not move.
                            handled = true;
                        }
                    }
                    break;

                // Sent just before a menu opens, so the system menu is adjusted each time it is
                // shown; handled stays false, so the menu still opens normally.
                case WM_INITMENUPOPUP:
                    // With bRevert false this returns the window's current system menu instead of
                    // resetting it.
                    var hwndMenu = GetSystemMenu(hwnd, false);

                    // Enable All Controls
                    foreach (int control in new[] { SC_MOVE, SC_SIZE, SC_MINIMIZE, SC_MAXIMIZE, SC_CLOSE, SC_RESTORE })
                    {
                        // Enabling all six first means any item whose flag is now false shows as
                        // enabled; MF_BYCOMMAND is zero, so the value is read as a command ID.
                        EnableMenuItem(hwndMenu, control, MF_ENABLED);
                    }

                    // Disable Controls Which Match The Specified Array
                    foreach (var intControl in arrToggleControls)
                    {
                        // arrToggleControls holds the command ID of each flag that came out true,
                        // so only those items are disabled.
                        EnableMenuItem(hwndMenu, intControl, MF_DISABLED);
                    }
                    break;
            }

            // Zero is returned in every case; WPF uses it only when handled was set.
            return nint.Zero;
        }
    }
}
