/*
 * Visual Studio package whose only work on load is to create an InsertDebugNamesService and
 * publish it under the SID_InsertDebugNamesService type that the ProvideService attribute
 * registers.
 */
using System;
using System.Runtime.InteropServices;
using SyvoRix.VS10X.Common;
using Microsoft.VisualStudio.Shell;

namespace SyvoRix.VS10X.InsertDebugNames
{
  [PackageRegistration(UseManagedResourcesOnly = true)]
  [InstalledProductRegistration("VS10x Insert Debug Names Package", "VS10x Insert Debug Names", "1.0")]
  [ProvideService(typeof(SID_InsertDebugNamesService), ServiceName = "VS10x Insert Debug Names Service")]
  [Guid("3DED629D-0ABE-4839-AE1F-E70EA37B6CEF")]
  public sealed class VS10xInsertDebugNamesPackage : Package
  {
    public VS10xInsertDebugNamesPackage()
    {
    }

    protected override void Initialize()
    {
      base.Initialize();
      try
      {
        // Passing true to AddService promotes the service to the parent container, so callers
        // outside this package can obtain it; failures are only logged.
        InsertDebugNamesService service = new InsertDebugNamesService();
        if (service != null)
          ((System.ComponentModel.Design.IServiceContainer)this).AddService(typeof(SID_InsertDebugNamesService), service, true);
        else
          Xout.LogInf("Registrar.Initialize - InsertDebugNamesService is null");
      }
      catch (Exception ex)
      {
        Xout.LogExc(ex);
      }
    }
  }
}
