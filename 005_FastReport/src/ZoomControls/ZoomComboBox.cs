/*
 * A zoom combo box offering fixed percentages plus two fit modes. Selecting an entry or pressing
 * Enter starts a 10 ms one-shot timer whose tick raises ZoomChanged, so listeners run after the
 * combo box has finished its own handling. Listeners then read GetZoom, which parses the typed or
 * chosen text, and GetZoomMode. SetZoom and UpdateText rewrite the text under the updating flag so
 * that programmatic changes never start the timer.
 */
using System.Windows.Forms;
using FastReport.Utils;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;


namespace ZoomControls
{
  internal class ZoomComboBox : DropDownComboBase
  {
    #region Private Fields

    private float zoom;
    private ZoomMode zoomMode;
    /// <summary>
    /// True only while UpdateText assigns Text; if that assignment changes the selected index,
    /// StartTimer skips it and no ZoomChanged is raised.
    /// </summary>
    private bool updating;
    private Timer timer;

    #endregion Private Fields

    #region Public Events

    public event EventHandler ZoomChanged;

    #endregion Public Events

    #region Public Constructors

    public ZoomComboBox()
    {
      this.Size = new Size(60, 25);
      this.DropDownWidth = 100;
      Items.AddRange(new object[]{
        StringDecoder.Decode("MgA1ACUA"), StringDecoder.Decode("NQAwACUA"), StringDecoder.Decode("NwA1ACUA"), StringDecoder.Decode("MQAwADAAJQA="), StringDecoder.Decode("MQA1ADAAJQA="), StringDecoder.Decode("MgAwADAAJQA="), 
        Res.Get(StringDecoder.Decode("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAFoAbwBvAG0ALABQAGEAZwBlAFcAaQBkAHQAaAA=")),
        Res.Get(StringDecoder.Decode("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAFoAbwBvAG0ALABXAGgAbwBsAGUAUABhAGcAZQA="))});
      // The timer is stopped in its first tick, so each start yields one ZoomChanged.
      timer = new Timer();
      timer.Interval = 10;
      timer.Tick += new System.EventHandler(this.Timer_Tick);
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// The text is read as a percentage and divided by 100, then written back in normalized form:
    /// text 150 gives zoom 1.5 and the box shows 150%.
    /// </summary>
    public float GetZoom()
    {
      zoom = Converter.StringToFloat(this.Text, true) / 100f;
      UpdateText();
      return zoom;
    }

    /// <summary>
    /// Sets the mode to Manual and raises no ZoomChanged; the text is rewritten as zoom times 100
    /// with a percent sign.
    /// </summary>
    public void SetZoom(float value)
    {
      zoom = Converter.DecreasePrecision(value, 2);
      zoomMode = ZoomMode.Manual;
      UpdateText();
    }

    public ZoomMode GetZoomMode()
    {
      return zoomMode;
    }

    #endregion Public Methods

    #region Private Methods

    private void UpdateText()
    {
      updating = true;
      this.Text = (zoom * 100).ToString() + StringDecoder.Decode("JQA=");
      updating = false;
    }

    private void StartTimer()
    {
      if (!updating)
      {
        timer.Start();
      }
    }

    #endregion Private Methods

    #region Protected Methods

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        StartTimer();
      }
    }

    /// <summary>
    /// Indexes 6 and 7 are the two resource-localized entries added after the six fixed ones; any
    /// other index, including -1, means Manual.
    /// </summary>
    protected override void OnSelectedIndexChanged(EventArgs e)
    {
      if (this.SelectedIndex == 6)
      {
        zoomMode = ZoomMode.PageWidth;
      }
      else if (this.SelectedIndex == 7)
      {
        zoomMode = ZoomMode.WholePage;
      }
      else
      {
        zoomMode = ZoomMode.Manual;
      }
      StartTimer();
    }

    private void Timer_Tick(object sender, System.EventArgs e)
    {
      timer.Stop();
      if (ZoomChanged != null)
      {
        ZoomChanged(this, EventArgs.Empty);
      }
    }
    #endregion Protected Methods
  }
}
