using System;
using System.Diagnostics;

namespace SyvoRix.VS10X.Common
{
  /// <summary>
  /// Writes log lines to the trace output. It never throws, since it runs inside catch blocks.
  /// </summary>
  public static class Xout
  {
    public static void LogExc(Exception ex)
    {
      try
      {
        Trace.WriteLine(String.Format("{0}: {1}{2}{3}", ex.GetType().FullName, ex.Message, Environment.NewLine, ex.StackTrace));
      }
      catch
      {
      }
    }

    public static void LogInf(string text)
    {
      try
      {
        Trace.WriteLine(text);
      }
      catch
      {
      }
    }
  }
}
