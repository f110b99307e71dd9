using JetBrains.Annotations;


namespace DalteRen.DataService.Entities
{
    /// <summary>
    /// A file's content with its file name (e.g. the PDF of a red-hand letter).
    /// </summary>
    public sealed class Blob
    {
        public Blob([CanBeNull] string fileName, [CanBeNull] byte[] data)
        {
            FileName = fileName;
            Data = data;
        }


        [CanBeNull]
        public string FileName { get; }


        [CanBeNull]
        public byte[] Data { get; }
    }
}
