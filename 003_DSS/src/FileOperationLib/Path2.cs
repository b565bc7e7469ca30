/*
 * Static helpers built on System.IO.Path. They return the drive or volume root of a path, with or
 * without a trailing separator; where the root is "/", the longest matching mount point from
 * /proc/mounts is used instead. They also join two paths while tolerating nulls, and shorten a
 * path longer than 250 characters by cutting only its file name. Null or empty input yields an
 * empty string or false rather than an exception.
 */
using System;
using System.IO;

namespace DSS.FileOperationLib
{
    public static class Path2
    {
        /// <summary>
        /// Returns the root ending in one separator. For example, "C:\DSS\a.dss" gives "C:\", and
        /// "/media/rec/a.dss" on that mount gives "/media/rec/". A relative path has an empty root
        /// and gives "".
        /// </summary>
        public static string GetDrivePath(string path)
        {
            string drive = string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                drive = Path.GetPathRoot(path);
                if (drive == "/")
                {
                    // No drive letters here: the volume is the mount point the path lies on.
                    drive = MountPoint(path);
                }
                // A root such as "C:" or a mount point such as "/media/rec" gets the separator
                // appended.
                if (drive.Length > 0)
                {
                    string last = drive.Substring(drive.Length - 1, 1);
                    if (last != Path.DirectorySeparatorChar.ToString())
                    {
                        drive += Path.DirectorySeparatorChar.ToString();
                    }
                }
            }
            return drive;
        }

        /// <summary>
        /// Same root as GetDrivePath but with trailing separators trimmed, so "C:\" becomes "C:".
        /// When the mount point is "/" itself, trimming leaves an empty string.
        /// </summary>
        public static string GetDrivePathNoSeparator(string path)
        {
            string drive = string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                drive = Path.GetPathRoot(path);
                if (drive == "/")
                {
                    drive = MountPoint(path);
                }
                if (drive.Length > 0)
                {
                    drive = drive.TrimEnd(Path.DirectorySeparatorChar);
                }
            }
            return drive;
        }

        /// <summary>
        /// The longest mount point (/proc/mounts) that holds the path, for example "/media/rec"
        /// for "/media/rec/DSS_FLDA/a.dss"; "/" when there is no other.
        /// </summary>
        private static string MountPoint(string path)
        {
            // Backslashes become slashes so the path can be compared with mount entries.
            string full = path.Replace('\\', '/');
            string best = "/";
            try
            {
                foreach (string line in File.ReadAllLines("/proc/mounts"))
                {
                    // Fields in /proc/mounts are separated by spaces; the second field is the
                    // mount point.
                    string[] fields = line.Split(' ');
                    if (fields.Length < 2)
                    {
                        continue;
                    }
                    // Spaces in mount points appear as \040 in this file and are restored.
                    // Trimming the trailing slash turns "/" into "", which can never beat the
                    // initial best.
                    string mount = fields[1].Replace("\\040", " ").TrimEnd('/');
                    // A longer match wins. The added "/" stops "/media/rec" from matching
                    // "/media/rec2/x".
                    if (mount.Length > best.Length
                        && (full == mount || full.StartsWith(mount + "/", StringComparison.Ordinal)))
                    {
                        best = mount;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            // When the file cannot be read, the result stays "/".
            return best;
        }

        /// <summary>
        /// If one argument is null, the other is returned; if both are null, the result is empty.
        /// Otherwise exactly one separator joins them, so "a\" and "\b" give "a\b" on Windows.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            string path = string.Empty;
            if (path1 != null && path2 == null)
            {
                path = path1;
            }
            else if (path1 == null && path2 != null)
            {
                path = path2;
            }
            else if (path1 != null && path2 != null)
            {
                path = path1.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + path2.TrimStart(Path.DirectorySeparatorChar);
            }
            return path;
        }

        /// <summary>
        /// The file name of a path (as System.IO.Path).
        /// </summary>
        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// The file name of a path without its extension (as System.IO.Path).
        /// </summary>
        public static string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Cuts the file name, never the directory or extension, by the number of characters over
        /// 250. It returns true only when the path was changed.
        /// </summary>
        public static bool PlasticMaxPath(ref string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            bool result = false;
            if (path.Length > 250)
            {
                // 250以上ならnameのみカットする
                try
                {
                    string dir = string.Empty;
                    string name = string.Empty;
                    string ext = string.Empty;

                    int index = path.LastIndexOf(Path.DirectorySeparatorChar);
                    if (index >= 0)
                    {
                        // The directory part keeps its trailing separator, so the parts can be
                        // concatenated directly.
                        dir = path.Substring(0, index + 1);
                    }
                    name = (index >= 0) ? path.Substring(index + 1) : path;

                    index = name.LastIndexOf('.');
                    // Requiring index > 0 keeps a name that starts with a dot, such as ".cfg",
                    // whole as the name.
                    if (index > 0)
                    {
                        ext = name.Substring(index);
                        name = name.Substring(0, index);
                    }

                    // For example, a path of 260 characters gives a cut of 10, so
                    // "recording12345.dss" becomes "reco.dss". A name of 10 characters or fewer is
                    // left alone, and the method returns false.
                    int cutLength = path.Length - 250;
                    if (name.Length > cutLength)
                    {
                        name = name.Substring(0, name.Length - cutLength);
                        result = true;
                    }

                    if (result)
                    {
                        path = dir + name + ext;
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }
    }
}
