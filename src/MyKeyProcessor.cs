/*
 * Watches key presses in a text view and raises ShowPopup when Control plus Key.Oem7 arrives while
 * no popup is marked open; all other keys pass through to the base processor.
 */
using System;
using System.Windows.Input;
using Microsoft.VisualStudio.Text.Editor;
using SyvoRix.VS10X.Common;

namespace SyvoRix.VS10X.InsertDebugNames
{
  class MyKeyProcessor : KeyProcessor
  {
    IWpfTextView _textView;

    internal MyKeyProcessor(IWpfTextView textView)
    {
      _textView = textView;
    }

    public override void PreviewKeyDown(KeyEventArgs args)
    {
      try
      {
        if (!PopupOpen)
        {
          if (args.Key == Key.Oem7 && ((args.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0))
          {
            // Marking the key handled and returning before the base call keeps the chord from
            // reaching later processors and the editor.
            args.Handled = true;
            OnShowPopup();
            return;
          }
        }
      }
      catch (Exception ex)
      {
        Xout.LogExc(ex);
      }
      base.PreviewKeyDown(args);

    }

    public bool PopupOpen { get; set; }

    public event EventHandler ShowPopup;

    protected void OnShowPopup()
    {
      if (ShowPopup != null)
        ShowPopup(this, new EventArgs());
    }

    /// <summary>
    /// Returning true means this processor still gets key events that earlier handlers have already
    /// marked handled.
    /// </summary>
    public override bool IsInterestedInHandledEvents
    {
      get
      {
        return true;
      }
    }
  }
}
