/*
 * Reads and writes key=value lines grouped under [section] headers in a UTF-8 text file. Every
 * call rereads the whole file, and the path is the only state kept between calls. FindSection
 * gives a section's range, from its header up to the next header or the end of the file. FindKey
 * searches only inside that range. Both match names case-insensitively after trimming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WMS.Class
{
    /// <summary>
    /// 配置文件读写类（UTF-8，托管代码）
    /// </summary>
    public class Ini
    {
        private readonly string path;

        public Ini(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 读取值，节或键不存在时返回空串
        /// </summary>
        public string ReadValue(string section, string key)
        {
            // A missing file reads as empty, the same as a missing section or key, so callers
            // cannot tell an unset key from one set to empty.
            if (!File.Exists(path))
            {
                return "";
            }
            List<string> lines = new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            int end;
            int start = FindSection(lines, section, out end);
            if (start < 0)
            {
                return "";
            }
            int i = FindKey(lines, key, start, end);
            if (i < 0)
            {
                return "";
            }
            // Everything after the first '=' is the value, so "Url=a=b" gives "a=b". Surrounding
            // spaces are trimmed.
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入值，文件、节或键不存在时新建，其余内容和顺序不变
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            // GetFullPath comes first so that a bare file name with no folder part still yields a
            // directory to check and create.
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            List<string> lines = File.Exists(path)
                ? new List<string>(File.ReadAllLines(path, Encoding.UTF8))
                : new List<string>();
            string line = key + "=" + value;
            int end;
            int start = FindSection(lines, section, out end);
            if (start < 0)
            {
                // A new section is appended at the end of the file, with its key right after it.
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            else
            {
                int i = FindKey(lines, key, start, end);
                if (i >= 0)
                {
                    // The existing line is replaced whole, so the spacing around '=' in that line
                    // is not kept.
                    lines[i] = line;
                }
                else
                {
                    // 插在本节最后一个非空行之后
                    int at = end;
                    while (at > start + 1 && lines[at - 1].Trim() == "")
                    {
                        at--;
                    }
                    lines.Insert(at, line);
                }
            }
            // UTF8Encoding(false) writes the file without a byte-order mark.
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// 返回节头所在行，end 为下一节头所在行（或行数）；找不到返回 -1
        /// </summary>
        private static int FindSection(List<string> lines, string section, out int end)
        {
            // If no header matches, end stays at the line count and start stays -1.
            end = lines.Count;
            int start = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string t = lines[i].Trim();
                if (!t.StartsWith("[") || !t.EndsWith("]"))
                {
                    continue;
                }
                // Once the wanted header is found, the next header of any name closes the range. A
                // later duplicate of the same section is never reached, so only its first
                // occurrence is read or written.
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                // The name between the brackets is trimmed, so "[ Register ]" matches "register".
                if (string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    start = i;
                }
            }
            return start;
        }

        private static int FindKey(List<string> lines, string key, int start, int end)
        {
            // The search starts after the header and skips lines with no '=' or with '=' in the
            // first column. The first match wins.
            for (int i = start + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
