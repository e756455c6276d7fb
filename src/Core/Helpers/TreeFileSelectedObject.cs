namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// One QVD file picked in the source list; saved with a task.
    /// </summary>
    public class TreeFileSelectedObject
    {
        public int qvdIndex { get; set; }
        public string qvdFileName { get; set; }
        public string qvdPath { get; set; }
        public long fileSize { get; set; }
        public string qvdParentFolder { get; set; }
    }
}
