using System.Windows.Forms;
using Xunit;
namespace Cloud.Tests
{
    public class Probe
    {
        [Fact]
        public void MessageBoxIsAnswered()
        {
            DialogResult r = DialogResult.None;
            string t = Ui.Answering("No", () => r = MessageBox.Show("Hello there", "Cap", MessageBoxButtons.YesNo));
            Assert.Equal(DialogResult.No, r);
            Assert.Contains("Hello there", t);
        }
    }
}
