/*
 * Tests the two-callback Show overload on a FastReport Report, with the report loaded from the 018
 * example file Анкета1.frx beside the test assembly. With no callbacks, Show is expected to open
 * the built-in preview with one page. With a show callback, that callback is expected to receive
 * the same report object, and the design callback must not run.
 */
using System.IO;
using FastReport;
using FastReport.Preview;
using IT.FR;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>008: without Ctrl held, Show previews the report (the design path, with Ctrl, is not tested here).</summary>
    public class ITFRTests
    {
        private static Report Example()
        {
            Report report = new Report();
            report.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "examples", "018", "Анкета1.frx"));
            return report;
        }

        [Fact]
        public void Show_without_callbacks_opens_the_built_in_preview()
        {
            Report report = Example();
            int shownPages = -1;
            // The preview is modal, so a WindowWatcher timer reads its page count and closes it to
            // let Show return. shownPages stays -1 if no preview ever appeared.
            using (new WindowWatcher(f => f is PreviewForm, f => { shownPages = ((PreviewForm)f).Preview.PageCount; f.Close(); }))
                report.Show(null, null);
            Assert.Equal(1, shownPages);
        }

        [Fact]
        public void Show_with_a_show_callback_hands_it_the_report()
        {
            Report report = Example();
            Report shown = null;
            // The design callback fails the test if it is called, because Ctrl is not held during
            // the test.
            report.Show(r => Assert.Fail("design"), r => shown = r);
            Assert.Same(report, shown);
        }
    }
}
