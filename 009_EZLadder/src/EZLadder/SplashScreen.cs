/*
 * Shows a borderless, topmost splash form on a separate thread and closes it when a timer ticks or
 * the form loses activation. ShowSplashScreen builds the form and runs InitSplashScreen, and only
 * on success starts the thread whose modal ShowDialog loop keeps the form up.
 */
namespace EZLadder {
  using System.Runtime.InteropServices;
  using Telvotec.Communications;
  using System.Threading;
  using System.Windows.Forms;
  using System;
                         
  public partial class SplashScreen : Form {
    protected uint level;
    protected bool showCloseButton;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.PictureBox pictureBox_LiteSplashScreen;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox_StandardSlashSreen;
    private System.Windows.Forms.PictureBox pictureBox_ProSplashScreen;
    private System.Windows.Forms.PictureBox pictureBox_OemSplashScreen;
    private System.Windows.Forms.PictureBox pictureBox_DemoSplashScreen;
    private System.Windows.Forms.Button buttonOK;

    /// <summary>
    /// If InitializeComponent throws, the finally block disposes the partly built form before the
    /// exception propagates.
    /// </summary>
    public SplashScreen( uint levelbool ,[MarshalAs(UnmanagedType.U1)]bool ShowCloseButton ){
      bool initTemp0 = false;
      try{
        level = levelbool;
        showCloseButton = ShowCloseButton;
        InitializeComponent();
        initTemp0 = true;
      }
      finally{
        if( !initTemp0 ){
          base.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Returns false without starting a thread when InitSplashScreen fails; otherwise it returns at
    /// once while the dialog runs on the new thread.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ShowSplashScreen( uint levelbool ,[MarshalAs(UnmanagedType.U1)]bool ShowCloseButton ){
      Thread thread;

      SplashScreen ss = new SplashScreen( levelbool ,ShowCloseButton);
      if( !(ss.InitSplashScreen()) ){
        return false;
      }
      thread = new Thread( new ThreadStart( ss.SplashScreenThread) );
      thread.Name = "SplashScreen";
      thread.Start();
      return true;
    }

    protected void SplashScreenThread(){
      this.ShowDialog();
    }
    private void ReleaseComponents(){
      if( components != null ){
        System.ComponentModel.IContainer temp0 = components;
        if( temp0 != null ){
          temp0.Dispose();
        }
      }
      GC.KeepAlive(this);
    }
    private void InitializeComponent(){
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
      this.timer1 = new System.Windows.Forms.Timer( components);
      // 
      // timer1
      //       
      this.timer1.Tick += new System.EventHandler( timer1_Tick);
      this.pictureBox_LiteSplashScreen = new System.Windows.Forms.PictureBox();
      this.pictureBox_StandardSlashSreen = new System.Windows.Forms.PictureBox();
      this.pictureBox_ProSplashScreen = new System.Windows.Forms.PictureBox();
      this.pictureBox_OemSplashScreen = new System.Windows.Forms.PictureBox();
      this.pictureBox_DemoSplashScreen = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LiteSplashScreen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_StandardSlashSreen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ProSplashScreen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_OemSplashScreen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_DemoSplashScreen)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox_LiteSplashScreen
      // 
      this.pictureBox_LiteSplashScreen.Image = resources.GetObject("pictureBox_LiteSplashScreen.Image") as System.Drawing.Image;
      System.Windows.Forms.PictureBox temp1;
      System.Windows.Forms.PictureBox temp2;
      System.Windows.Forms.PictureBox temp3;
      System.Windows.Forms.PictureBox temp4;
      System.Windows.Forms.PictureBox temp5;
      System.Drawing.Point tempPoint16 = new System.Drawing.Point( 0 ,0);
      this.pictureBox_LiteSplashScreen.Location = tempPoint16;
      this.pictureBox_LiteSplashScreen.Name = "pictureBox_LiteSplashScreen";
      System.Drawing.Size tempSize17 = new System.Drawing.Size( 250 ,200);
      this.pictureBox_LiteSplashScreen.Size = tempSize17;
      this.pictureBox_LiteSplashScreen.TabIndex = 0;
      this.pictureBox_LiteSplashScreen.TabStop = false;
      this.pictureBox_LiteSplashScreen.Visible = false;
      // 
      // pictureBox_StandardSlashSreen
      // 
      this.pictureBox_StandardSlashSreen.Image = resources.GetObject("pictureBox_StandardSlashSreen.Image") as System.Drawing.Image;
      System.Drawing.Point tempPoint18 = new System.Drawing.Point( 248 ,0);
      this.pictureBox_StandardSlashSreen.Location = tempPoint18;
      this.pictureBox_StandardSlashSreen.Name = "pictureBox_StandardSlashSreen";
      System.Drawing.Size tempSize19 = new System.Drawing.Size( 250 ,200);
      this.pictureBox_StandardSlashSreen.Size = tempSize19;
      this.pictureBox_StandardSlashSreen.TabIndex = 1;
      this.pictureBox_StandardSlashSreen.TabStop = false;
      this.pictureBox_StandardSlashSreen.Visible = false;
      // 
      // pictureBox_ProSplashScreen
      // 
      this.pictureBox_ProSplashScreen.Image = resources.GetObject("pictureBox_ProSplashScreen.Image") as System.Drawing.Image;
      System.Drawing.Point tempPoint20 = new System.Drawing.Point( 0 ,200);
      this.pictureBox_ProSplashScreen.Location = tempPoint20;
      this.pictureBox_ProSplashScreen.Name = "pictureBox_ProSplashScreen";
      System.Drawing.Size tempSize21 = new System.Drawing.Size( 250 ,200);
      this.pictureBox_ProSplashScreen.Size = tempSize21;
      this.pictureBox_ProSplashScreen.TabIndex = 2;
      this.pictureBox_ProSplashScreen.TabStop = false;
      this.pictureBox_ProSplashScreen.Visible = false;
      // 
      // pictureBox_OemSplashScreen
      // 
      System.Drawing.Point tempPoint22 = new System.Drawing.Point( 248 ,200);
      this.pictureBox_OemSplashScreen.Location = tempPoint22;
      this.pictureBox_OemSplashScreen.Name = "pictureBox_OemSplashScreen";
      System.Drawing.Size tempSize23 = new System.Drawing.Size( 250 ,200);
      this.pictureBox_OemSplashScreen.Size = tempSize23;
      this.pictureBox_OemSplashScreen.TabIndex = 3;
      this.pictureBox_OemSplashScreen.TabStop = false;
      this.pictureBox_OemSplashScreen.Visible = false;
      // 
      // pictureBox_DemoSplashScreen
      // 
      this.pictureBox_DemoSplashScreen.Image = resources.GetObject("pictureBox_DemoSplashScreen.Image") as System.Drawing.Image;
      System.Drawing.Point tempPoint24 = new System.Drawing.Point( 248 ,200);
      this.pictureBox_DemoSplashScreen.Location = tempPoint24;
      this.pictureBox_DemoSplashScreen.Name = "pictureBox_DemoSplashScreen";
      System.Drawing.Size tempSize25 = new System.Drawing.Size( 250 ,200);
      this.pictureBox_DemoSplashScreen.Size = tempSize25;
      this.pictureBox_DemoSplashScreen.TabIndex = 4;
      this.pictureBox_DemoSplashScreen.TabStop = false;
      this.pictureBox_DemoSplashScreen.Visible = false;
      // 
      // SplashScreen
      // 
      System.Drawing.Size temp26 = new System.Drawing.Size( 5 ,13);
      this.AutoScaleBaseSize = temp26;
      this.CausesValidation = false;
      System.Drawing.Size temp27 = new System.Drawing.Size( 500 ,400);
      this.ClientSize = temp27;
      this.ControlBox = false;
      temp1 = this.pictureBox_DemoSplashScreen;
      this.Controls.Add( ((System.Windows.Forms.Control)( temp1 )));
      temp2 = this.pictureBox_OemSplashScreen;
      this.Controls.Add( ((System.Windows.Forms.Control)( temp2 )));
      temp3 = this.pictureBox_ProSplashScreen;
      this.Controls.Add( ((System.Windows.Forms.Control)( temp3 )));
      temp4 = this.pictureBox_StandardSlashSreen;
      this.Controls.Add( ((System.Windows.Forms.Control)( temp4 )));
      temp5 = this.pictureBox_LiteSplashScreen;
      this.Controls.Add( ((System.Windows.Forms.Control)( temp5 )));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SplashScreen";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.TopMost = true;
      this.Deactivate += new System.EventHandler( SplashScreen_Deactivate);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LiteSplashScreen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_StandardSlashSreen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ProSplashScreen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_OemSplashScreen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_DemoSplashScreen)).EndInit();
      this.ResumeLayout(false);
    }
    /// <summary>
    /// Disabling the timer stops further ticks, and setting DialogResult ends the modal ShowDialog.
    /// </summary>
    private void timer1_Tick(Object sender ,System.EventArgs e){
      this.timer1.Enabled = false;
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Any loss of activation, such as a click on another window, closes the splash.
    /// </summary>
    private void SplashScreen_Deactivate(Object sender ,System.EventArgs e){
      this.DialogResult = DialogResult.OK;
    }
    /// <summary>
    /// Only an explicit dispose releases the components container that holds the timer.
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0){
      if( A_0 ){
        try{
          ReleaseComponents();
        }
        finally{
          base.Dispose(true);
        }
      }
      else{
        base.Dispose(false);
      }
    }
  }
}
