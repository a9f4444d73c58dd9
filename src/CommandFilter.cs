/*
 * Sits in an editor view's command chain and, while a popup is marked open, turns Enter, Escape
 * and the up and down arrow commands into ControlKeyPressed events instead of letting the editor
 * act on them. Exec checks the standard 2K command set first. A matched key with PopupOpen true
 * raises the event and returns S_OK, which stops the command there. Every other command, and every
 * command while PopupOpen is false, is handed to NextTarget, and so are all status queries.
 * Exceptions are logged and reported as S_FALSE.
 */
using System;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell;
using SyvoRix.VS10X.Common;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;

namespace SyvoRix.VS10X.InsertDebugNames
{
  class CommandFilter : IOleCommandTarget
  {
    internal enum ControlKeyKind { Enter, Escape, ArrowUp, ArrowDn }

    internal event EventHandler<ControlKeyPressedEventArgs> ControlKeyPressed;

    /// <summary>
    /// Copies the delegate to a local first, so a subscriber removed between the null check and the
    /// call cannot cause a null reference.
    /// </summary>
    protected void OnControlKeyPressed(ControlKeyKind keyKind)
    {
      EventHandler<ControlKeyPressedEventArgs> handler = ControlKeyPressed;
      if (handler != null)
        handler(this, new ControlKeyPressedEventArgs(keyKind));
    }

    internal IOleCommandTarget NextTarget { get; set; }

    internal bool Added { get; set; }

    public bool PopupOpen { get; set; }

    private IWpfTextView _view;

    public CommandFilter(IWpfTextView view)
    {
      _view = view;
    }

    int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
    {
      try
      {
        if (pguidCmdGroup == VsMenus.guidStandardCommandSet2K)
        {
          switch (nCmdID)
          {
            // Both the Return command and the open-line-above command count as Enter for the
            // popup.
            case (uint)VSConstants.VSStd2KCmdID.RETURN:
            case (uint)VSConstants.VSStd2KCmdID.OPENLINEABOVE:
              if (PopupOpen)
              {
                OnControlKeyPressed(ControlKeyKind.Enter);
                return VSConstants.S_OK;
              }
              break;
            case (uint)VSConstants.VSStd2KCmdID.UP:
              if (PopupOpen)
              {
                OnControlKeyPressed(ControlKeyKind.ArrowUp);
                return VSConstants.S_OK;
              }
              break;
            case (uint)VSConstants.VSStd2KCmdID.DOWN:
              if (PopupOpen)
              {
                OnControlKeyPressed(ControlKeyKind.ArrowDn);
                return VSConstants.S_OK;
              }
              break;
            case (uint)VSConstants.VSStd2KCmdID.CANCEL:
              if (PopupOpen)
              {
                OnControlKeyPressed(ControlKeyKind.Escape);
                return VSConstants.S_OK;
              }
              break;
          }
        }
        // Reached for commands from other groups, for unmatched IDs, and for matched keys while no
        // popup is open; with no NextTarget the command ends in S_FALSE.
        if (NextTarget != null)
          return NextTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
      }
      catch (Exception ex)
      {
        Xout.LogExc(ex);
      }
      return VSConstants.S_FALSE;
    }

    /// <summary>
    /// Adds no status of its own, so the intercepted commands keep whatever enabled state the next
    /// target reports.
    /// </summary>
    int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
    {
      if (NextTarget != null)
      {
        try
        {
          return NextTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }
        catch (Exception ex)
        {
          Xout.LogExc(ex);
          return VSConstants.S_FALSE;
        }
      }
      return VSConstants.S_FALSE;
    }

    #region ControlKeyPressedEventArgs    
    internal class ControlKeyPressedEventArgs : EventArgs
    {
      public ControlKeyKind KeyKind { get; set; }
      public ControlKeyPressedEventArgs(ControlKeyKind keyKind)
      {
        KeyKind = keyKind;
      }
    } 
    #endregion

  }
}
