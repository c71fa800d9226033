/*
 * Drives the 018 form Анкеты in-process. A TempFolder holding the example files becomes the
 * current folder, so the form finds its reports there. One button is clicked, and a WindowWatcher
 * records the page count of the modal preview and closes it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Preview;
using Xunit;
using Анкета;

namespace ReportPrograms.Tests
{
    /// <summary>018: each button loads its report from the working folder, prepares and previews it.</summary>
    public class QuestionnaireTests
    {
        [Fact]
        public void A_button_click_prepares_its_report_and_previews_it()
        {
            using (new TempFolder("018", current: true))
            using (Анкеты form = new Анкеты())
            {
                form.Show();
                int shownPages = -1;
                using (new WindowWatcher(f => f is PreviewForm, f => { shownPages = ((PreviewForm)f).Preview.PageCount; f.Close(); }))
                    ((Button)form.Controls["анкета2"]).PerformClick();
                // The form's private _report field is read by reflection to check the loaded file
                // name and the text on the first prepared page.
                Report report = (Report)typeof(Анкеты).GetField("_report", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(1, shownPages);
                Assert.EndsWith("Анкета2.frx", report.FileName);
                Assert.Contains(report.PreparedPages[0].Objects.OfType<TextObject>(), t => t.Text == "Оценка качества обслуживания");
            }
        }
    }
}
