/*
 * Models a calibrated compound within a CompoundList: retention times and a window, an optional
 * internal-standard compound, and calibration levels holding raw OriDot records. Init turns each
 * level's averaged records into a response/amount point and parses custom factors into func;
 * Fill_FuncPts then copies the usable points into func, FinalProc back-calculates each level's
 * amount and percent deviation, and CalcuDisLg builds a display curve. Identical, From, Read and
 * Write compare, copy and serialize the tree in layouts tagged by a leading id of 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
namespace U2000.calibrate {
public class Compound: IComparable, IDisposable {
	public int istd_no;
	CompoundList calib;
	/// <summary>
	/// Position of this compound in its owner's list; throws if it has been removed.
	/// </summary>
	public int No {
		get {
			int index = calib.List.IndexOf(this);
			if( index==-1 ) throw new Exception("Compound No?");
			return index;
		}
	}
	public List<float> peakRts = new List<float>();
	public string name = "";
	public List<float> peakRetentionTimes = new List<float>();
	public float timeWidth = 0.02f;
	public Color color = Color.Blue;
	/// <summary>
	/// Getter with side effects: drops istd when it is no longer in the list or points to this
	/// compound, then returns its position, or -1 for none.
	/// </summary>
	public int IstdNo {
		get {
			if( !calib.List.Contains(istd) ) istd = null;
			if( istd==this ) istd = null;
			return istd != null ? istd.No : -1;
		}
	}
	public bool IsOtherISTD {
		get {
			for(int i=0;i<calib.List.Count;i++)
				if( calib.List[i]!=this && calib.List[i].istd==this ) return true;
			return false;
		}
	}
	public Compound istd = null;
	public float istdAmount;
	public string cusFactors = "";
	public Func func = new Func();
	public List<Level> levels = new List<Level>();
	public Compound(CompoundList calib) {
		this.calib = calib;
	}

	/// <summary>
	/// Mean of peakRetentionTimes, e.g. 1.2 and 1.4 give 1.3; an empty list gives 0/0, which is
	/// NaN.
	/// </summary>
	public float PeakRT {
		get {
			float[] rts = peakRetentionTimes.ToArray();
			float sum = 0;
			for(int i=0;i<rts.Length;i++)
				sum += rts[i];
			return sum / rts.Length;
		}
	}
	/// <summary>
	/// Inclusive window PeakRT ± timeWidth: with PeakRT 5.00 and the default 0.02, both 4.98 and
	/// 5.02 match; a NaN PeakRT matches nothing.
	/// </summary>
	public bool Contains(float pkRT) {
		return this.PeakRT - this.timeWidth <= pkRT && pkRT <= this.PeakRT + this.timeWidth;
	}
	AmtStyle amtStyle;
	/// <summary>
	/// Must run before Fill_FuncPts and FinalProc: it sets each level's Response, Amount and FuncPt
	/// values in the given styles, and keeps amtStyle for FinalProc's back-transform.
	/// </summary>
	public void Init(RespStyle respStyle, AmtStyle amtStyle) {
		this.amtStyle = amtStyle;
		for(int i=0; i<levels.Count; i++)
			using(Level level = levels[i]) {
				level.GetRespAmount(respStyle, amtStyle);
				level.FuncPt.responseF = level.Response;
				level.FuncPt.amountF = level.Amount;
			}

		// cusFactors is split on commas with empty entries dropped, each entry trimmed and parsed
		// with float.TryParse in the current culture, unparsable entries skipped, and the kept
		// values reversed before going to func.
		float[] factors = new float[0];
		string[] entries = cusFactors.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		float factor;
		for(int i=0; i<entries.Length; i++)
			if( float.TryParse(entries[i].Trim(), out factor) )
				gbl.Append(ref factors, factor);
		Array.Reverse(factors);
		func.cusFactors = factors;
		// Both fit statistics are reset to NaN so values from an earlier fit do not carry over.
		func.corrFactor = func.residuum = double.NaN;
	}

	/// <summary>
	/// Only levels that are used, have records and hold a valid FuncPt are copied, packed from
	/// index 0; FuncPtsNum ends as the copied count, e.g. five levels with one unused gives 4.
	/// </summary>
	public bool Fill_FuncPts() {
		func.FuncPtsNum = levels.Count;
		int k = 0;
		for(int i=0; i<levels.Count; i++)
			using(Level level = levels[i]) {
				if( level.used && level.RecsNum!=0 && level.FuncPt.IsValid ) {
					func.funcPts[k++] = level.FuncPt;
				}
			}
		func.FuncPtsNum = k;
		return func.Prepare_FuncPts();
	}

	/// <summary>
	/// Each level's CalcuV and Depart are zeroed first; CalcuV is set only when func.ok, the
	/// response is nonzero and Calcu_amountF yields exactly one amount, mapped back through exp or
	/// 10^x for the log amount styles.
	/// </summary>
	public void FinalProc() {
		for(int j=0;j<levels.Count;j++)
			using(Level level = levels[j]) {
				level.CalcuV = level.Depart = 0;
				FuncPt fp = level.FuncPt;
				if( func.ok && level.Response!=0 ) {
					float[] amounts = func.Calcu_amountF(fp.responseF);
					// Back from the log amount styles, as peak.CalcuAmount does.
					if( amounts.Length==1 )	level.CalcuV = amtStyle==AmtStyle.LnOrigin ? (float)Math.Exp(amounts[0]) : amtStyle==AmtStyle.LgOrigin ? (float)Math.Pow(10, amounts[0]) : amounts[0];
				}
				// Percent deviation from the nominal amount, only for a positive CalcuV: amount 10
				// and CalcuV 10.5 give 5.
				if( level.CalcuV>0 )	level.Depart = (level.CalcuV-level.amount)*100 / level.amount;
			}
	}
	/// <summary>
	/// Unlike Fill_FuncPts, every level with a valid FuncPt is included here, whether used or
	/// without records.
	/// </summary>
	public void CalcuDisLg() {
		func.DisReset();
		for(int i=0;i<levels.Count;i++){
			FuncPt fp = levels[i].FuncPt;
			if(fp.IsValid)	func.DisInclude(fp.amountF, fp.responseF);
		}
		func.DisAddMargin();
		func.DisMakeCurve();
	}
	/// <summary>
	/// PeakRT uses Equals so two compounds with no retention times (NaN) still match; the internal
	/// standard is compared by position through IstdNo, which can clear istd on either side.
	/// </summary>
	public bool Identical(Compound compound) {
		if( name!=compound.name ) return false;
		else if( !PeakRT.Equals(compound.PeakRT) ) return false;
		else if( timeWidth!=compound.timeWidth ) return false;
		else if( color.ToArgb()!=compound.color.ToArgb() ) return false;
		else if( IstdNo!=compound.IstdNo ) return false;
		else if( istdAmount!=compound.istdAmount ) return false;
		else if( cusFactors!=compound.cusFactors ) return false;
		else if( levels.Count!=compound.levels.Count ) return false;
		else {
			for(int i=0; i<levels.Count; i++)
				if( !levels[i].Identical(compound.levels[i]) ) return false;
			if( func.curveFit!=compound.func.curveFit ) return false;
			else if( func.original!=compound.func.original ) return false;
			else return true;
		}
	}

	/// <summary>
	/// Deep-copies times and levels, and of func only curveFit and original; istd and istd_no are
	/// left as they are.
	/// </summary>
	public void From(Compound compound) {
		name = compound.name;
		peakRetentionTimes.Clear();
		for(int i=0; i<compound.peakRetentionTimes.Count; i++)
			peakRetentionTimes.Add(compound.peakRetentionTimes[i]);
		timeWidth = compound.timeWidth;
		color = compound.color;
		istdAmount = compound.istdAmount;
		cusFactors = compound.cusFactors;
		levels.Clear();
		for(int i=0; i<compound.levels.Count; i++) {
			Level level = new Level();
			level.From(compound.levels[i]);
			levels.Add(level);
		}
		func.curveFit = compound.func.curveFit;
		func.original = compound.func.original;
	}

	public int CompareTo(object obj) {
		if(obj is Compound) {
			Compound other = obj as Compound;
			return this.PeakRT.CompareTo( other.PeakRT );
		} else return 0;
	}
	public void Dispose() {}
	public override string ToString() {
		return this.name;
	}

	/// <summary>
	/// The internal standard comes back only as the saved position in istd_no; istd itself is not
	/// set here.
	/// </summary>
	public void Read(BinaryReader br) {
		int id = br.ReadInt32();
		switch(id) {
			case 0: {
				name = br.ReadString();
				peakRetentionTimes.Clear();
				int cnt = br.ReadInt32();
				for(int j=0; j<cnt; j++)
					peakRetentionTimes.Add(br.ReadSingle());
				timeWidth = br.ReadSingle();
				color = Color.FromArgb(br.ReadInt32());
				istd_no = br.ReadInt32();
				istdAmount = br.ReadSingle();
				cusFactors = br.ReadString();
				levels.Clear();
				cnt = br.ReadInt32();
				for(int k=0; k<cnt; k++) {
					Level level = new Level();
					level.Read(br);
					levels.Add(level);
				}
				func.Read(br);
				break;
			}
		}
	}
	public void Write(BinaryWriter bw) {
		bw.Write(0);
		bw.Write(name);
		bw.Write(peakRetentionTimes.Count);
		for(int j=0; j<peakRetentionTimes.Count; j++)
			bw.Write(peakRetentionTimes[j]);
		bw.Write(timeWidth);
		bw.Write(color.ToArgb());
		// The internal standard is saved by list position, so the list order must be the same on
		// load as on save; one no longer in the list is saved as none.
		bw.Write(IstdNo);
		bw.Write(istdAmount);
		bw.Write(cusFactors);
		bw.Write(levels.Count);
		for(int j=0; j<levels.Count; j++)
			levels[j].Write(bw);
		func.Write(bw);
	}
}
public class Level: System.IDisposable {
	public bool manu = false;
	public bool used = true;
	public string unit = "";
	public List<OriDot> dots = new List<OriDot>();
	public float CalcuV=0;
	public float Depart = 0;
	/// <summary>
	/// Uses the transformed values, e.g. Amount 2 and Response 400 give 0.005; 0 when Response is
	/// 0.
	/// </summary>
	public float RespFactor {get {
		return Response != 0 ? Amount/Response : 0;
	}}
	public void Dispose() {}
	//one level set one FuncPt
	public FuncPt FuncPt;

	public float amount;
	public float Response {get;private set;}
	public float Amount {get;private set;}
	public int RecsNum { get {
		return dots.Count;
	}}

	/// <summary>
	/// The first non-empty unit is adopted; a later one differing after trimming and lower-casing
	/// turns the unit into "?", which then stays. unit must not be null, as Trim is called on it.
	/// </summary>
	public void AddRec(string file, string unit, float area, float height) {
		if( this.unit=="" && !string.IsNullOrEmpty(unit) )
			this.unit = unit;
		else if( this.unit.Trim().ToLower()!=unit.Trim().ToLower())
			this.unit = "?";

		OriDot dot = new OriDot(file, area, height);
		dots.Add(dot);
	}

	/// <summary>
	/// Averages absolute area and height over all records, e.g. areas 100 and -120 give 110
	/// (SqrtArea about 10.49, LgArea about 2.04); with no records Response and Amount keep their
	/// old values. Log styles give -Infinity for 0 and NaN below it.
	/// </summary>
	public void GetRespAmount(RespStyle respStyle, AmtStyle amtStyle) {
		float ave_area = 0;
		float ave_height = 0;
		if(this.RecsNum==0)	return;
		for(int i=0; i<this.RecsNum; i++) {
			ave_area += Math.Abs(dots[i].area);
			ave_height += Math.Abs(dots[i].height);
		}
		ave_area/=this.RecsNum;
		ave_height/=this.RecsNum;
		switch( respStyle ) {
			case RespStyle.Area:
				this.Response	= ave_area;
				break;
			case RespStyle.Height:
				this.Response	= ave_height;
				break;
			case RespStyle.SqrtArea:
				this.Response	= (float)Math.Sqrt(ave_area);
				break;
			case RespStyle.LnArea:
				this.Response	= (float)Math.Log(ave_area);
				break;
			case RespStyle.LgArea:
				this.Response	= (float)Math.Log10(ave_area);
				break;
		}
		switch(amtStyle) {
			case AmtStyle.Origin:
				this.Amount		= amount;
				break;
			case AmtStyle.LnOrigin:
				this.Amount		= (float)Math.Log(amount);
				break;
			case AmtStyle.LgOrigin:
				this.Amount		= (float)Math.Log10(amount);
				break;
		}
	}

	public bool Identical(Level level) {
		if( amount!=level.amount ) return false;
		else if( manu!=level.manu ) return false;
		else if( used!=level.used ) return false;
		else if( unit!=level.unit ) return false;
		else if( dots.Count!=level.dots.Count ) return false;
		else {
			for(int i=0;i<dots.Count;i++)
				if( !dots[i].Identical(level.dots[i]) ) return false;
			return true;
		}
	}

	/// <summary>
	/// Copies the saved fields and deep-copies the records; Response, Amount, CalcuV, Depart and
	/// FuncPt are not copied.
	/// </summary>
	public void From(Level level) {
		amount = level.amount;
		manu = level.manu;
		used = level.used;
		unit = level.unit;
		dots.Clear();
		for(int i=0; i<level.RecsNum; i++) {
			OriDot dot = new OriDot();
			dot.From(level.dots[i]);
			dots.Add(dot);
		}
	}

	public void Read(BinaryReader br) {
		int id = br.ReadInt32();
		switch(id) {
			case 0: {
				amount = br.ReadSingle();
				manu = br.ReadBoolean();
				used = br.ReadBoolean();
				unit = br.ReadString();
				dots.Clear();
				int cnt = br.ReadInt32();
				for(int j=0; j<cnt; j++) {
					OriDot dot = new OriDot();
					dot.Read(br);
					dots.Add(dot);
				}
				break;
			}
		}
	}
	public void Write(BinaryWriter bw) {
		bw.Write(0);
		bw.Write(amount);
		bw.Write(manu);
		bw.Write(used);
		bw.Write(unit);
		bw.Write(this.RecsNum);
		for(int j=0; j<this.RecsNum; j++)
			dots[j].Write(bw);
	}
}
public class OriDot {
	public string file = "";
	public float area;
	public float height;

	public OriDot() {}

	public OriDot(string file, float area, float height) {
		this.file = file;
		this.area = area;
		this.height = height;
	}
	public bool Identical(OriDot oriDot) {
		if( file!=oriDot.file ) return false;
		else if( area!=oriDot.area ) return false;
		else if( height!=oriDot.height ) return false;
		else return true;
	}

	public void From(OriDot oriDot) {
		file = oriDot.file;
		area = oriDot.area;
		height = oriDot.height;
	}

	public void Read(BinaryReader br) {
		int id = br.ReadInt32();
		switch(id) {
			case 0: {
				file = br.ReadString();
				area = br.ReadSingle();
				height = br.ReadSingle();
				break;
			}
		}
	}
	public void Write(BinaryWriter bw) {
		bw.Write(0);
		bw.Write(file);
		bw.Write(area);
		bw.Write(height);
	}
}
}
