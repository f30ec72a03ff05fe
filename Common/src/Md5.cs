using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Common
{
    /// <summary>The installation certificate: a checksum entry for each file of the installation.</summary>
    public class Md5
    {
        public string dateCreate = "";
        public List<MdItem> items = new List<MdItem>();

        /// <summary>Hashes every file of dir and the given plug-in DLLs, reporting progress through bgw.</summary>
        public void Create(string dir, IEnumerable<string> dlls, BackgroundWorker bgw)
        {
            throw new NotImplementedException();
        }

        public void Save(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }

        public void Load(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public static MdItem NewItem(FileInfo fi)
        {
            throw new NotImplementedException();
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

        /// <summary>Compares this file with its entry in the certificate and marks both.</summary>
        public void Check(Md5 certificate)
        {
            throw new NotImplementedException();
        }
    }
}
