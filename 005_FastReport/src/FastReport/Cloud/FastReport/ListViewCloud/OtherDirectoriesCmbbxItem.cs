/*
 * A Text/Id pair whose ToString returns Text, so list controls display the text.
 */
namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal class OtherDirectoriesCmbbxItem
    {
        public string Text { get; set; }
        public string Id { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
