using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;

namespace SyvoRix.VS10X.Common
{
  /// <summary>
  /// Reaches Visual Studio's automation model (DTE) for a text buffer's view.
  /// </summary>
  public class DteAdapter
  {
    private static readonly OptionsService _optionsService = new OptionsService();

    public DteAdapter(ITextBuffer textBuffer)
    {
    }

    public DTE2 DTE2
    {
      get { return Package.GetGlobalService(typeof(DTE)) as DTE2; }
    }

    public OptionsService OptionsService
    {
      get { return _optionsService; }
    }

    /// <summary>
    /// The code model of the solution item whose file is the document's; null where there is no
    /// such item or it has no code model.
    /// </summary>
    public FileCodeModel2 GetTextDocumentFcm(ITextDocument textDocument)
    {
      DTE2 dte2 = DTE2;
      if (dte2 == null)
        return null;
      ProjectItem item = dte2.Solution.FindProjectItem(textDocument.FilePath);
      if (item == null)
        return null;
      return item.FileCodeModel as FileCodeModel2;
    }
  }
}
