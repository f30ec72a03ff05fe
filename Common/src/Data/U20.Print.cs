using System;
using System.Collections.Generic;
using System.Drawing;
using Common.UserMgr;

namespace Common.Data
{
    public partial class U20
    {
        /// <summary>Prepares EiImage and IcImage for a printed report.</summary>
        public void InitEiIc()
        {
            throw new NotImplementedException();
        }

        /// <summary>Draws EiImage and IcImage from the experiment information, IcTables and method.ReportEdit.</summary>
        public void CreateEiIcImages()
        {
            throw new NotImplementedException();
        }

        /// <summary>The report pages as images.</summary>
        public List<Bitmap> Preview(User login)
        {
            throw new NotImplementedException();
        }

        public void Print(string category, string title, string file)
        {
            throw new NotImplementedException();
        }
    }
}
