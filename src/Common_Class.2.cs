using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Management;

namespace ElveLia
{
    public static partial class Common_Class
    {
        private static string System32 = Environment.SystemDirectory;
        private static string UserTemp = Path.GetTempPath();
        private static List<string> loggedInUserList = new List<string>();


        public static FileInfo GetExecutingAssembly_Location = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location);


        public static string ExpandEnvironmentVariableString(string var)
        {
            return Environment.ExpandEnvironmentVariables(var); ;
        }

        /// <summary>
        /// If the MiniNT key exists, the result is always true. Otherwise, signed in means at least
        /// one explorer process is running. Any exception keeps the initial true, so a failed check
        /// reads as signed in.
        /// </summary>
        public static bool _isUserLoggedIn()
        {
            bool loggedin = true;

            try
            {

                if (KeyExists(Registry.LocalMachine, "SYSTEM\\CurrentControlset\\Control\\MiniNT"))
                {
                    return true;
                }
                else
                {
                    Process[] processes = Process.GetProcessesByName("explorer");
                    if (processes.Length == 0)
                    {
                        loggedin = false;
                    }
                }

            }
            catch (Exception)
            {

            }



            return loggedin;
        }

        /// <summary>
        /// An empty group returns false before any identity is built. An empty user checks the
        /// current process identity; otherwise a WindowsIdentity is built from the given name. Any
        /// failure, such as an unknown user, yields false.
        /// </summary>
        public static bool _isInGroup(string Group, string User = "")
        {
            try
            {
                if (Group == "")
                {
                    return false;
                }

                bool OutBool = false;

                try
                {
                    WindowsIdentity identity;

                    if (User == "")
                    {
                        identity = WindowsIdentity.GetCurrent();
                    }
                    else
                    {
                        identity = new WindowsIdentity(User);
                    }

                    WindowsPrincipal principal = new WindowsPrincipal(identity);

                    if (principal.IsInRole(Group))
                    {
                        OutBool = true;
                    }
                }
                catch (Exception)
                {

                }

                return OutBool;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>
        /// The name is resolved only when the process user is SYSTEM and Resolve_SYSTEM_To_User is
        /// on. Every other case, and any exception, returns Environment.UserName unchanged.
        /// </summary>
        public static string _GetLoggedInUser()
        {
            try
            {

                if (Environment.UserName != "SYSTEM") { return Environment.UserName; }

                if(Notification_Options.Resolve_SYSTEM_To_User == false) { return Environment.UserName; }

                return getActiveUser();
                 
                
            }
            catch (Exception)
            {

            }

            return Environment.UserName;
        }

        private static string getActiveUser()
        {
            try
            {
                string returnUser = "";
                List<string> CurrentLoggedInUsers = getLoggedInUsers();
                // Exactly one signed-in user is required. Zero users or several users give an
                // empty string.
                if (CurrentLoggedInUsers.Count == 1)
                {
                    returnUser = CurrentLoggedInUsers[0];

                }
                else
                {
                    returnUser = "";

                }
                return returnUser;
            }
            catch (Exception)
            {

            }

            return "";


        }

        public static string getLoggedInUsersString()
        {
            return String.Join(",", getLoggedInUsers());
        }

        /// <summary>
        /// Returns an empty string when the SID is malformed or cannot be translated to an account
        /// name.
        /// </summary>
        private static string getUsernameFromSid(string SID)
        {
            try
            {
                return new SecurityIdentifier(SID).Translate(typeof(NTAccount)).ToString();
            }
            catch (Exception)
            {

            }

            return "";

        }


        private static bool KeyExists(RegistryKey baseKey, string subKeyName)
        {
            return baseKey.OpenSubKey(subKeyName) != null;
        }

        /// <summary>
        /// Search order: the assembly's directory, then the process executable's directory, then
        /// the name as given, resolved against the current directory and made absolute. If none
        /// exists, the name comes back unchanged, so callers must still check that the file exists.
        /// </summary>
        public static string FindFilePath(string fleName)
        {

            string outputstring = "";
            //Check each path it could be in

            if (outputstring == "")
            {
                try
                {
                    FileInfo fleinfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    if (File.Exists($"{fleinfo.Directory}\\{fleName}"))
                    {
                        outputstring = $"{fleinfo.Directory}\\{fleName}";
                    }
                }
                catch
                {

                }
            }
           

            if (outputstring == "")
            {
                FileInfo fleinfo = new FileInfo(Environment.ProcessPath?.ToString() ?? "");
                if (File.Exists($"{fleinfo.Directory}\\{fleName}"))
                {
                    outputstring = $"{fleinfo.Directory}\\{fleName}";
                }
            }

            if ((outputstring == "") && File.Exists(fleName))
            {
                outputstring = Path.GetFullPath(fleName);
            }

            if (outputstring == "") { outputstring = fleName; }

            return outputstring;
        }
    }
}
