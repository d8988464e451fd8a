/*
 * Moves, copies or deletes files whose paths may be blocked, retrying each operation up to 255
 * times. An IOException or UnauthorizedAccessException marks the path as occupied. The next
 * attempt then either moves the blocking file to a name carrying the attempt index or, in the last
 * method, switches to such a name instead of deleting. Any other exception is logged as an error
 * and the same step is retried unchanged. The bool methods return true only when no attempt hit an
 * IO or permission failure, so a success that needed renaming still returns false.
 */
using System;
using System.IO;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.IO;

public class FileRenamer
{
    /// <summary>
    /// Returns after the first attempt that completes. If all 255 attempts fail, it returns false
    /// when any IO or permission failure occurred, and true when only other exceptions were thrown,
    /// since those never set isOccupied.
    /// </summary>
    internal static bool CopyFileWithTargetRenaming(string sourceFilePath, string targetFilePath, ILogger logger,
        bool removeSourceFileAfterSuccess = default)
    {
        var isOccupied = false;
        var shouldRename = false;

        for (var chanceIndex = 0; chanceIndex < 255; chanceIndex++)
        {
            logger.Trace($"第 {chanceIndex + 1} 次尝试……", nameof(CopyFileWithTargetRenaming));
            try
            {
                if (shouldRename)
                {
                    // The suffix uses the current attempt index, so each retry picks a fresh name:
                    // a failure at attempt 0 makes attempt 1 move "x.dll" to "x.dll.1.bak", and if
                    // that fails too, attempt 2 tries "x.dll.2.bak".
                    var storageFileNameWithRenamedExtension = targetFilePath + $".{chanceIndex}.bak";
                    logger.Trace("文件被占用过，于是使用新名称 " + targetFilePath, nameof(CopyFileWithTargetRenaming));
                    //如果目标拓展已经存在，那么先尝试移动已经存在的拓展
                    //目的是把占用的地方空出来，方便进行复制
                    if (File.Exists(storageFileNameWithRenamedExtension))
                    {
                        logger.Trace(
                            "新名称的文件是存在的，依然尝试将文件从 " + sourceFilePath + " 移动到新名称 " +
                            storageFileNameWithRenamedExtension, nameof(CopyFileWithTargetRenaming));
                        // Both branches move the current target to the .bak name; the branch only
                        // changes the trace message.
                        File.Move(targetFilePath, storageFileNameWithRenamedExtension);
                        logger.Trace("移动成功完成。", nameof(CopyFileWithTargetRenaming));
                    }
                    //否则则代表是第一次复制，那么移动释放的目的地就是更改源文件的扩展名
                    else
                    {
                        logger.Trace(
                            "新名称的文件不存在，于是尝试将文件从 " + sourceFilePath + " 移动到新名称 " +
                            storageFileNameWithRenamedExtension, nameof(CopyFileWithTargetRenaming));
                        File.Move(targetFilePath, storageFileNameWithRenamedExtension);
                        logger.Trace("移动成功完成。", nameof(CopyFileWithTargetRenaming));
                    }
                }

                // File.Move does not overwrite, so an existing target makes it throw IOException;
                // the next attempt then moves that target aside and retries the move into the
                // freed path.
                if (removeSourceFileAfterSuccess)
                {
                    logger.Trace("移动文件，从 " + sourceFilePath + " 到 " + targetFilePath,
                        nameof(CopyFileWithTargetRenaming));
                    File.Move(sourceFilePath, targetFilePath);
                    logger.Trace("移动成功完成。", nameof(CopyFileWithTargetRenaming));
                }
                else
                {
                    logger.Trace("复制文件，从 " + sourceFilePath + " 到 " + targetFilePath,
                        nameof(CopyFileWithTargetRenaming));
                    // Copying overwrites an existing target, so a retry here comes from a source
                    // or target that cannot be opened, for example because it is in use.
                    File.Copy(sourceFilePath, targetFilePath, true);
                    logger.Trace("复制成功完成。", nameof(CopyFileWithTargetRenaming));
                }

                shouldRename = false;
                logger.Trace($"操作成功完成。曾被占用：{isOccupied}", nameof(CopyFileWithTargetRenaming));
                return !isOccupied;
            }
            catch (IOException ex)
            {
                isOccupied = true;
                shouldRename = true;
                logger.Trace("IO 异常 " + ex.GetType().FullName + ": " + ex.Message, nameof(CopyFileWithTargetRenaming));
            }
            catch (UnauthorizedAccessException ex)
            {
                isOccupied = true;
                shouldRename = true;
                logger.Trace("权限异常 " + ex.GetType().FullName + ": " + ex.Message,
                    nameof(CopyFileWithTargetRenaming));
            }
            catch (Exception ex)
            {
                // Unlike the two cases above, this leaves shouldRename unset, so the next attempt
                // repeats the same copy or move without renaming.
                logger.Error(ex, null, nameof(CopyFileWithTargetRenaming));
            }
        }

        return !isOccupied;
    }

    /// <summary>
    /// Deletes the file, or, once deletion has failed, moves it to file.N.bak on the next attempt.
    /// After that move succeeds the original path no longer exists, so the delete branch is skipped
    /// and the method returns false, leaving the content under the .bak name. A file that is
    /// missing on the first attempt returns true with nothing done.
    /// </summary>
    internal static bool DeleteFileWithTargetRenaming(string file, ILogger logger)
    {
        var isOccupied = false;
        var shouldRename = false;

        for (var chanceIndex = 0; chanceIndex < 255; chanceIndex++)
        {
            logger.Trace($"第 {chanceIndex + 1} 次尝试……", nameof(DeleteFileWithTargetRenaming));
            try
            {
                if (shouldRename)
                {
                    logger.Trace("文件被占用过，于是移动文件从 " + file + " 到 " + file + $".{chanceIndex}.bak",
                        nameof(DeleteFileWithTargetRenaming));
                    //如果目标拓展已经存在，那么先尝试移动已经存在的拓展
                    //目的是把占用的地方空出来，方便进行复制
                    File.Move(file, file + $".{chanceIndex}.bak");
                    logger.Trace("移动成功完成。", nameof(DeleteFileWithTargetRenaming));
                }

                if (File.Exists(file))
                {
                    logger.Trace("要删除的文件是存在的，将其删除 " + file, nameof(DeleteFileWithTargetRenaming));
                    File.Delete(file);
                    logger.Trace($"文件成功被删除。曾被占用情况：{isOccupied}", nameof(DeleteFileWithTargetRenaming));
                }
                else
                {
                    logger.Trace("要删除的文件是不存在的，无需删除。", nameof(DeleteFileWithTargetRenaming));
                }

                shouldRename = false;
                return !isOccupied;
            }
            catch (IOException ex)
            {
                isOccupied = true;
                shouldRename = true;
                logger.Trace("IO 异常 " + ex.GetType().FullName + ": " + ex.Message, nameof(DeleteFileWithTargetRenaming));
            }
            catch (UnauthorizedAccessException ex)
            {
                isOccupied = true;
                shouldRename = true;
                logger.Trace("权限异常 " + ex.GetType().FullName + ": " + ex.Message,
                    nameof(DeleteFileWithTargetRenaming));
            }
            catch (Exception ex)
            {
                logger.Error(ex, null, nameof(DeleteFileWithTargetRenaming));
            }
        }

        return !isOccupied;
    }

    /// <summary>
    /// Frees a usable path and returns it. It first tries the given path, deleting any file there;
    /// after an IO or permission failure it tries file.N for the current attempt N. For example, if
    /// "log.txt" cannot be deleted at attempt 0 and "log.txt.1" does not exist, attempt 1 returns
    /// "log.txt.1". If every attempt fails, it returns the last candidate tried, which may still be
    /// occupied.
    /// </summary>
    internal static string DeleteFileOrGetRenamedFilePath(string file, ILogger logger)
    {
        var resultantFilePath = file;
        var useAnotherFilePath = false;

        for (var chanceIndex = 0; chanceIndex < 255; chanceIndex++)
        {
            logger.Trace($"第 {chanceIndex + 1} 次尝试……", nameof(DeleteFileOrGetRenamedFilePath));
            try
            {
                if (useAnotherFilePath)
                {
                    // Built from the original name each time, not from the previous candidate, so
                    // names run file.1, file.2 and so on without stacking suffixes.
                    resultantFilePath = file + $".{chanceIndex}";
                    logger.Trace("文件被占用过，于是不打算删除文件了，而是改用新名字 " + resultantFilePath,
                        nameof(DeleteFileOrGetRenamedFilePath));
                }

                if (File.Exists(resultantFilePath))
                {
                    logger.Trace("发现新名字的文件是存在的，于是将其删除 " + resultantFilePath,
                        nameof(DeleteFileOrGetRenamedFilePath));
                    File.Delete(resultantFilePath);
                    logger.Trace("新名字的文件删除成功，于是就决定使用这个名字了。", nameof(DeleteFileOrGetRenamedFilePath));
                }
                else
                {
                    logger.Trace("没有新名字的文件，无需删除，于是就决定使用这个名字了。",
                        nameof(DeleteFileOrGetRenamedFilePath));
                }

                useAnotherFilePath = false;
                return resultantFilePath;
            }
            catch (IOException ex)
            {
                useAnotherFilePath = true;
                logger.Trace("IO 异常 " + ex.GetType().FullName + ": " + ex.Message, nameof(DeleteFileOrGetRenamedFilePath));
            }
            catch (UnauthorizedAccessException ex)
            {
                useAnotherFilePath = true;
                logger.Trace("权限异常 " + ex.GetType().FullName + ": " + ex.Message,
                    nameof(DeleteFileOrGetRenamedFilePath));
            }
            catch (Exception ex)
            {
                logger.Error(ex, null, nameof(DeleteFileOrGetRenamedFilePath));
            }
        }

        return resultantFilePath;
    }
}
