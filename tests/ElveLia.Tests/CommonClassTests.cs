/*
 * Checks the static helpers of Common_Class on the machine running the tests, first setting the
 * Notification_Options value or environment variable a helper reads.
 */
using ElveLia;
using Xunit;

namespace ElveLia.Tests;

public class CommonClassTests {
    [Fact]
    public void SignedInUserIsTheProcessUserWhenNotSystem() {
        // The expected name only matches when the tests do not run as SYSTEM, so this guards that
        // premise first.
        Assert.NotEqual("SYSTEM", Environment.UserName);
        Notification_Options.Resolve_SYSTEM_To_User = true;
        Assert.Equal(Environment.UserName, Common_Class._GetLoggedInUser());
    }

    [Fact]
    public void GroupCheckIsFalseForEmptyGroupAndWhenNoIdentityCanBeBuilt() {
        Assert.False(Common_Class._isInGroup(""));
        // WindowsIdentity throws on this machine, and the check's own catch answers false.
        Assert.False(Common_Class._isInGroup("Users"));
        Assert.False(Common_Class._isInGroup("Users", "nobody"));
    }

    [Fact]
    public void SignedInCheckFallsBackToTrueWhenItsCheckThrows() {
        Assert.True(Common_Class._isUserLoggedIn());
    }

    [Fact]
    public void FindFilePathResolvesAnExistingFileAndReturnsAMissingNameUnchanged() {
        string name = $"elvelia-{Guid.NewGuid():N}.txt";
        // A unique name means no such file exists yet, so the name comes back as given.
        Assert.Equal(name, Common_Class.FindFilePath(name));

        File.WriteAllText(name, "");
        try {
            Assert.Equal(Path.GetFullPath(name), Common_Class.FindFilePath(name));
        }
        finally {
            // Runs even if the assertion fails, so no stray file stays in the working directory.
            File.Delete(name);
        }
    }

    [Fact]
    public void ExpandsEnvironmentVariables() {
        // This sets the variable for the test process only, which is where the expansion reads it.
        Environment.SetEnvironmentVariable("ELVELIA_TEST", "prompt");
        Assert.Equal("a prompt here", Common_Class.ExpandEnvironmentVariableString("a %ELVELIA_TEST% here"));
    }
}
