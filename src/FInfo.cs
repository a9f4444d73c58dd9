/*
 * Fixed-size information dialog built by InitializeComponent, with a picture, a label describing
 * the editor shortcut, and a Close button set as both the accept and cancel button, so Enter or
 * Esc closes it with a Cancel result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.VS10X.InsertDebugNames.Properties;

namespace SyvoRix.VS10X.InsertDebugNames
{
  public class FInfo : Form
  {
    public FInfo()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Releases the designer container only on an explicit dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private IContainer components;
    private GroupBox grpPicture;
    private PictureBox pictureBox1;
    private Button btnCancel;
    private Label lblInfo;
    private GroupBox grpSeparator;

    #region Windows Forms Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.grpPicture = new System.Windows.Forms.GroupBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblInfo = new System.Windows.Forms.Label();
      this.grpSeparator = new System.Windows.Forms.GroupBox();
      this.grpPicture.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // grpPicture
      // 
      this.grpPicture.BackColor = System.Drawing.SystemColors.Control;
      this.grpPicture.Controls.Add(this.pictureBox1);
      this.grpPicture.Location = new System.Drawing.Point(8, 3);
      this.grpPicture.Name = "grpPicture";
      this.grpPicture.Size = new System.Drawing.Size(469, 106);
      this.grpPicture.TabIndex = 18;
      this.grpPicture.TabStop = false;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::SyvoRix.VS10X.InsertDebugNames.Properties.Resources.info;
      this.pictureBox1.Location = new System.Drawing.Point(3, 10);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(462, 93);
      this.pictureBox1.TabIndex = 14;
      this.pictureBox1.TabStop = false;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(390, 174);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(87, 25);
      this.btnCancel.TabIndex = 17;
      this.btnCancel.Text = "Close";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // lblInfo
      // 
      this.lblInfo.Location = new System.Drawing.Point(5, 117);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(472, 44);
      this.lblInfo.TabIndex = 19;
      this.lblInfo.Text = "When pressing Ctrl+\" inside an editor window (C# or VB) an IntelliSense-like comb" +
    "obox will be displayed allowing you to insert the current method name as a a st" +
    "ring.";
      this.lblInfo.UseMnemonic = false;
      // 
      // grpSeparator
      // 
      this.grpSeparator.Location = new System.Drawing.Point(-86, 164);
      this.grpSeparator.Name = "grpSeparator";
      this.grpSeparator.Size = new System.Drawing.Size(636, 4);
      this.grpSeparator.TabIndex = 15;
      this.grpSeparator.TabStop = false;
      // 
      // FInfo
      // 
      this.AcceptButton = this.btnCancel;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(482, 206);
      this.Controls.Add(this.lblInfo);
      this.Controls.Add(this.grpPicture);
      this.Controls.Add(this.grpSeparator);
      this.Controls.Add(this.btnCancel);
      this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FInfo";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "VS10x Insert Debug Names";
      this.grpPicture.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
