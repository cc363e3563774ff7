// Stand-in for the Java.* types of Mono.Android that the app calls.
using System;

namespace Java.Lang
{
    /// <summary>Base of the platform's objects; disposing does nothing here.</summary>
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }

        public bool CreateNewFile()
        {
            if (System.IO.File.Exists(Path)) return false;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(AbsolutePath));
            System.IO.File.Create(Path).Dispose();
            return true;
        }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
    }
}
