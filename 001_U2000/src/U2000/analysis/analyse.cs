using System;
using System.Collections.Generic;
using System.Drawing;

namespace U2000.analysis
{
    /// <summary>
    /// The peak-detection engine behind ChromatogramData and peak.
    /// </summary>
    public class analyse
    {
        public Argument argu = new Argument();
        public Integral Integral = new Integral();
        public Window window = new Window();
        public List<float> smooth = new List<float>();
        public List<peak> jpeaks = new List<peak>();
        public List<peak> mpeaks = new List<peak>();
        public List<Group> groups = new List<Group>();
        public List<peak> parallelENs = new List<peak>();
        public List<peak> parallelEDs = new List<peak>();

        public float Freq60 { get { return argu.freq * 60; } }
        public float Minutes { get { throw new NotImplementedException(); } }

        public bool Init(bool only_smooth) { throw new NotImplementedException(); }
        public bool Analysis(Background background, List<float> values, bool only_smooth) { throw new NotImplementedException(); }
        public void OpenFileFinish(bool finish) { throw new NotImplementedException(); }
        public void mpeaks_from_jpeaks() { throw new NotImplementedException(); }
        public bool Execute(ManuCommand cmd, string detector_unit) { throw new NotImplementedException(); }
        public peak RetPeak(U2000.calibrate.Compound cmpd) { throw new NotImplementedException(); }
        public peak NewPeak(bool positive) { return new peak(this, positive); }
        public bool Contain(peak p) { return p != null && (jpeaks.Contains(p) || mpeaks.Contains(p)); }
        public PointF RetDot(int n) { throw new NotImplementedException(); }
        public PointF RetTB(bool positive, int left, int right, ref int n) { throw new NotImplementedException(); }
        public string sigvalue(float v, string unit) { throw new NotImplementedException(); }
    }

    public class Background
    {
        public string file;
        public float freq;
        public List<float> ordinate_values = new List<float>();
        public List<float> smooth = new List<float>();
    }

    public class BaseDot
    {
        public int n;
        public float value;
    }

    public class Window
    {
        public float Noise;
        public BaseDot BaseDot, BaseDot0;
    }

    public enum BsStyle { General, ForwHorz, BackHorz }

    public enum ManualStyle { Group }

    public class ManuCommand
    {
        public ManualStyle style;
        public string result = "";
        public bool Identical(ManuCommand mc) { throw new NotImplementedException(); }
        public ManuCommand Clone() { throw new NotImplementedException(); }
        public void Read(System.IO.BinaryReader br) { throw new NotImplementedException(); }
        public void Write(System.IO.BinaryWriter bw) { throw new NotImplementedException(); }
    }

    public class Group
    {
        public string name = "";
        public string u20_name, rpt_title;
        public List<peak> peaks = new List<peak>();
        public void Calculate(peak[] rltPeaks) { throw new NotImplementedException(); }
    }
}
