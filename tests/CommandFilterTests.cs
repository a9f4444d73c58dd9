/*
 * Tests how CommandFilter routes commands in the standard 2K command group. With PopupOpen set,
 * Enter, open-line-above, arrow and cancel commands must become ControlKeyPressed events and never
 * reach the next target. With the list closed, Exec and QueryStatus must be forwarded and return
 * the next target's answer. With no next target, or one that throws, the filter must answer
 * S_FALSE and write the exception to trace output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using SyvoRix.VS10X.InsertDebugNames;
using Xunit;

namespace InsertDebugNames.Tests
{
  public class CommandFilterTests
  {
    /// <summary>
    /// The next target in the view's command chain: records what reaches it and answers with Result.
    /// </summary>
    class NextTarget : IOleCommandTarget
    {
      /// <summary>
      /// Command IDs that reached this target, in order; an empty list shows the filter kept the
      /// command.
      /// </summary>
      public List<uint> Executed = new List<uint>();
      /// <summary>
      /// Every answer from this target is this number, so a test can tell a forwarded answer from
      /// the filter's own S_OK or S_FALSE.
      /// </summary>
      public int Result = 42;
      public bool Throws;

      public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
      {
        if (Throws)
          throw new InvalidOperationException("next target failed");
        Executed.Add(nCmdID);
        return Result;
      }

      public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
      {
        // A flag value the caller can check came back unchanged when QueryStatus is forwarded.
        prgCmds[0].cmdf = 3;
        return Result;
      }
    }

    /// <summary>
    /// Sends one command through the filter's IOleCommandTarget interface in the standard 2K group,
    /// with no options and no in or out arguments, and returns the filter's HRESULT.
    /// </summary>
    static int Exec(CommandFilter filter, VSConstants.VSStd2KCmdID command)
    {
      Guid group = VsMenus.guidStandardCommandSet2K;
      return ((IOleCommandTarget)filter).Exec(ref group, (uint)command, 0, IntPtr.Zero, IntPtr.Zero);
    }

    [Theory]
    [InlineData(VSConstants.VSStd2KCmdID.RETURN, CommandFilter.ControlKeyKind.Enter)]
    [InlineData(VSConstants.VSStd2KCmdID.OPENLINEABOVE, CommandFilter.ControlKeyKind.Enter)]
    [InlineData(VSConstants.VSStd2KCmdID.UP, CommandFilter.ControlKeyKind.ArrowUp)]
    [InlineData(VSConstants.VSStd2KCmdID.DOWN, CommandFilter.ControlKeyKind.ArrowDn)]
    [InlineData(VSConstants.VSStd2KCmdID.CANCEL, CommandFilter.ControlKeyKind.Escape)]
    internal void OpenListTakesItsKeys(VSConstants.VSStd2KCmdID command, CommandFilter.ControlKeyKind expected)
    {
      var next = new NextTarget();
      // The constructor gets null; setting PopupOpen is what makes the filter take these keys.
      var filter = new CommandFilter(null) { NextTarget = next, PopupOpen = true };
      var pressed = new List<CommandFilter.ControlKeyKind>();
      filter.ControlKeyPressed += (s, e) => pressed.Add(e.KeyKind);

      Assert.Equal(VSConstants.S_OK, Exec(filter, command));
      // Exactly one event, of the expected kind.
      Assert.Equal(expected, Assert.Single(pressed));
      Assert.Empty(next.Executed);
    }

    [Fact]
    public void ClosedListPassesCommandsOn()
    {
      var next = new NextTarget();
      var filter = new CommandFilter(null) { NextTarget = next };
      bool pressed = false;
      filter.ControlKeyPressed += (s, e) => pressed = true;

      // 42 is NextTarget's answer, so RETURN was forwarded rather than handled.
      Assert.Equal(42, Exec(filter, VSConstants.VSStd2KCmdID.RETURN));
      Assert.Equal(new[] { (uint)VSConstants.VSStd2KCmdID.RETURN }, next.Executed);
      Assert.False(pressed);

      Guid group = VsMenus.guidStandardCommandSet2K;
      var commands = new OLECMD[1];
      Assert.Equal(42, ((IOleCommandTarget)filter).QueryStatus(ref group, 1, commands, IntPtr.Zero));
      Assert.Equal(3u, commands[0].cmdf);
    }

    [Fact]
    public void CommandWithNoNextTargetOrAFailingOneAnswersFalse()
    {
      // A filter with no next target answers S_FALSE.
      Assert.Equal(VSConstants.S_FALSE, Exec(new CommandFilter(null), VSConstants.VSStd2KCmdID.RETURN));

      var log = new StringWriter();
      var listener = new TextWriterTraceListener(log);
      // Captures trace output so the logged exception can be checked. The finally block removes
      // the listener so it does not stay on Trace for other tests. The expected text matches the
      // "FullName: Message" form that Xout.LogExc writes.
      Trace.Listeners.Add(listener);
      try
      {
        var filter = new CommandFilter(null) { NextTarget = new NextTarget { Throws = true } };
        Assert.Equal(VSConstants.S_FALSE, Exec(filter, VSConstants.VSStd2KCmdID.UP));
        // Flushed so the StringWriter holds the text before the listener is removed.
        listener.Flush();
      }
      finally
      {
        Trace.Listeners.Remove(listener);
      }
      Assert.Contains("InvalidOperationException: next target failed", log.ToString());
    }
  }
}
