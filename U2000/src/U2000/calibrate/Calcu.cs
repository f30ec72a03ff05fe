/*
 * Holds a set of calculation settings, mostly enum, int and float fields, plus a list of CusCalcu
 * entries of which the constructor makes four. Identical and From compare and copy every field,
 * walking CusCalcus by this instance's count, and Read and Write keep one binary layout tagged
 * with a leading layout id of 0.
 */
namespace U2000.calibrate {
public class Calcu {
	public CalcuCriteria Criteria = CalcuCriteria.China;
	public int WidthStyle = 1;
	public float Width0 = 15;
	public float Width1 = 45;
	public int EfficiencyStyle = 1;
	public int ResolutionStyle = 1;
	public RespStyle UncalStyle = RespStyle.Area;
	public float UncalFactor = 1;
	public bool UseAmtScale = false;
	public float AmtScaleF = 1;
	public string ScaleUnit = "";
	public float UnretainT = 1;
	public float ColumnL = 250;
	public bool HideInternal = false;
	public ResultStyle ResultStyle = ResultStyle.GroupRep;

	/// <summary>
	/// Identical, From and Read index this list directly, so the other instance needs at least this
	/// many entries, and Read needs at least as many as the saved count or it throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public System.Collections.Generic.List<U2000.analysis.CusCalcu> CusCalcus = new System.Collections.Generic.List<U2000.analysis.CusCalcu>();

	public Calcu() {
		for(int i=0; i<4; i++) CusCalcus.Add(new U2000.analysis.CusCalcu());
	}
	/// <summary>
	/// Fields are tested in declaration order and the first difference returns false; floats use
	/// ==, so a NaN field never matches, not even against itself.
	/// </summary>
	public bool Identical(Calcu calcu) {
		if( !(Criteria==calcu.Criteria) ) return false;
		else if( !(WidthStyle==calcu.WidthStyle) ) return false;
		else if( !(Width0==calcu.Width0) ) return false;
		else if( !(Width1==calcu.Width1) ) return false;
		else if( !(EfficiencyStyle==calcu.EfficiencyStyle) ) return false;
		else if( !(ResolutionStyle==calcu.ResolutionStyle) ) return false;
		else if( !(UncalStyle==calcu.UncalStyle) ) return false;
		else if( !(UncalFactor==calcu.UncalFactor) ) return false;
		else if( !(UseAmtScale==calcu.UseAmtScale) ) return false;
		else if( !(AmtScaleF==calcu.AmtScaleF) ) return false;
		else if( ScaleUnit!=calcu.ScaleUnit ) return false;
		else if( !(UnretainT==calcu.UnretainT) ) return false;
		else if( !(ColumnL==calcu.ColumnL) ) return false;
		else if( !(HideInternal==calcu.HideInternal) ) return false;
		else if( !(ResultStyle==calcu.ResultStyle) ) return false;
		else {
			for(int i=0; i<CusCalcus.Count; i++)
				if( !CusCalcus[i].Identical(calcu.CusCalcus[i]) ) return false;
			return true;
		}
	}
	/// <summary>
	/// Values are copied over, but the CusCalcu objects themselves are kept and updated in place
	/// through their own From.
	/// </summary>
	public void From(Calcu calcu) {
		Criteria = calcu.Criteria;
		WidthStyle = calcu.WidthStyle;
		Width0 = calcu.Width0;
		Width1 = calcu.Width1;
		EfficiencyStyle = calcu.EfficiencyStyle;
		ResolutionStyle = calcu.ResolutionStyle;
		UncalStyle = calcu.UncalStyle;
		UncalFactor = calcu.UncalFactor;
		UseAmtScale = calcu.UseAmtScale;
		AmtScaleF = calcu.AmtScaleF;
		ScaleUnit = calcu.ScaleUnit;
		UnretainT = calcu.UnretainT;
		ColumnL = calcu.ColumnL;
		HideInternal = calcu.HideInternal;
		ResultStyle = calcu.ResultStyle;
		for(int i=0; i<CusCalcus.Count; i++)
			CusCalcus[i].From(calcu.CusCalcus[i]);
	}

	/// <summary>
	/// Only layout id 0 is known; any other id consumes just the four-byte id and leaves every
	/// field unchanged.
	/// </summary>
	public void Read(System.IO.BinaryReader br) {
		int id = br.ReadInt32();
		switch(id) {
			case 0: {
				// Criteria and UncalStyle are saved as enum names; the name's position in
				// Enum.GetNames is cast back to the enum, and a name not found falls back to 0.
				int i = System.Array.IndexOf( System.Enum.GetNames(typeof(CalcuCriteria)), br.ReadString() );
				Criteria = (CalcuCriteria)( i>=0 ? i : 0 );
				WidthStyle = br.ReadInt32();
				Width0 = br.ReadSingle();
				Width1 = br.ReadSingle();
				EfficiencyStyle = br.ReadInt32();
				ResolutionStyle = br.ReadInt32();
				i = System.Array.IndexOf( System.Enum.GetNames(typeof(RespStyle)), br.ReadString() );
				UncalStyle = (RespStyle)( i>=0 ? i : 0 );
				UncalFactor = br.ReadSingle();
				UseAmtScale = br.ReadBoolean();
				AmtScaleF = br.ReadSingle();
				ScaleUnit = br.ReadString();
				UnretainT = br.ReadSingle();
				ColumnL = br.ReadSingle();
				HideInternal = br.ReadBoolean();
				// ResultStyle, unlike the two enums above, is stored as its number, so its enum
				// values must not be renumbered.
				ResultStyle = (ResultStyle)br.ReadInt32();
				int cnt = br.ReadInt32();
				for(int k=0; k<cnt; k++) {
					if( CusCalcus[k]==null ) CusCalcus[k] = new U2000.analysis.CusCalcu();
					CusCalcus[k].Read(br);
				}
				break;
			}
		}
	}
	public void Write(System.IO.BinaryWriter bw) {
		// The leading 0 is the layout id Read switches on; the write order below must match Read
		// field for field.
		bw.Write(0);
		bw.Write(Criteria.ToString());
		bw.Write(WidthStyle);
		bw.Write(Width0);
		bw.Write(Width1);
		bw.Write(EfficiencyStyle);
		bw.Write(ResolutionStyle);
		bw.Write(UncalStyle.ToString());
		bw.Write(UncalFactor);
		bw.Write(UseAmtScale);
		bw.Write(AmtScaleF);
		bw.Write(ScaleUnit);
		bw.Write(UnretainT);
		bw.Write(ColumnL);
		bw.Write(HideInternal);
		bw.Write((int)ResultStyle);

		bw.Write(CusCalcus.Count);
		for(int k=0; k<CusCalcus.Count; k++)
			CusCalcus[k].Write(bw);
	}

}
}
