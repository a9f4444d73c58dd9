using System;
using SyvoRix.VS10X.InsertDebugNames;

namespace ShowOptions
{
  /// <summary>
  /// Does the caller's part for the info dialog: Visual Studio sites the package, which
  /// registers the service; a caller then asks for it and calls ShowOptions.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main()
    {
      IInsertDebugNamesService service = new InsertDebugNamesService();
      service.ShowOptions();
    }
  }
}
