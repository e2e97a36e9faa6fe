/*
 * Per-job status record: id, enabled flag, next-scan text and counter.
 */
namespace Service.Core
{
    public class XmlInfo
    {
        public int Id { get; set; }
        public bool Checked { get; set; }
        public string NextScan { get; set; }
        public int Counter { get; set; }
    }
}
