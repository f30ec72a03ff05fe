using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace Common
{
    /// <summary>
    /// The installation certificate (Config\IQ.chk): a checksum entry for each file of the
    /// installation. Int32 version, creation date, Int32 count, then each entry.
    /// </summary>
    public class Md5
    {
        public string dateCreate = "";
        public List<MdItem> items = new List<MdItem>();

        /// <summary>Hashes every file of dir and the given plug-in DLLs, reporting progress through bgw.</summary>
        public void Create(string dir, IEnumerable<string> dlls, BackgroundWorker bgw)
        {
            dateCreate = DateTime.Now.ToString();
            items.Clear();
            List<FileInfo> fis = new List<FileInfo>(new DirectoryInfo(dir).GetFiles());
            foreach (string dll in dlls) fis.Add(new FileInfo(dll));
            for (int i = 0; i < fis.Count; i++)
            {
                items.Add(NewItem(fis[i]));
                if (bgw.WorkerReportsProgress) bgw.ReportProgress(20 * (i + 1) / fis.Count);
            }
        }

        public void Save(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(dateCreate);
            bw.Write(items.Count);
            foreach (MdItem item in items)
                foreach (string s in new string[] { item.name, item.path, item.version, item.size, item.date, item.md5 })
                    bw.Write(s);
        }

        public void Load(BinaryReader br)
        {
            br.ReadInt32();
            dateCreate = br.ReadString();
            items.Clear();
            for (int n = br.ReadInt32(); items.Count < n; )
            {
                MdItem item = new MdItem();
                item.name = br.ReadString();
                item.path = br.ReadString();
                item.version = br.ReadString();
                item.size = br.ReadString();
                item.date = br.ReadString();
                item.md5 = br.ReadString();
                items.Add(item);
            }
        }

        public static MdItem NewItem(FileInfo fi)
        {
            MdItem item = new MdItem();
            item.name = fi.Name;
            item.path = fi.DirectoryName;
            item.version = FileVersionInfo.GetVersionInfo(fi.FullName).FileVersion ?? "";
            item.size = fi.Length.ToString();
            item.date = fi.LastWriteTime.ToString();
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = fi.OpenRead())
                item.md5 = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
            return item;
        }
    }

    /// <summary>One file of the certificate and the result of checking it.</summary>
    public class MdItem
    {
        public string name = "";
        public string path = "";
        public string version = "";
        public string size = "";
        public string date = "";
        public string status = "";
        public bool good;
        /// <summary>The MD5 checksum of the file's bytes.</summary>
        public string md5 = "";

        /// <summary>
        /// Compares this file with its entry in the certificate (same name and folder) and marks both:
        /// the entry as found, this file as good when its checksum is the certified one.
        /// </summary>
        public void Check(Md5 certificate)
        {
            MdItem entry = certificate.items.Find(it => it.name == name && it.path == path);
            if (entry != null) entry.good = true;
            good = entry != null && entry.md5 == md5;
            status = good ? Txts.Help.Success : Txts.Help.Failed;
        }
    }
}
