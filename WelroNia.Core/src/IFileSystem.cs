/*
 * Declares the storage operations the core code works through, with paths given as relative
 * values. GetFullPath turns these into full paths. The interface also covers download streams,
 * photos, videos and opening files.
 */
namespace WelroNia.Core
{
    using System.Collections.Generic;
    using System.IO;
    using WebDAV.Models;

    public interface IFileSystem
    {
        /// <summary>
        /// Because root defaults to null, callers may pass only the relative path.
        /// </summary>
        string GetFullPath(string relativePath, string root = null);

        List<FileSystemEntry> GetLocalStorageFiles(string relativeFolderPath);

        bool FileExists(string relativeFilePath);

        Stream OpenFile(string relativePath, FileMode fileMode);

        void RenameFile(string relativePath, string oldName, string newName);

        void RemoveFile(string relativePath, string fileName);

        void RenameFolder(string relativePath, string oldName, string newName);

        void RemoveFolder(string relativePath, string folderName);

        void Clear();

        /// <summary>
        /// Takes only a file name, while CreateDownloadStream takes a relative file path.
        /// </summary>
        Stream CreateTemporaryDownloadStream(string fileName);

        Stream CreateDownloadStream(string relativeFilePath);

        IList<Photo> GetPhotos();

        Stream GetPhoto(Photo photo);

        string GetNewVideoFilePath();

        string GetVideoFolderFullPath();

        string GetNewPhotoFilePath();

        Stream GetVideoFile(string relativeFilePath);

        void ExecuteFile(string fileName, bool isPersistent);
    }
}
