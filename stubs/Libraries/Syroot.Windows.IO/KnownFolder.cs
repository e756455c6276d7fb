// Stand-in for the Syroot.Windows.IO.KnownFolders library (Windows known folders), which is not served here:
// only the Documents folder the program asks for, taken from the framework and created when missing.
using System;
using System.IO;

namespace Syroot.Windows.IO
{
    public enum KnownFolderType
    {
        Documents
    }

    public class KnownFolder
    {
        public KnownFolder(KnownFolderType type)
        {
        }

        public string Path
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
