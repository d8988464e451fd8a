/*
 * Copies, moves or deletes files whose path may be held open, getting around the lock by renaming
 * the held file to a numbered sibling and retrying. Each of the three static methods runs up to
 * 255 attempts. An IOException or UnauthorizedAccessException switches the next attempt into
 * renaming mode, while any other exception is logged as an error and the same steps are tried
 * again. The loop index feeds the suffix, so each retry tries a fresh name, and all progress is
 * reported through the caller's logger.
 */
using System;
using System.IO;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.IO
{
    /// <summary>
    /// 文件重命名机制。
    /// </summary>
    /// <remarks>
    /// 在文件被占用的时候用于重命名被占用后要写入的目标文件（并将被占用文件进行重命名）。
    /// </remarks>
    public class FileRenamer
    {
        /// <summary>
        /// 从指定的源文件路径复制指定的文件名到另一个文件路径。
        /// 目标文件路径优先覆盖掉原来的文件；目标文件路径被占用则将被占用的文件改名为新的名字，从而可以写入文件。
        /// </summary>
        /// <param name="sourceFilePath">要复制的源文件路径。</param>
        /// <param name="targetFilePath">要复制到的目标文件路径。</param>
        /// <param name="logger">日志记录器。</param>
        /// <param name="removeSourceFileAfterSuccess">使用移动操作，而非复制操作。</param>
        /// <returns>返回值表示是否有文件被使用过。</returns>
        internal static bool CopyFileWithTargetRenaming(string sourceFilePath, string targetFilePath, ILogger logger, bool removeSourceFileAfterSuccess = false)
        {
            /*
             * Windows 中文件被占用时，写入文件会引发 IOException。
             * 但是 DLL 被加载时，删除文件也会引发 IOException，因此来回操作总会出问题。
             * 因此，改名操作则成为一种自然的模式（虽然 DLL 改名操作是很少被提及的）：
             * 第一轮尝试复制源文件到目的文件；如发现目的文件被占用，将目的文件改成其他名字，这时可以复制文件了。
             */
            var backuped = false;
            int i;
            var required = false;
            // Attempt 0 writes straight to the target. Once an attempt has failed, attempt i first
            // moves the current target aside to targetFilePath.{i}.bak. Example: the target is
            // locked on attempt 0, so on attempt 1 it is moved to target.1.bak and the copy goes
            // to the freed path.
            for (i = 0; i < 255; i++)
            {
                logger.Trace($"第 {i + 1} 次尝试……");

                try
                {
                    if (required)
                    {
                        var newPath = targetFilePath + $".{i}.bak";
                        logger.Trace("文件被占用过，于是使用新名称 " + targetFilePath);

                        // Both branches call File.Move, which throws IOException when newPath
                        // already exists. That failure keeps renaming mode on, and the next
                        // attempt tries the next suffix.
                        if (File.Exists(newPath))
                        {
                            logger.Trace("新名称的文件是存在的，依然尝试将文件从 " + sourceFilePath + " 移动到新名称 " + newPath);
                            File.Move(targetFilePath, newPath);
                            logger.Trace("移动成功完成。");
                        }
                        else
                        {
                            logger.Trace("新名称的文件不存在，于是尝试将文件从 " + sourceFilePath + " 移动到新名称 " + newPath);
                            File.Move(targetFilePath, newPath);
                            logger.Trace("移动成功完成。");
                        }
                    }

                    if (removeSourceFileAfterSuccess)
                    {
                        logger.Trace("移动文件，从 " + sourceFilePath + " 到 " + targetFilePath);
                        File.Move(sourceFilePath, targetFilePath);
                        logger.Trace("移动成功完成。");
                    }
                    else
                    {
                        logger.Trace("复制文件，从 " + sourceFilePath + " 到 " + targetFilePath);
                        // The copy passes overwrite = true, so an existing target that is not
                        // locked is replaced in place. The move branch has no overwrite, so an
                        // existing target makes it throw and leads to the rename path.
                        File.Copy(sourceFilePath, targetFilePath, true);
                        logger.Trace("复制成功完成。");
                    }
                    required = false;
                    logger.Trace($"操作成功完成。曾被占用：{backuped}");
                    // Returns true only when no IOException or UnauthorizedAccessException was
                    // caught on any earlier attempt. A success that needed a rename returns false.
                    return backuped == false;
                }
                catch (IOException e)
                {
                    backuped = true;
                    required = true;
                    logger.Trace("IO 异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    backuped = true;
                    required = true;
                    logger.Trace("权限异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (Exception e)
                {
                    // Other exceptions leave required unchanged, so the next attempt repeats the
                    // same steps without renaming.
                    logger.Error(e);
                }
            }

            // Reached only after 255 failed attempts; the result follows the same rule as on
            // success.
            return backuped == false;
        }

        /// <summary>
        /// 删除指定文件。
        /// </summary>
        /// <param name="file">要删除的文件。</param>
        /// <param name="logger">日志记录器。</param>
        /// <returns>返回值表示是否有文件被使用过。</returns>
        internal static bool DeleteFileWithTargetRenaming(string file, ILogger logger)
        {
            /*
             * Windows 中文件被占用时，写入文件会引发 IOException。
             * 但是 DLL 被加载时，删除文件也会引发 IOException，因此来回操作总会出问题。
             * 因此，改名操作则成为一种自然的模式（虽然 DLL 改名操作是很少被提及的）：
             * 第一轮尝试删除文件；如发现目的文件被占用，将目的文件改成其他名字，下一轮再删除。
             */
            var backuped = false;
            int i;
            var required = false;
            // After a failure, attempt i renames the file to file.{i}.bak. Once that succeeds the
            // original path no longer exists, so the existence check skips deletion and the method
            // returns with the .bak file left in place.
            for (i = 0; i < 255; i++)
            {
                logger.Trace($"第 {i + 1} 次尝试……");

                try
                {
                    if (required)
                    {
                        logger.Trace("文件被占用过，于是移动文件从 " + file + " 到 " + file + $".{i}.bak");
                        File.Move(file, file + $".{i}.bak");
                        logger.Trace("移动成功完成。");
                    }

                    if (File.Exists(file))
                    {
                        logger.Trace("要删除的文件是存在的，将其删除 " + file);
                        File.Delete(file);
                        logger.Trace($"文件成功被删除。曾被占用情况：{backuped}");
                    }
                    else
                    {
                        logger.Trace("要删除的文件是不存在的，无需删除。");
                    }
                    required = false;
                    // True when the file was deleted, or was absent, without any IO or access
                    // failure along the way.
                    return backuped == false;
                }
                catch (IOException e)
                {
                    backuped = true;
                    required = true;
                    logger.Trace("IO 异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    backuped = true;
                    required = true;
                    logger.Trace("权限异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (Exception e)
                {
                    logger.Error(e);
                }
            }

            return backuped == false;
        }

        /// <summary>
        /// 删除指定文件，如果被占用则以供其他程序使用的新文件路径返回。
        /// </summary>
        /// <param name="file">要删除的文件。</param>
        /// <param name="logger">日志记录器。</param>
        /// <returns>永不为空，并且指向一个没有被占用过的位置。提供的值为原始文件路径或新文件路径。</returns>
        internal static string DeleteFileOrGetRenamedFilePath(string file, ILogger logger)
        {
            // newPath starts as the requested path and becomes file.{i} (no .bak suffix) after a
            // failure. The first candidate that is cleared is returned for the caller to write to.
            var newPath = file;
            var required = false;
            for (var i = 0; i < 255; i++)
            {
                logger.Trace($"第 {i + 1} 次尝试……");

                try
                {
                    if (required)
                    {
                        // Example: file.dll is locked on attempt 0, so attempt 1 tries file.dll.1.
                        // If that is absent it is returned at once; if it exists but cannot be
                        // deleted, attempt 2 tries file.dll.2.
                        newPath = file + $".{i}";
                        logger.Trace("文件被占用过，于是不打算删除文件了，而是改用新名字 " + newPath);
                    }

                    if (File.Exists(newPath))
                    {
                        logger.Trace("发现新名字的文件是存在的，于是将其删除 " + newPath);
                        File.Delete(newPath);
                        logger.Trace("新名字的文件删除成功，于是就决定使用这个名字了。");
                    }
                    else
                    {
                        logger.Trace("没有新名字的文件，无需删除，于是就决定使用这个名字了。");
                    }
                    required = false;
                    return newPath;
                }
                catch (IOException e)
                {
                    required = true;
                    logger.Trace("IO 异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    required = true;
                    logger.Trace("权限异常 " + e.GetType().FullName + ": " + e.Message);
                }
                catch (Exception e)
                {
                    logger.Error(e);
                }
            }

            // After 255 failures the last candidate tried is returned, even though it could not be
            // cleared.
            return newPath;
        }
    }
}
