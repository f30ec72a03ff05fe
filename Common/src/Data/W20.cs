using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Common.ICtrls;
using U2000;

namespace Common.Data
{
    /// <summary>
    /// A wavelength scan (.W20). Layout (BinaryWriter, UTF-8): Int32 version 0; String
    /// experiment_title; Int32 n + n (Single wavelength, Single value).
    /// </summary>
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
        /// <summary>The wavelengths, the detector values at them, and the absorbances of CreateAbsorbs.</summary>
        public List<float> waves = new List<float>(), values = new List<float>(), absorbs = new List<float>();
        string ext = ".w20";

        public string fullname { get { return (path.EndsWith("\\") ? path : path + "\\") + name + ext; } }

        public bool Load(string file)
        {
            if (!gbl.Load(Read, file, Path.GetFileName(file))) return false;
            path = Path.GetDirectoryName(file);
            name = Path.GetFileNameWithoutExtension(file);
            ext = Path.GetExtension(file);
            return true;
        }

        /// <summary>Writes path\name.w20.</summary>
        public bool Save()
        {
            ext = ".w20";
            return gbl.Save(Write, fullname);
        }

        void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            if (ver != 0) throw new InvalidDataException(txts.U2000.ParseFail + ver);
            experiment_title = br.ReadString();
            waves.Clear();
            values.Clear();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++) AddValue(br.ReadSingle(), br.ReadSingle());
        }

        void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(experiment_title ?? "");
            bw.Write(waves.Count);
            for (int i = 0; i < waves.Count; i++)
            {
                bw.Write(waves[i]);
                bw.Write(values[i]);
            }
        }

        public void AddValue(float wave, float value)
        {
            waves.Add(wave);
            values.Add(value);
        }

        /// <summary>
        /// Computes the absorbances against the given sensor, the detector value of the unabsorbed
        /// light: A = lg(sensor / value), NaN where the value is not positive.
        /// </summary>
        public void CreateAbsorbs(int sensor)
        {
            absorbs = values.ConvertAll(v => v > 0 ? (float)Math.Log10(sensor / v) : float.NaN);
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
        /// <summary>The curve belongs to a background chromatogram.</summary>
        public bool IsBkGnd;

        public ShowCurve(bool IsBkGnd)
        {
            this.IsBkGnd = IsBkGnd;
        }
    }
}
