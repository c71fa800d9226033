/*
 * Builds an options page with two tabs: an account tab that shows either a sign-in prompt or the
 * signed-in user's name, email, avatar and session expiry, and a server tab for choosing the
 * default backend or a custom host with an API key. The constructor lays out the controls,
 * localizes them, refreshes the shared AuthService, fills the page from its state, then mirrors
 * the layout for right-to-left. UpdateInfo reads saved connection settings from Config only once
 * per process. After that it restores the server choice from static fields, so it survives when
 * the page is closed and opened again. The text boxes' change handlers write each edit straight
 * into AuthService settings and those static fields.
 */
using FastReport.Utils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FastReport.Auth
{
  /// <summary>
  /// The tab control tc1 and the account page tab1 used below are inherited from
  /// DesignerOptionsPage, because this class does not declare them.
  /// </summary>
  public class AuthFormOptions : FastReport.Forms.DesignerOptionsPage
  {

    /// <summary>
    /// Shared by every instance of the page and updated by the SelectedIndexChanged handler; 0 is
    /// the default-server item and 1 is the custom item, as set in Localize.
    /// </summary>
    private static int selectedIndex = 0;
    /// <summary>
    /// Last custom API key and host, used to refill the boxes when the page is reopened; both are
    /// cleared when the default server is chosen.
    /// </summary>
    private static string customAPIkey = "";
    private static string customServerName = "";
    /// <summary>
    /// True only until the first UpdateInfo call in the process, so the saved configuration is read
    /// at most once.
    /// </summary>
    private static bool isFirstLoad = true;
    /// <summary>
    /// Localized format that string.Format fills with the short expiry time.
    /// </summary>
    private string expiresFormat;
    private System.ComponentModel.IContainer components;
    private PictureBox pbAvatar;
    private Label lbText;
    private Label lbUsername;
    private Label lbEmail;
    private Label lbSignOut;
    private Label lbManage;
    private Button btnSignIn;
    private Label lbCreateOne;
    private Label lbNoAccount;
    private Label lbMessage;
    private Label lbTime;
    private Label lbUpdate;
    private Label lbCaptionServer;
    private Label lbTextServer;
    private Label lbMessageServer;
    private ComboBox comboBoxServerServer;
    private TextBox textBoxCustomHostServer;
    private Label label2Server;
    private Label label1Server;
    private TextBox textBoxApiKeyServer;
    private TabPage tab2;
    private Label lbCaption;

    /// <summary>
    /// Localize must run before UpdateInfo because UpdateInfo sets the combo index, and the
    /// value-changed handler compares the selected item against the localized text that Localize
    /// puts in Items[0].
    /// </summary>
    public AuthFormOptions()
    {
      this.InitializeComponent();
      this.Localize();
      AuthService.Instance.Refresh();
      this.UpdateInfo();
      this.RTL();
    }

    internal void UpdateCaptionFont(int dpi)
    {
      // A dpi of 0 is treated as 96; for example, 144 dpi gives 1.5, so the caption font becomes
      // 29.25.
      float num = dpi == 0 ? 1f : (float) dpi / 96f;
      this.lbCaption.Font = new Font("Calibri Light", 19.5f * num);
      this.lbCaptionServer.Font = new Font("Calibri Light", 19.5f * num);
    }

    private void btnSignIn_Click(object sender, EventArgs e)
    {
      AuthService.Instance.SignIn();
      this.UpdateInfo();
    }

    private void lbCreateOne_Click(object sender, EventArgs e)
    {
      FastReport.Utils.ProcessHelper.StartProcess("https://id.example/");
    }

    private void lbManage_Click(object sender, EventArgs e)
    {
      FastReport.Utils.ProcessHelper.StartProcess("https://id.example/");
    }

    private void lbSignOut_Click(object sender, EventArgs e)
    {
      AuthService.Instance.SignOut();
      this.UpdateInfo();
    }

    private void lbUpdate_Click(object sender, EventArgs e)
    {
      AuthService.Instance.SignIn();
      this.UpdateInfo();
    }

    /// <summary>
    /// Text is set while the host box may still be enabled, so its TextChanged handler sends the
    /// default host to the settings and clears the user's API key; the statics are then cleared
    /// afterwards. If the box was already disabled, that handler returns without doing anything.
    /// </summary>
    private void comboBoxServerServer_SelectedValueChanged(object sender, EventArgs e)
    {
      if ((sender as ComboBox).SelectedItem as string == Res.Get("Forms,ServerWindow,comboBoxServer"))
      {
        this.textBoxCustomHostServer.Text = Res.Get("Forms,ServerWindow,DefaultServerHost");
        this.textBoxCustomHostServer.Enabled = false;
        this.textBoxApiKeyServer.Text = "";
        AuthFormOptions.customAPIkey = "";
        AuthFormOptions.customServerName = "";
      }
      else
      {
        // Blank text is ignored by the host handler, so BackendHost keeps its earlier value until
        // the user types a host.
        this.textBoxCustomHostServer.Enabled = true;
        this.textBoxCustomHostServer.Text = "";
      }
    }

    /// <summary>
    /// Every non-empty edit of the enabled box overwrites BackendHost, once per keystroke; typing
    /// the default host also drops the API key.
    /// </summary>
    private void textBoxCustomHostServer_TextChanged(object sender, EventArgs e)
    {
      TextBox o = sender as TextBox;
      if (!o.Enabled)
          return;
      string text = o.Text;
      if (string.IsNullOrEmpty(text))
          return;
      if (text == Res.Get("Forms,ServerWindow,DefaultServerHost"))
          AuthService.Instance.User.ApiKey = string.Empty;
      AuthService.Instance.Settings.BackendHost = text;
      AuthFormOptions.customServerName = text;
    }

    /// <summary>
    /// Input is trimmed, so "  abc " is stored as "abc"; empty or whitespace-only text is ignored,
    /// which means clearing the box does not clear the stored key.
    /// </summary>
    private void textBoxApiKeyServer_TextChanged(object sender, EventArgs e)
    {
      string text = (sender as TextBox).Text;
      if (text == null)
          return;
      string str = text.Trim();
      if (!(str != ""))
          return;
      AuthService.Instance.User.ApiKey = str;
      AuthFormOptions.customAPIkey = str;
    }

    private void Localize()
    {
      MyRes myRes = new MyRes("Forms,AccountWindow");
      this.Text = myRes.Get("");
      this.lbCaption.Text = myRes.Get("Title");
      this.btnSignIn.Text = myRes.Get("SignIn");
      this.lbNoAccount.Text = myRes.Get("NoAccount");
      this.lbCreateOne.Text = myRes.Get("Create");
      this.lbMessage.Text = myRes.Get("Intro") + myRes.Get("Testing");
      this.expiresFormat = myRes.Get("Expires");
      this.lbManage.Text = myRes.Get("Profile");
      this.lbSignOut.Text = myRes.Get("SignOut");
      this.lbText.Text = myRes.Get("Message");
      this.lbUpdate.Text = myRes.Get("SessionExpired");
      MyRes res = new MyRes("Forms,ServerWindow");
      this.label1Server.Text = res.Get("Server");
      this.label2Server.Text = res.Get("ApiKeyword");
      this.lbCaptionServer.Text = res.Get("Caption");
      // Replaces the two placeholder items added in InitializeComponent; the item order sets the
      // meaning of selectedIndex.
      this.comboBoxServerServer.Items[0] = res.Get("comboBoxServer");
      this.comboBoxServerServer.Items[1] = res.Get("comboBoxCustom");
      this.tab2.Text = res.Get("");
    }

    /// <summary>
    /// Mirrors each child horizontally inside its parent: with a parent width of 368, Left 15 and
    /// Width 334, the new Left is 368 - 15 - 334 = 19. It then recurses into the child's own
    /// children.
    /// </summary>
    private void RightToLeftInternal(Control control)
    {
      if (!control.HasChildren)
          return;
      foreach (Control control1 in control.Controls)
      {
        control1.Left = control.Width - control1.Left - control1.Width;
        this.RightToLeftInternal(control1);
      }
    }

    /// <summary>
    /// AddArc takes a bounding-box size, so the radius is doubled into a diameter (15 becomes 30).
    /// The bitmap is first cleared to the background color, then the rounded path is filled with
    /// the source image as a texture, so the corners outside the path keep the background. The
    /// caller receives a new bitmap.
    /// </summary>
    private Image RoundCorners(Image fromImage, float cornerRadius, Color backgroundColor)
    {
      cornerRadius *= 2f;
      Bitmap bitmap = new Bitmap(fromImage.Width, fromImage.Height);
      using (Graphics graphics = Graphics.FromImage((Image) bitmap))
      {
        graphics.Clear(backgroundColor);
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        using (Brush brush = (Brush) new TextureBrush(fromImage))
        {
          using (GraphicsPath path = new GraphicsPath())
          {
            path.AddArc(0.0f, 0.0f, cornerRadius, cornerRadius, 180f, 90f);
            path.AddArc((float) bitmap.Width - cornerRadius - 1f, 0.0f, cornerRadius, cornerRadius, 270f, 90f);
            path.AddArc((float) bitmap.Width - cornerRadius - 1f, (float) bitmap.Height - cornerRadius - 1f, cornerRadius, cornerRadius, 0.0f, 90f);
            path.AddArc(0.0f, (float) bitmap.Height - cornerRadius, cornerRadius - 1f, cornerRadius, 90f, 90f);
            graphics.FillPath(brush, path);
            return (Image) bitmap;
          }
        }
      }
    }

    private void RTL()
    {
      if (!this.RightToLeftLayout)
          return;
      this.RightToLeftInternal(this);
    }

    private void UpdateInfo()
    {
      AuthService instance = AuthService.Instance;
      if (AuthFormOptions.isFirstLoad)
      {
        AuthFormOptions.isFirstLoad = false;
        // The server and decoded API key must both be non-empty before the custom mode is
        // restored.
        XmlItem connectionInfo = Config.Root.FindItem("Auth").FindItem("ConnectionInfo");
        string prop1 = connectionInfo.GetProp("Server");
        string instance1 = instance.GetDecodedString(connectionInfo.GetProp("ApiKey"));
        if (prop1 != string.Empty && instance1 != string.Empty)
        {
          // The index is set before the text boxes because the value-changed handler blanks the
          // host box; setting the boxes afterwards also runs their handlers, which write the same
          // values again.
          this.comboBoxServerServer.SelectedIndex = 1;
          AuthService.Instance.Settings.BackendHost = prop1;
          AuthService.Instance.User.ApiKey = instance1;
          AuthFormOptions.customAPIkey = instance1;
          AuthFormOptions.customServerName = prop1;
          this.textBoxApiKeyServer.Text = instance1;
          this.textBoxCustomHostServer.Text = prop1;
        }
        else
          this.comboBoxServerServer.SelectedIndex = 0;
      }
      else
      {
        // Setting the index runs the value-changed handler first, which blanks the host box; in
        // custom mode both boxes are then refilled from the statics.
        this.comboBoxServerServer.SelectedIndex = AuthFormOptions.selectedIndex;
        if (AuthFormOptions.selectedIndex == 1)
        {
          this.textBoxApiKeyServer.Text = AuthFormOptions.customAPIkey;
          this.textBoxCustomHostServer.Text = AuthFormOptions.customServerName;
        }
        else
          this.textBoxApiKeyServer.Text = string.Empty;
      }
      if (instance.User.IsAuthenticated)
      {
        this.BeforeSignIn(false);
        this.AfterSignIn(true);
        this.lbUsername.Text = instance.User.DisplayName;
        this.lbEmail.Text = instance.User.DisplayEmail;
        this.pbAvatar.Image = this.RoundCorners(instance.User.DisplayAvatar, 15f, Color.Transparent);
        // When the session cannot be refreshed, both expiry labels stay hidden and the method
        // returns early.
        if (!instance.CanRefresh)
        {
          this.lbUpdate.Visible = false;
          this.lbTime.Visible = false;
          return;
        }
        // lbUpdate and lbTime sit at the same location, so exactly one of them is shown.
        if (instance.User.ExpiresIn < DateTime.Now)
        {
          this.lbTime.Visible = false;
          this.lbUpdate.Visible = true;
        }
        else
        {
          this.lbUpdate.Visible = false;
          this.lbTime.Visible = true;
          this.lbTime.Text = string.Format(this.expiresFormat, instance.User.ExpiresIn.ToShortTimeString());
        }
      }
      else
      {
        // Layout is suspended so that toggling both groups is applied in a single pass.
        this.SuspendLayout();
        this.BeforeSignIn(true);
        this.AfterSignIn(false);
        this.ResumeLayout(true);
      }
    }

    /// <summary>
    /// Toggles the sign-in prompt group; UpdateInfo always calls it together with AfterSignIn using
    /// the opposite value.
    /// </summary>
    private void BeforeSignIn(bool visible)
    {
      this.tab1.SuspendLayout();
      this.lbMessage.Visible = visible;
      this.btnSignIn.Visible = visible;
      this.lbCreateOne.Visible = visible;
      this.lbNoAccount.Visible = visible;
      this.tab1.ResumeLayout(true);
    }

    /// <summary>
    /// Toggles the signed-in group; when it is shown, UpdateInfo then hides one of the two
    /// overlapping expiry labels.
    /// </summary>
    private void AfterSignIn(bool visible)
    {
      this.tab1.SuspendLayout();
      this.lbUpdate.Visible = visible;
      this.lbTime.Visible = visible;
      this.pbAvatar.Visible = visible;
      this.lbText.Visible = visible;
      this.lbSignOut.Visible = visible;
      this.lbManage.Visible = visible;
      this.lbUsername.Visible = visible;
      this.lbEmail.Visible = visible;
      this.tab1.ResumeLayout(true);
    }

    /// <summary>
    /// Keeps the static selectedIndex in step with the combo so the next page instance restores the
    /// same choice.
    /// </summary>
    private void comboBoxServerServer_SelectedIndexChanged(object sender, EventArgs e)
    {
      AuthFormOptions.selectedIndex = this.comboBoxServerServer.SelectedIndex;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
          this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Adds tab2 to the inherited tab control, and the two SetChildIndex calls leave tab1 first and
    /// tab2 second. The API key box masks its text with the system password character.
    /// </summary>
    private void InitializeComponent()
    {
      this.pbAvatar = new PictureBox();
      this.lbText = new Label();
      this.lbUsername = new Label();
      this.lbEmail = new Label();
      this.lbSignOut = new Label();
      this.lbManage = new Label();
      this.lbUpdate = new Label();
      this.lbTime = new Label();
      this.lbMessage = new Label();
      this.lbCreateOne = new Label();
      this.lbNoAccount = new Label();
      this.btnSignIn = new Button();
      this.tab2 = new TabPage();
      this.label1Server = new Label();
      this.label2Server = new Label();
      this.comboBoxServerServer = new ComboBox();
      this.lbCaptionServer = new Label();
      this.lbMessageServer = new Label();
      this.lbTextServer = new Label();
      this.textBoxApiKeyServer = new TextBox();
      this.textBoxCustomHostServer = new TextBox();
      this.lbCaption = new Label();
      this.tc1.SuspendLayout();
      this.tab1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.pbAvatar).BeginInit();
      this.tab2.SuspendLayout();
      this.SuspendLayout();
      this.tc1.Controls.Add(this.tab2);
      this.tc1.ItemSize = new Size(82, 18);
      this.tc1.Controls.SetChildIndex(this.tab2, 0);
      this.tc1.Controls.SetChildIndex(this.tab1, 0);
      this.tab1.Controls.Add(this.lbCaption);
      this.tab1.Controls.Add(this.lbCreateOne);
      this.tab1.Controls.Add(this.lbNoAccount);
      this.tab1.Controls.Add(this.btnSignIn);
      this.tab1.Controls.Add(this.lbUpdate);
      this.tab1.Controls.Add(this.lbTime);
      this.tab1.Controls.Add(this.pbAvatar);
      this.tab1.Controls.Add(this.lbText);
      this.tab1.Controls.Add(this.lbSignOut);
      this.tab1.Controls.Add(this.lbManage);
      this.tab1.Controls.Add(this.lbUsername);
      this.tab1.Controls.Add(this.lbEmail);
      this.tab1.Controls.Add(this.lbMessage);
      this.tab1.Text = "FastReport ID";
      this.pbAvatar.Location = new Point(15, 55);
      this.pbAvatar.Name = "pbAvatar";
      this.pbAvatar.Size = new Size(90, 90);
      this.pbAvatar.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pbAvatar.TabIndex = 0;
      this.pbAvatar.TabStop = false;
      this.lbText.Location = new Point(15, 194);
      this.lbText.MinimumSize = new Size(200, 45);
      this.lbText.Name = "lbText";
      this.lbText.Padding = new Padding(0, 5, 0, 5);
      this.lbText.Size = new Size(308, 45);
      this.lbText.TabIndex = 2;
      this.lbText.Text = "Message";
      this.lbText.TextAlign = ContentAlignment.MiddleLeft;
      this.lbUsername.AutoSize = true;
      this.lbUsername.Location = new Point(118, 65);
      this.lbUsername.Name = "lbUsername";
      this.lbUsername.Padding = new Padding(0, 0, 0, 3);
      this.lbUsername.Size = new Size(55, 16);
      this.lbUsername.TabIndex = 3;
      this.lbUsername.Text = "Username";
      this.lbUsername.TextAlign = ContentAlignment.MiddleLeft;
      this.lbEmail.AutoSize = true;
      this.lbEmail.Location = new Point(118, 88);
      this.lbEmail.Name = "lbEmail";
      this.lbEmail.Padding = new Padding(0, 0, 0, 3);
      this.lbEmail.Size = new Size(31, 16);
      this.lbEmail.TabIndex = 4;
      this.lbEmail.Text = "Email";
      this.lbEmail.TextAlign = ContentAlignment.MiddleLeft;
      this.lbSignOut.AutoSize = true;
      this.lbSignOut.Cursor = Cursors.Hand;
      this.lbSignOut.ForeColor = Color.FromArgb(0, 0, 238);
      this.lbSignOut.Location = new Point(15, 178);
      this.lbSignOut.Name = "lbSignOut";
      this.lbSignOut.Padding = new Padding(0, 0, 0, 3);
      this.lbSignOut.Size = new Size(45, 16);
      this.lbSignOut.TabIndex = 5;
      this.lbSignOut.Text = "SignOut";
      this.lbSignOut.TextAlign = ContentAlignment.MiddleCenter;
      this.lbSignOut.Click += new EventHandler(this.lbSignOut_Click);
      this.lbManage.AutoSize = true;
      this.lbManage.Cursor = Cursors.Hand;
      this.lbManage.ForeColor = Color.FromArgb(0, 0, 238);
      this.lbManage.Location = new Point(15, 158);
      this.lbManage.Name = "lbManage";
      this.lbManage.Padding = new Padding(0, 0, 0, 3);
      this.lbManage.Size = new Size(37, 16);
      this.lbManage.TabIndex = 6;
      this.lbManage.Text = "Profile";
      this.lbManage.TextAlign = ContentAlignment.MiddleLeft;
      this.lbManage.Click += new EventHandler(this.lbManage_Click);
      this.lbUpdate.AutoSize = true;
      this.lbUpdate.Cursor = Cursors.Hand;
      this.lbUpdate.ForeColor = Color.FromArgb(238, 0, 0);
      this.lbUpdate.Location = new Point(118, 111);
      this.lbUpdate.Name = "lbUpdate";
      this.lbUpdate.Padding = new Padding(0, 0, 0, 3);
      this.lbUpdate.Size = new Size(138, 16);
      this.lbUpdate.TabIndex = 8;
      this.lbUpdate.Text = "Session is expired. Update!";
      this.lbUpdate.TextAlign = ContentAlignment.MiddleLeft;
      this.lbUpdate.Click += new EventHandler(this.lbUpdate_Click);
      this.lbTime.AutoSize = true;
      this.lbTime.ForeColor = SystemColors.GrayText;
      this.lbTime.Location = new Point(118, 111);
      this.lbTime.MinimumSize = new Size(120, 0);
      this.lbTime.Name = "lbTime";
      this.lbTime.Padding = new Padding(0, 0, 0, 5);
      this.lbTime.Size = new Size(120, 18);
      this.lbTime.TabIndex = 7;
      this.lbTime.Text = "Expires at";
      this.lbTime.TextAlign = ContentAlignment.MiddleLeft;
      this.lbMessage.Location = new Point(34, 45);
      this.lbMessage.Margin = new Padding(4, 0, 4, 0);
      this.lbMessage.MinimumSize = new Size(225, 100);
      this.lbMessage.Name = "lbMessage";
      this.lbMessage.Size = new Size(300, 126);
      this.lbMessage.TabIndex = 3;
      this.lbMessage.Text = "Intro + testing";
      this.lbMessage.TextAlign = ContentAlignment.MiddleCenter;
      this.lbCreateOne.Cursor = Cursors.Hand;
      this.lbCreateOne.ForeColor = Color.FromArgb(0, 0, 238);
      this.lbCreateOne.Location = new Point(128, 220);
      this.lbCreateOne.MinimumSize = new Size(77, 15);
      this.lbCreateOne.Name = "lbCreateOne";
      this.lbCreateOne.Size = new Size(105, 25);
      this.lbCreateOne.TabIndex = 2;
      this.lbCreateOne.Text = "Create One!";
      this.lbCreateOne.TextAlign = ContentAlignment.MiddleCenter;
      this.lbCreateOne.Click += new EventHandler(this.lbCreateOne_Click);
      this.lbNoAccount.Location = new Point(114, 200);
      this.lbNoAccount.MinimumSize = new Size(75, 25);
      this.lbNoAccount.Name = "lbNoAccount";
      this.lbNoAccount.Size = new Size(135, 25);
      this.lbNoAccount.TabIndex = 1;
      this.lbNoAccount.Text = "NoAccount";
      this.lbNoAccount.TextAlign = ContentAlignment.MiddleCenter;
      this.btnSignIn.Location = new Point(144, 175);
      this.btnSignIn.Name = "btnSignIn";
      this.btnSignIn.RightToLeft = RightToLeft.No;
      this.btnSignIn.Size = new Size(75, 23);
      this.btnSignIn.TabIndex = 0;
      this.btnSignIn.Text = "SignIn";
      this.btnSignIn.UseVisualStyleBackColor = true;
      this.btnSignIn.Click += new EventHandler(this.btnSignIn_Click);
      this.tab2.Controls.Add(this.label1Server);
      this.tab2.Controls.Add(this.label2Server);
      this.tab2.Controls.Add(this.comboBoxServerServer);
      this.tab2.Controls.Add(this.lbCaptionServer);
      this.tab2.Controls.Add(this.lbMessageServer);
      this.tab2.Controls.Add(this.lbTextServer);
      this.tab2.Controls.Add(this.textBoxApiKeyServer);
      this.tab2.Controls.Add(this.textBoxCustomHostServer);
      this.tab2.Location = new Point(4, 22);
      this.tab2.Name = "tab2";
      this.tab2.Size = new Size(368, 250);
      this.tab2.TabIndex = 1;
      this.tab2.Text = "Server";
      this.tab2.UseVisualStyleBackColor = true;
      this.label1Server.AutoSize = true;
      this.label1Server.Location = new Point(15, 91);
      this.label1Server.Name = "label1Server";
      this.label1Server.Size = new Size(39, 13);
      this.label1Server.TabIndex = 10;
      this.label1Server.Text = "Server";
      this.label2Server.AutoSize = true;
      this.label2Server.Location = new Point(14, 141);
      this.label2Server.Name = "label2Server";
      this.label2Server.Size = new Size(40, 13);
      this.label2Server.TabIndex = 1;
      this.label2Server.Text = "ApiKey";
      this.comboBoxServerServer.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxServerServer.Items.AddRange(new object[2]
      {
        "str 1",
        "str 2"
      });
      this.comboBoxServerServer.Location = new Point(17, 61);
      this.comboBoxServerServer.Name = "comboBoxServerServer";
      this.comboBoxServerServer.Size = new Size(334, 21);
      this.comboBoxServerServer.TabIndex = 2;
      this.comboBoxServerServer.SelectedIndexChanged += new EventHandler(this.comboBoxServerServer_SelectedIndexChanged);
      this.comboBoxServerServer.SelectedValueChanged += new EventHandler(this.comboBoxServerServer_SelectedValueChanged);
      this.lbCaptionServer.AutoSize = true;
      this.lbCaptionServer.Location = new Point(15, 10);
      this.lbCaptionServer.Name = "lbCaptionServer";
      this.lbCaptionServer.Size = new Size(39, 13);
      this.lbCaptionServer.TabIndex = 3;
      this.lbCaptionServer.Text = "Server";
      this.lbMessageServer.AutoSize = true;
      this.lbMessageServer.Location = new Point(355, 0);
      this.lbMessageServer.Margin = new Padding(4, 0, 4, 0);
      this.lbMessageServer.Name = "lbMessageServer";
      this.lbMessageServer.Size = new Size(0, 13);
      this.lbMessageServer.TabIndex = 4;
      this.lbMessageServer.TextAlign = ContentAlignment.MiddleCenter;
      this.lbMessageServer.Visible = false;
      this.lbTextServer.Location = new Point(3, 0);
      this.lbTextServer.Name = "lbTextServer";
      this.lbTextServer.Size = new Size(10, 10);
      this.lbTextServer.TabIndex = 5;
      this.textBoxApiKeyServer.Location = new Point(17, 161);
      this.textBoxApiKeyServer.Name = "textBoxApiKeyServer";
      this.textBoxApiKeyServer.Size = new Size(334, 21);
      this.textBoxApiKeyServer.TabIndex = 6;
      this.textBoxApiKeyServer.UseSystemPasswordChar = true;
      this.textBoxApiKeyServer.TextChanged += new EventHandler(this.textBoxApiKeyServer_TextChanged);
      this.textBoxCustomHostServer.Location = new Point(17, 111);
      this.textBoxCustomHostServer.Name = "textBoxCustomHostServer";
      this.textBoxCustomHostServer.Size = new Size(334, 21);
      this.textBoxCustomHostServer.TabIndex = 7;
      this.textBoxCustomHostServer.TextChanged += new EventHandler(this.textBoxCustomHostServer_TextChanged);
      this.lbCaption.AutoSize = true;
      this.lbCaption.Location = new Point(12, 10);
      this.lbCaption.Name = "lbCaption";
      this.lbCaption.Size = new Size(46, 13);
      this.lbCaption.TabIndex = 9;
      this.lbCaption.Text = "Account";
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = SystemColors.Control;
      this.ClientSize = new Size(398, 323);
      this.Name = "AuthFormOptions";
      this.tc1.ResumeLayout(false);
      this.tab1.ResumeLayout(false);
      this.tab1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this.pbAvatar).EndInit();
      this.tab2.ResumeLayout(false);
      this.tab2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void BorderControls(Control.ControlCollection controls)
    {
      foreach (Control control in controls)
        this.BorderControls(control.Controls);
    }
  }
}
