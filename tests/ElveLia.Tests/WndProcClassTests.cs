using System.Reflection;
using ElveLia;
using Xunit;

namespace ElveLia.Tests;

public class WndProcClassTests {
    // Sends one message to the window procedure that Window_SourceInitialized hooks, and says
    // whether it was handled. WM_SYSCOMMAND calls no native code.
    static bool SysCommandHandled(int command) {
        MethodInfo wndProc = typeof(Common_Class).Assembly.GetType("ElveLia.WndProc_Class")!
            .GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Static)!;
        object[] args = { nint.Zero, 0x0112, (nint)command, nint.Zero, false };
        wndProc.Invoke(null, args);
        return (bool)args[4];
    }

    [Fact]
    public void MoveIsBlockedOnlyForFixedWindowTypes() {
        Notification_Options.Window_Type = "AUTO";
        Assert.False(SysCommandHandled(0xF012));

        Notification_Options.Window_Type = "MAXIMIZED";
        // The caption drag 0xF012 masks to SC_MOVE; close is not a move.
        Assert.True(SysCommandHandled(0xF012));
        Assert.False(SysCommandHandled(0xF060));

        // Going back to a movable type lifts the block again.
        Notification_Options.Window_Type = "AUTO";
        Assert.False(SysCommandHandled(0xF012));
    }
}
