using System;
using System.Collections.Generic;
using System.IO;

namespace U2000.calibrate
{
    public enum CalcuCriteria { China }
    public enum RespStyle { Area, Height, SqrtArea, LnArea, LgArea }
    public enum AmtStyle { Origin, LnOrigin, LgOrigin }
    public enum ResultStyle { GroupRep, Identified, OnlyTargeted }

    public class CompoundList
    {
        public List<Compound> List = new List<Compound>();
        public RespStyle RespStyle = RespStyle.Area;
        public AmtStyle AmtStyle = AmtStyle.Origin;
        public Compound FindCompound(float rt) { throw new NotImplementedException(); }
    }

    public struct FuncPt
    {
        public float responseF, amountF;
        public bool IsValid;
    }

    /// <summary>
    /// Least-squares calibration fit of response against amount, inverted to give amounts.
    /// </summary>
    public class Func
    {
        public bool ok;
        public float[] cusFactors = new float[0];
        public double corrFactor = double.NaN, residuum = double.NaN;
        public FuncPt[] funcPts = new FuncPt[0];
        public int curveFit;
        public bool original;
        public int FuncPtsNum
        {
            get { return funcPts.Length; }
            set { Array.Resize(ref funcPts, value); }
        }
        public bool Prepare_FuncPts() { throw new NotImplementedException(); }
        public float[] Calcu_amountF(float response) { throw new NotImplementedException(); }
        public void DisLg0() { throw new NotImplementedException(); }
        public void DisLg1(float amount, float response) { throw new NotImplementedException(); }
        public void DisLg2() { throw new NotImplementedException(); }
        public void DisLg3() { throw new NotImplementedException(); }
        public void Read(BinaryReader br) { throw new NotImplementedException(); }
        public void Write(BinaryWriter bw) { throw new NotImplementedException(); }
    }
}
