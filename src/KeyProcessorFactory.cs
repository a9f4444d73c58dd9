/*
 * Supplies the editor with one MyKeyProcessor for each document text view, ordered ahead of the
 * standard keyboard processor so that its PreviewKeyDown runs first.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using SyvoRix.VS10X.Common;

namespace SyvoRix.VS10X.InsertDebugNames
{
  [Export(typeof(IKeyProcessorProvider))]
  [ContentType("text")]
  [TextViewRole(PredefinedTextViewRoles.Document)]
  [Name("CS10InsertDebugNamesKeyProcessor")]
  [Order(Before = "VisualStudioKeyboardProcessor")]
  sealed class KeyProcessorFactory : IKeyProcessorProvider
  {
    public KeyProcessor GetAssociatedProcessor(IWpfTextView wpfTextView)
    {
      try
      {
        // Keyed by the processor type in the view's property bag, so repeated calls for the same
        // view return the same instance.
        return wpfTextView.Properties.GetOrCreateSingletonProperty(typeof(MyKeyProcessor), () => new MyKeyProcessor(wpfTextView));
      }
      catch (Exception ex)
      {
        Xout.LogExc(ex);
        return null;
      }
    }
  }
}
