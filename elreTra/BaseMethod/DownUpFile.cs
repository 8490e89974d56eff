/*
 * Downloads a list of ZipFileInfo entries through DownHelper.HttpDownFile and writes each entry's
 * buffer to a path under the application base directory. UpDateUpFile first checks every target
 * path and writes only if none is locked, so a locked file stops the update before any file is
 * replaced. GetTargetPath keeps each target inside the base directory, and IsUsed probes for locks
 * by opening files exclusively.
 */
namespace elreTra.BaseMethod
{
    using System;
    using System.IO;

    internal class DownUpFile
    {
        /// <summary>
        /// Uses 5000 ms for both timeouts. Returns false when the download yields no entries, when
        /// any target is locked, when a name resolves outside the base directory, or on any write
        /// error. Also returns false when a subdirectory in a name does not exist. A failure during
        /// the write loop leaves files already written in place.
        /// </summary>
        internal bool UpDateUpFile(string downUri)
        {
            try
            {
                var list = DownHelper.HttpDownFile(downUri, 5000, 5000);
                if (list.Count >= 1)
                {
                    var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                    foreach (ZipFileInfo item in list)
                    {
                        if (IsUsed(GetTargetPath(baseDir, item.FileName)))
                        {
                            throw new IOException("func_exe_isusing_exe");
                        }
                    }

                    foreach (ZipFileInfo item in list)
                    {
                        using (var memStream = new MemoryStream(item.FileBuffer))
                        {
                            using (var fileStream = new FileStream(GetTargetPath(baseDir, item.FileName), FileMode.Create))
                            {
                                memStream.WriteTo(fileStream);
                            }
                        }
                    }

                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For example, base "C:\app" becomes "C:\app\". The name "bin\x.dll" gives
        /// "C:\app\bin\x.dll", while "..\x.dll" resolves to "C:\x.dll", fails the prefix check and
        /// throws. The trailing separator stops "C:\app2\x.dll" from passing as a path under
        /// "C:\app".
        /// </summary>
        private static string GetTargetPath(string baseDir, string fileName)
        {
            var fullBase = Path.GetFullPath(baseDir);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(Path.Combine(fullBase, fileName));
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Invalid file name: " + fileName);
            }
            return fullPath;
        }
        /// <summary>
        /// 判断文件是否被使用
        /// </summary>
        internal bool IsUsed(string fileFullName)
        {
            // A missing file counts as free. Any failure to open the file exclusively with
            // read-write access counts as in use, including access being denied for a read-only
            // file. The handle is closed immediately, so the answer can become stale before the
            // later write.
            var result = false;
            if (File.Exists(fileFullName))
            {
                FileStream fs = null;
                try
                {
                    fs = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    result = true;
                }
                catch (Exception)
                {
                    result = true;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            return result;
        }
    }
}
