/*
 * Checks DataManager and DataItem. AddItem must keep the first item for a text. DisplayText must
 * put the text on one line while Text stays as given. A qualified item must show the class icon
 * beside the icon it was given.
 */
using System.Linq;
using SyvoRix.VS10X.InsertDebugNames;
using Xunit;

namespace InsertDebugNames.Tests
{
  public class DataManagerTests
  {
    [Fact]
    public void AddItemKeepsOneItemPerText()
    {
      var dataManager = new DataManager();
      dataManager.AddItem("Foo", false, "");
      // The quotes make a different text, so this becomes a second item. The next call repeats
      // "Foo" and must not replace the first item.
      dataManager.AddItem("\"Foo\"", false, "");
      dataManager.AddItem("Foo", true, "img\\property.ico");

      Assert.Equal(new[] { "Foo", "\"Foo\"" }, dataManager.Items.Select(x => x.Text));
      Assert.Equal("Hidden", dataManager.Items[0].Img1Visibility);
      // The first item keeps its unqualified look, and its empty icon argument gives the method
      // icon.
      Assert.Equal("img\\method.ico", dataManager.Items[0].ImageSource2);
    }

    [Fact]
    public void DisplayTextIsTheTextOnOneLine()
    {
      // The outer spaces and tab are trimmed. The line break with its indent, and the two spaces
      // before b, each become one space.
      var item = new DataItem("  Foo(int a,\r\n     int  b)\t", false, "");

      Assert.Equal("Foo(int a, int b)", item.DisplayText);
      Assert.Equal("  Foo(int a,\r\n     int  b)\t", item.Text);
    }

    [Fact]
    public void QualifiedItemShowsTheClassIconAndTakesTheGivenIcon()
    {
      var item = new DataItem("C.Foo", true, "img\\property.ico");

      Assert.Equal("Visible", item.Img1Visibility);
      Assert.Equal("img\\class.ico", item.ImageSource);
      Assert.Equal("img\\property.ico", item.ImageSource2);
    }
  }
}
