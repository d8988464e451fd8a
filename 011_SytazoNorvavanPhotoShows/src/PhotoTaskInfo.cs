/*
 * Pairs a photo Id with the task that yields its file. Both are set once in the constructor and
 * are read-only afterwards.
 */
using System.IO;
using System.Threading.Tasks;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 添加的一张图片和它的文件：下载完成时得到文件，下载失败或没有文件时为 null
    /// </summary>
    public class PhotoTaskInfo
    {
        public PhotoTaskInfo(string id, Task<FileInfo?> fileTask)
        {
            Id = id;
            FileTask = fileTask;
        }

        public string Id { get; }

        public Task<FileInfo?> FileTask { get; }
    }
}
