using System;
using System.Collections.Generic;
using System.IO;
using Common.MethodUC;
using U2000.calibrate;

namespace Common.Data
{
    /// <summary>The processing method of a chromatogram (.MTD): one part per editor page.</summary>
    public class Method
    {
        public InsConfigPart InsConfig = new InsConfigPart();
        public CompoundsPart Compounds = new CompoundsPart();
        public CalculatePart Calculate = new CalculatePart();
        public ItgResultPart ItgResult = new ItgResultPart();
        public GraphOpt GraphOpt = new GraphOpt();
        public ReportEdit ReportEdit = new ReportEdit();

        /// <summary>A part was adopted since the flag was last cleared.</summary>
        public bool AdoptChanged
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>The integration settings changed since they were last applied.</summary>
        public bool IccChanged
        {
            get { throw new NotImplementedException(); }
        }

        public void From(Method method)
        {
            throw new NotImplementedException();
        }

        /// <summary>One audit item (item, old value, new value) per setting that newer changes.</summary>
        public List<AuditItem> Changes(Method newer)
        {
            throw new NotImplementedException();
        }

        public void MtdRead(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void MtdWrite(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The compound table and calibration of a method.</summary>
    public class CompoundsPart : mPart
    {
        public CompoundList D = new CompoundList();
    }

    /// <summary>The calculation settings of a method.</summary>
    public class CalculatePart : mPart
    {
        public Calcu D = new Calcu();
        /// <summary>The named peaks of the chromatogram shown, offered by the Calculate page.</summary>
        public List<string> CurNames = new List<string>();
    }

    /// <summary>The integration settings and result columns of a method.</summary>
    public class ItgResultPart : mPart
    {
        public U2000.analysis.Integral D = new U2000.analysis.Integral();
        public List<gvColumnItem> Result = new List<gvColumnItem>();
    }
}
