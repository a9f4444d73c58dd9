using System.Text.RegularExpressions;

namespace SyvoRix.VS10X.Common
{
  public static class Support
  {
    /// <summary>
    /// The text made fit for one list row: ends trimmed, each run of white space (line breaks
    /// included) made one space.
    /// </summary>
    public static string BlockTrim(string text)
    {
      return Regex.Replace(text.Trim(), @"\s+", " ");
    }
  }
}
