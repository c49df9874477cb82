/*
 * Holds the prompt's settings as static, mutable properties that start at the defaults shown, so
 * the whole process reads and changes one shared set of values without passing an instance around.
 * Common_Class reads Resolve_SYSTEM_To_User when it works out which user is signed in.
 */
using System.Xml.Linq;

namespace ElveLia;

public static class Notification_Options {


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

    /// <summary>
    /// A new XDocument has no root element, so code that reads this before anything is loaded into
    /// it has to handle a null Root.
    /// </summary>
    public static XDocument PopTimers { get; set; } = new();


    public static bool _2FPassword { get; set; } = false;
    public static string Installer_Password { get; set; } = "";

 

    /// <summary>
    /// While this stays empty, _isInGroup returns false for it before it looks at any identity.
    /// </summary>
    public static string Notification_Bypass_Group { get; set; } = "";


    /// <summary>
    /// This only has an effect when the process runs as SYSTEM, in which case _GetLoggedInUser asks
    /// getActiveUser for the one signed-in user instead of returning SYSTEM.
    /// </summary>
    public static bool Resolve_SYSTEM_To_User { get; set; } = false;

    public static string AppBackgroundPath { get; set; } = "";
    public static string AppIconPath { get; set; } = "";

    public static string AppHashSalt { get; set; } = "1E56273D";

    public static int SuccessExitCode { get; set; } = 0;
}
