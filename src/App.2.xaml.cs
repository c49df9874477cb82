using System.Windows;
using System.Xml.Linq;

namespace ElveLia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

    }

    /// <summary>
    /// Process-wide settings held in static properties, so every window and helper reads and writes
    /// the same values, and a change made anywhere is seen everywhere.
    /// </summary>
    public static class Notification_Options
    {
        public static string Window_Title { get; set; } = "Example Title";
        public static string Message_Text { get; set; } = "Example Message";
        public static string Accept_Button_Text { get; set; } = "Example Acknowledged";
        public static bool Reboot_On_Close { get; set; } = false;
        public static bool Reboot_On_Open { get; set; } = false;
        public static int Reboot_Seconds { get; set; } = -1;
        public static string Window_Type { get; set; } = "AUTO";
        public static int Window_Height { get; set; } = 300;
        public static int Window_Width { get; set; } = 600;
        public static bool Window_Topmost { get; set; } = true;
        public static bool Window_Controls_Visible { get; set; } = true;
        public static bool Window_Controls_Minimize_Visible { get; set; } = true;
        public static bool Window_Controls_Close_Visible { get; set; } = true;
        public static int Timeout_Seconds { get; set; } = 0;
        public static int Timeout_Seconds_Forced_Repop { get; set; } = 10;
        public static XDocument PopTimers { get; set; } = new XDocument();
        public static bool _2FPassword { get; set; } = false;
        public static string Installer_Password { get; set; } = "";
        public static string Notification_Bypass_Group { get; set; } = "";
        /// <summary>
        /// When true and the process runs as SYSTEM, _GetLoggedInUser returns the one signed-in
        /// user, or an empty string if there is not exactly one.
        /// </summary>
        public static bool Resolve_SYSTEM_To_User { get; set; } = false;

        public static string AppBackgroundPath { get; set; } = "";

        public static string AppIconPath { get; set; } = "";
    }
}
