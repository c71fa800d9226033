/*
 * Tests the border, text-format and zoom toolbars of a shown designer: the selection is set
 * through the fixture, buttons are clicked or protected handlers invoked by reflection, and the
 * edited objects, button states, Modified flag and undo are checked. Pump runs the message loop
 * until a condition holds or three seconds pass, for zoom changes that happen through queued
 * window messages.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BorderDesign;
using FastReport;
using FastReport.Utils;
using TextFormatDesigner;
using ZoomControls;
using Xunit;

namespace DesignerToolbars.Tests
{
    public class ToolbarTests
    {
        [Fact]
        public void BorderToolbar_AllAndNone_SetTheLinesOfTheSelection_WithUndo()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // Two objects of different kinds are selected, and each toolbar action applies to
                // both.
                f.Select(f.Text, f.Picture);
                BorderToolbar toolbar = f.Plugin<BorderToolbar>();
                Assert.True(toolbar.AllItem.Enabled);

                toolbar.AllItem.RaiseClick();
                Assert.Equal(BorderLines.All, f.Text.Border.Lines);
                Assert.Equal(BorderLines.All, f.Picture.Border.Lines);
                Assert.True(f.Designer.Modified);

                toolbar.NoneItem.RaiseClick();
                Assert.Equal(BorderLines.None, f.Text.Border.Lines);

                // undo reloads the report as it was after "all lines"
                f.Designer.cmdUndo.Invoke();
                // The text is looked up by name because undo reloads the report's objects.
                Assert.Equal(BorderLines.All, ((TextObject)f.Report.FindObject(f.Text.Name)).Border.Lines);
            }
        }

        [Fact]
        public void BorderToolbar_FollowsTheSelection()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                BorderToolbar toolbar = f.Plugin<BorderToolbar>();
                // The lines are set before selecting, since the toolbar reads its checked states
                // on the selection change.
                f.Text.Border.Lines = BorderLines.Top;
                f.Select(f.Text);
                Assert.True(toolbar.TopItem.Checked);
                Assert.False(toolbar.LeftItem.Checked);

                toolbar.LeftItem.RaiseClick();
                // The Left button adds its line to the existing Top line.
                Assert.Equal(BorderLines.Top | BorderLines.Left, f.Text.Border.Lines);

                // With DontModify on the only selected object, the line buttons are disabled; with
                // the page selected, the fill color is too.
                f.Text.Restrictions = Restrictions.DontModify;
                f.Select(f.Text);
                Assert.False(toolbar.AllItem.Enabled);
                f.Select(f.Page);
                Assert.False(toolbar.FillColorItem.Enabled);
            }
        }

        [Fact]
        public void BorderToolbar_LineStyleAndFillColor_SetTheSelection()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Text);
                BorderToolbar toolbar = f.Plugin<BorderToolbar>();
                toolbar.LineStyleSelector.SetValue(LineStyle.Dash);
                // LineStyleChanged is a non-public handler, invoked by reflection with the
                // selector as sender to apply the chosen style.
                typeof(BorderToolbar).GetMethod("LineStyleChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(toolbar, new object[] { toolbar.LineStyleSelector, EventArgs.Empty });
                Assert.Equal(LineStyle.Dash, f.Text.Border.Style);

                // The color is set on the item and then applied by its click; the cast assumes the
                // text's fill is a SolidFill afterwards.
                toolbar.FillColorItem.SetColor(System.Drawing.Color.Yellow);
                toolbar.FillColorItem.RaiseClick();
                Assert.Equal(System.Drawing.Color.Yellow, ((SolidFill)f.Text.Fill).Color);
            }
        }

        [Fact]
        public void TextToolbar_BoldAlignAndCtrlB_FormatTheSelectedTexts()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Text);
                TextFormatToolbar toolbar = f.Plugin<TextFormatToolbar>();
                Assert.True(toolbar.BoldButton.Enabled);

                // PerformClick goes through the button's own click handling; its Checked state
                // then follows the text's bold.
                toolbar.BoldButton.PerformClick();
                Assert.True(f.Text.Bold);
                Assert.True(toolbar.BoldButton.Checked);

                toolbar.AlignCenterButton.PerformClick();
                Assert.Equal(HorzAlign.Center, f.Text.HorzAlign);
                Assert.True(toolbar.AlignCenterButton.Checked);

                // after an edit box had the focus, a click in the page view gives Ctrl+B back to the page
                f.Designer.ToolbarArea.Controls.OfType<ZoomComboBox>().Single().Focus();
                // A left click on the text in the page view, sent through the fixture's mouse-down
                // helper.
                f.RightClick(f.Text, button: MouseButtons.Left);
                Message key = new Message();
                // ProcessCmdKey is non-public; Ctrl+B toggles bold, so the text that was bold
                // above becomes plain.
                typeof(FastReport.Design.Designer).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(f.Designer, new object[] { key, Keys.Control | Keys.B });
                Assert.False(f.Text.Bold);
                Assert.True(f.Designer.Modified);
            }
        }

        [Fact]
        public void TextToolbar_IsDisabledWithoutText()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Picture);
                TextFormatToolbar toolbar = f.Plugin<TextFormatToolbar>();
                // With no text object selected the bold button is both disabled and unchecked.
                Assert.False(toolbar.BoldButton.Enabled);
                Assert.False(toolbar.BoldButton.Checked);
            }
        }

        [Fact]
        public void ZoomBox_SetsThePageViewsZoom()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                ZoomComboBox zoom = f.Designer.ToolbarArea.Controls.OfType<ZoomComboBox>().Single();
                // a zoom typed and confirmed with Enter
                zoom.Text = "150%";
                // OnKeyDown is protected; invoking it with Return confirms the typed text as a
                // user would.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(zoom, new object[] { new KeyEventArgs(Keys.Return) });
                // The zoom is applied through the message loop, so Pump waits for it before the
                // assertion.
                Pump(() => f.View.Zoom == 1.5f);
                Assert.Equal(1.5f, f.View.Zoom);

                // the whole page: the page's height fits the view
                zoom.SelectedIndex = 7;
                // Picking the list item changes the view's zoom away from 1.5.
                Pump(() => f.View.Zoom != 1.5f);
                Assert.Equal(ZoomMode.Manual, zoom.GetZoomMode());
                // PaperHeight is in millimetres and Units.Millimeters converts it to pixels at
                // zoom 1, so a 297 mm page at zoom z needs 297 × Units.Millimeters × z pixels,
                // which must fit the view's client height.
                Assert.True(f.View.Zoom * f.Page.PaperHeight * Units.Millimeters <= f.View.ClientSize.Height);
            }
        }

        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Stops on the condition or after 3000 ms without failing; the assertion that follows
            // reports a timeout.
            while (!done() && watch.ElapsedMilliseconds < 3000)
                Application.DoEvents();
        }
    }
}
