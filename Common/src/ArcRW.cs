/*
 * Base for a settings file kept as UTF-8 text lines. A subclass gives the path in arc_file and
 * overrides Write and Read. Load hands every line to Read in file order, and Save creates the
 * folder and overwrites the whole file through Write. Both swallow any exception and return false
 * instead.
 */
using System;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// A line-based settings file: Save writes it through Write, Load hands each line to Read.
    /// </summary>
    public abstract class ArcRW
    {
        public abstract string arc_file { get; }

        public virtual void Write(StreamWriter sw) { }

        public virtual void Read(string line) { }

        public bool Load()
        {
            try
            {
                // A missing file returns false without calling Read, so the subclass keeps its
                // defaults.
                if (!File.Exists(arc_file)) return false;
                foreach (string line in File.ReadAllLines(arc_file, Encoding.UTF8)) Read(line);
                return true;
            }
            catch { return false; }
        }

        public bool Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(arc_file));
                // The file is always replaced, not appended to; the writer is closed even if Write
                // throws.
                using (StreamWriter sw = new StreamWriter(arc_file, false, Encoding.UTF8)) Write(sw);
                return true;
            }
            catch { return false; }
        }
    }
}
