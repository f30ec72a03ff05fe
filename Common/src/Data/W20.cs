using System;
using System.Collections.Generic;
using System.Drawing;
using Common.ICtrls;

namespace Common.Data
{
    /// <summary>A wavelength scan (.W20).</summary>
    public class W20
    {
        public string name = "";
        public string path = "";
        public string experiment_title = "";
        /// <summary>Not 0 while the scan takes values.</summary>
        public int state;
        public IChannel iChnl;
        /// <summary>Drawn as a background scan.</summary>
        public bool IsBkGnd;
        public Color MultiColor;

        public string fullname { get { throw new NotImplementedException(); } }

        public bool Load(string file)
        {
            throw new NotImplementedException();
        }

        /// <summary>Writes path\name.w20.</summary>
        public bool Save()
        {
            throw new NotImplementedException();
        }

        public void AddValue(float wave, float value)
        {
            throw new NotImplementedException();
        }

        /// <summary>Computes the absorbances against the given sensor.</summary>
        public void CreateAbsorbs(int sensor)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>An auxiliary curve recorded with a chromatogram: each value sits at a detector point index.</summary>
    public class ShowCurve
    {
        public IAuxiSignal iAuxiSignal;
        public int style;
        public string name = "";
        public string unit = "";
        public List<int> auxNs = new List<int>();
        public List<float> values = new List<float>();
        public float maxV;

        public ShowCurve(bool flag)
        {
            throw new NotImplementedException();
        }
    }
}
