namespace SyvoRix.VS10X.Common
{
  /// <summary>
  /// The options that TextViewCreationListener keeps and hands to each view; no option is read yet.
  /// </summary>
  public class OptionsService
  {
  }
}
