/*
 * Helpers that find who is signed in, check group membership and locate a file next to the
 * program. _GetLoggedInUser returns the process user name unless that name is SYSTEM and
 * Notification_Options.Resolve_SYSTEM_To_User is set. In that case getActiveUser takes a name only
 * when getLoggedInUsers reports exactly one. _isUserLoggedIn, _isInGroup, _GetLoggedInUser and
 * getActiveUser catch their own exceptions and return a default instead of throwing.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;
using System.Management;

namespace ElveLia;

public static partial class Common_Class {
    static string System32 = Environment.SystemDirectory;
    static string UserTemp = Path.GetTempPath();

    public static FileInfo GetExecutingAssembly_Location = new(Assembly.GetExecutingAssembly().Location);

    public static string ExpandEnvironmentVariableString(string text) {
        return Environment.ExpandEnvironmentVariables(text);
    }

    /// <summary>
    /// Starts from true, so any exception during the checks still reports a user as signed in.
    /// </summary>
    public static bool _isUserLoggedIn() {
        bool log = false;
        if (log) File.AppendAllText(UserTemp + "\\_isUserLoggedIn.txt", Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + $"Checking for logged in user.");
        bool ret = true;
        try {
            // When the MiniNT key is present, the result is true and the explorer process count is
            // not checked.
            if (KeyExists(Registry.LocalMachine, @"SYSTEM\CurrentControlset\Control\MiniNT")) { return true; }

            Process[] session_explorer = Process.GetProcessesByName("explorer");
            if (log) File.AppendAllText(UserTemp + "\\_isUserLoggedIn.txt", Environment.NewLine + session_explorer.Length.ToString());
            if (session_explorer.Length == 0) {
                ret = false;
            }
            foreach (Process p in session_explorer) { p.Dispose(); }
        }
        catch (Exception ex) {
            if (log) File.AppendAllText(UserTemp + "\\_isUserLoggedIn.txt", Environment.NewLine + ex.Message);
        }

        return ret;
    }


    /// <summary>
    /// Checks the current process identity when User is empty, otherwise an identity built from
    /// User. An empty Group, a failure to build the identity or a failed role check all give false.
    /// </summary>
    public static bool _isInGroup(string Group, string User = "") {
        try {
            if (Group == "") { return false; }

            bool inGroup = false;
            try {
                WindowsIdentity uId;
                if (User == "") {
                    uId = WindowsIdentity.GetCurrent();
                }
                else {
                    uId = new WindowsIdentity(User);
                }
                WindowsPrincipal wp = new WindowsPrincipal(uId);
                if (wp.IsInRole(Group)) { inGroup = true; }
            }
            catch { }
            return inGroup;

        }
        catch { }

        return false;

    }

    public static string _GetLoggedInUser() {
        try {
            // For example, running as alice returns alice. Running as SYSTEM with the option off
            // returns SYSTEM. With the option on, the result comes from getActiveUser and can be
            // empty.
            if (Environment.UserName != "SYSTEM") { return Environment.UserName; }
            if (!Notification_Options.Resolve_SYSTEM_To_User) { return Environment.UserName; }

            return getActiveUser();
        }
        catch { }

        return Environment.UserName;
    }

    static List<string> loggedInUserList = new List<string>();
    private static string getActiveUser() {

        try {
            String activeUsername = "";
            var usernames = getLoggedInUsers();

            // With zero users or with several, for example two, no single name can be chosen, so
            // an empty string is returned.
            if (usernames.Count == 1) {
                activeUsername = usernames[0];
            }
            else {
                activeUsername = "";
            }


            return activeUsername;

        }
        catch { }

        return "";
    }

    public static String getLoggedInUsersString() {
        return string.Join(",", getLoggedInUsers());
    }

    private static string getUsernameFromSid(String SID) {

        try {
            var sid = new SecurityIdentifier(SID);
            return sid.Translate(typeof(NTAccount)).ToString();
        }
        catch { }
        return "";
    }

    private static List<string> getLoggedInUsers() {
        // Each running explorer.exe belongs to a signed-in user; its owner SID names that user once.
        loggedInUserList.Clear();
        using var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE Name = 'explorer.exe'");
        using ManagementObjectCollection processes = searcher.Get();
        foreach (ManagementObject process in processes) {
            object[] args = new object[1];
            process.InvokeMethod("GetOwnerSid", args);
            string user = getUsernameFromSid(args[0]?.ToString() ?? "");
            if (user != "" && !loggedInUserList.Contains(user)) { loggedInUserList.Add(user); }
            process.Dispose();
        }
        return loggedInUserList;
    }


    static bool KeyExists(RegistryKey baseKey, string subKeyName) {
        using RegistryKey? key = baseKey.OpenSubKey(subKeyName);
        return key != null;
    }

    /// <summary>
    /// Looks in three places in order: the executing assembly's folder, the process executable's
    /// folder, then fileName resolved against the current directory. The first existing file wins,
    /// and if none exists, fileName comes back unchanged.
    /// </summary>
    public static string FindFilePath(string fileName) {
        string pth = "";
        if (pth == "") {
            try {
                // If the assembly location is empty, as it is in a single-file bundle, building
                // the FileInfo throws, and the catch moves the search on to the process path.
                FileInfo fileInfo = new(Assembly.GetExecutingAssembly().Location);
                if (File.Exists($"{fileInfo.Directory}\\{fileName}")) {
                    pth = $"{fileInfo.Directory}\\{fileName}";
                }
            }
            catch { }
        }

        if (pth == "") {
            FileInfo fileInfo = new(Environment.ProcessPath ?? "");
            if (File.Exists($"{fileInfo.Directory}\\{fileName}")) {
                pth = $"{fileInfo.Directory}\\{fileName}";
            }

        }

        if (pth == "") {
            if (File.Exists(fileName)) {
                pth = Path.GetFullPath(fileName);
            }
        }

        if (pth == "")
            pth = fileName;

        return pth;
    }
}
