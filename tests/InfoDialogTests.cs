/*
 * Runs ShowOptions on its own STA thread, as Windows Forms needs, and closes the FInfo form it
 * shows by sending Escape from an Application.Idle handler. It then checks that the call returned
 * without error and that the form had the expected title and picture size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SyvoRix.VS10X.InsertDebugNames;
using Xunit;

namespace InsertDebugNames.Tests
{
  public class InfoDialogTests
  {
    [Fact]
    public void ShowOptionsShowsFInfoUntilEscape()
    {
      string title = null;
      Size pictureSize = Size.Empty;
      Exception error = null;
      var thread = new Thread(() =>
      {
        EventHandler idle = null;
        // Idle fires each time the message loop runs empty. The handler waits until the form is
        // visible, then unhooks itself so Escape is sent only once.
        idle = (s, e) =>
        {
          var form = Application.OpenForms.OfType<FInfo>().FirstOrDefault();
          if (form == null || !form.Visible)
            return;
          Application.Idle -= idle;
          title = form.Text;
          pictureSize = ((PictureBox)form.Controls.Find("pictureBox1", true)[0]).Image.Size;
          // Escape as the message loop hands a key press to the focused control.
          Control focused = form.ActiveControl ?? form;
          Message keyDown = Message.Create(focused.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
          focused.PreProcessMessage(ref keyDown);
        };
        Application.Idle += idle;
        try
        {
          IInsertDebugNamesService service = new InsertDebugNamesService();
          service.ShowOptions();
        }
        catch (Exception ex)
        {
          // Kept for an assertion after Join, since an exception on this thread would not reach
          // the test.
          error = ex;
        }
      });
      // A background thread does not keep the process alive if the dialog never closes. The
      // 30-second Join then fails the test instead of letting it hang.
      thread.IsBackground = true;
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();

      Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "ShowOptions did not return after Escape");
      Assert.Null(error);
      Assert.Equal("VS10x Insert Debug Names", title);
      Assert.Equal(new Size(462, 93), pictureSize);
    }
  }
}
