namespace EZLadder {
  using System.Windows.Forms;

  public partial class SplashScreen {
    /// <summary>Licence levels whose pictures the splash shows; any other level is unlicensed (demo).</summary>
    public const uint LevelLite = 1, LevelStandard = 2, LevelPro = 4, LevelOem = 8;

    /// <summary>
    /// Shows the picture of the licence level alone, in the top-left corner, and starts the
    /// 5 second timer; with the close button the splash waits for OK instead.
    /// </summary>
    protected bool InitSplashScreen(){
      PictureBox picture = level == LevelLite ? pictureBox_LiteSplashScreen
        : level == LevelStandard ? pictureBox_StandardSlashSreen
        : level == LevelPro ? pictureBox_ProSplashScreen
        : level == LevelOem ? pictureBox_OemSplashScreen
        : pictureBox_DemoSplashScreen;
      picture.Location = new System.Drawing.Point(0, 0);
      picture.Visible = true;
      ClientSize = picture.Size;
      if( showCloseButton ){
        buttonOK = new Button();
        buttonOK.Text = "OK";
        buttonOK.DialogResult = DialogResult.OK;
        buttonOK.Location = new System.Drawing.Point((picture.Width - buttonOK.Width) / 2, picture.Height - buttonOK.Height - 8);
        Controls.Add(buttonOK);
        Controls.SetChildIndex(buttonOK, 0);
        AcceptButton = buttonOK;
      }
      else{
        timer1.Interval = 5000;
        timer1.Enabled = true;
      }
      return true;
    }
  }
}
