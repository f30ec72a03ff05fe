/*
 * Runs the analysis of one chromatogram and turns its peaks into results. Analysis smooths the
 * background signal and hands the signal to the analyse object, and Manual_Execute replays the
 * stored manual integration commands on peaks rebuilt from the automatic ones. PrepareRltPeaks
 * links each peak to a compound and chooses the result rows. Calculate sets amounts and widths
 * using those compound links, and Make turns the rows in RltPeaks into percentages and group
 * totals. ExportTXT writes the raw signal and the result peaks to a text file, and GetNoiseDrift
 * formats the window's noise and drift for display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.data
{
    /// <summary>
    /// Holds one run's signal, analysis state, compound table and result peaks.
    /// </summary>
    public class ChromatogramData : CdfDataFile
    {
        /// <summary>
        /// Full path of the run's file; ExportTXT builds the text file name from it.
        /// </summary>
        public string fullname;
        public string path;
        public string fName;
        public string name;

        public string ext = "";
        /// <summary>
        /// GetNoiseDrift returns an empty string when this is 1.
        /// </summary>
        public int state = 0;
        public Background background;

        /// <summary>
        /// Holds the peak lists (mpeaks, groups), the integration window and the manual commands
        /// that the methods below work on.
        /// </summary>
        public analyse analyse = new analyse();

        /// <summary>
        /// Compound table; PrepareRltPeaks matches peaks to it by apex time, and Calculate takes
        /// its response and amount styles.
        /// </summary>
        public CompoundList cmpds = new CompoundList();
        public Calcu calcu = new Calcu();
        /// <summary>
        /// Rows of the result table, filled by PrepareRltPeaks and read by Make and ExportTXT.
        /// </summary>
        public List<peak> RltPeaks = new List<peak>();

        /// <summary>分析</summary>
        public bool Analysis(bool init, bool finish)
        {
            // Subclasses load their parameters in ParasFromMethod before the run, and a full
            // analysis, never smoothing only, is requested.
            ParasFromMethod();
            return analysis(init, false, finish);
        }

        /// <summary>
        /// Does nothing here; overrides set up parameters before Analysis runs.
        /// </summary>
        public virtual void ParasFromMethod()
        {
        }

        /// <summary>分析</summary>
        protected bool analysis(bool init, bool only_smooth, bool finish)
        {
            // With init false, the smoothing and analyse.Init are skipped and only
            // analyse.Analysis runs.
            if (init)
            {
                if (background != null)
                {
                    // Moving average of width Argument.filter; the first filter points are copied
                    // unsmoothed. Example with filter 3: point 5 is (v3+v4+v5)/3.
                    List<float> smooth = background.smooth;
                    // The smoothed list is rebuilt from scratch and gains one value per raw point,
                    // so it always ends up as long as the raw values.
                    smooth.Clear();
                    float sum = 0;
                    List<float> ordinate_values = background.ordinate_values;
                    for (int n = 0; n < ordinate_values.Count; n++)
                    {
                        // Every 10000 points the running sum is rebuilt from the raw values, which
                        // keeps float rounding from adding up over long runs.
                        if (n % 10000 == 0)
                        {
                            sum = 0;
                            for (int i = 1; i <= Argument.filter; i++)
                            {
                                if (n - i < 0)
                                    break;
                                sum += ordinate_values[n - i];
                            }
                        }
                        sum += ordinate_values[n];
                        if (n < Argument.filter)
                        {
                            smooth.Add(ordinate_values[n]);
                        }
                        else
                        {
                            // Drops the point that just left the window, so sum covers the last
                            // filter points ending at n.
                            sum -= ordinate_values[n - Argument.filter];
                            smooth.Add(sum / Argument.filter);
                        }
                    }
                }
                // If Init fails, the run falls back to smoothing only and the finish step is
                // skipped.
                if (!analyse.Init(only_smooth))
                {
                    only_smooth = true;
                }
            }

            // This passes the inherited ordinate_values, not the background list smoothed above,
            // whose local name is out of scope here.
            analyse.Analysis(background, ordinate_values, only_smooth);
            if (!only_smooth && finish)
            {
                analyse.OpenFileFinish(true);
            }
            // Always true; a failed Init shows only as the switch to smoothing only.
            return true;
        }

        public virtual void Manual_Execute()
        {
            // The noise and drift text is taken once, before any command changes the peaks.
            sNoiseDrift = GetNoiseDrift();
            // Each failing command is removed and the whole pass is started again from freshly
            // rebuilt peaks, so the loop ends once every command runs or none are left.
            while (true)
            {
                // Each pass starts from peaks rebuilt from the automatic ones, with groups and
                // added and removed peaks cleared, so commands are replayed from scratch rather
                // than on top of an earlier pass.
                analyse.mpeaks_from_jpeaks();
                analyse.groups.Clear();
                analyse.addedPeaks.Clear();
                analyse.removedPeaks.Clear();
                List<ManuCommand> manuCommands = analyse.Integral.ManuCommands;
                if (manuCommands.Count == 0)
                {
                    return;
                }
                if (!gbl.General)
                {
                    // Without gbl.General, the first non-Group command is marked NoLock and
                    // nothing is executed.
                    for (int i = 0; i < manuCommands.Count; i++)
                    {
                        if (manuCommands[i].style != ManualStyle.Group)
                        {
                            manuCommands[i].result = txts.U2000.NoLock;
                            break;
                        }
                    }
                }
                else
                {
                    // If the frequency cannot be written, the method returns with no command run
                    // and group names unchanged.
                    if (gbl.General && !gbl.ETWriteFreq60(analyse.Freq60))
                    {
                        return;
                    }

                    bool restart = false;
                    int index = 0;
                    while (index < manuCommands.Count)
                    {
                        if (!analyse.Execute(manuCommands[index], detector_unit))
                        {
                            // manuCommands is the stored list itself, so a failing command is
                            // deleted for good and is not tried on later calls either.
                            manuCommands.RemoveAt(index);
                            restart = true;
                            break;
                        }
                        index++;
                    }
                    if (restart)
                        continue;

                    // Reached only after every remaining command succeeded in the same pass.
                    for (int i = 0; i < analyse.mpeaks.Count; i++)
                    {
                        peak peak = analyse.mpeaks[i];
                        string groupName = "";
                        // Builds a "{a,b}" label from every group containing the peak; peaks in no
                        // group get an empty string.
                        for (int n = 0; n < analyse.groups.Count; n++)
                        {
                            Group group = analyse.groups[n];
                            if (group.peaks.IndexOf(peak) >= 0)
                                groupName += group.name + ",";
                        }
                        if (groupName.EndsWith(","))
                            groupName = groupName.Remove(groupName.Length - 1);
                        if (!string.IsNullOrEmpty(groupName))
                            groupName = '{' + groupName + '}';
                        peak.GroupName = groupName;
                    }
                }
                // Leaves the outer loop after one full pass, or after marking NoLock.
                break;
            }
        }

        public virtual void PrepareRltPeaks()
        {
            for (int i = 0; i < analyse.mpeaks.Count; i++)
            {
                // Every peak is matched to a compound again by its apex time, so links from an
                // earlier call are replaced.
                using (peak peak = analyse.mpeaks[i])
                {
                    peak.cmpd = cmpds.FindCompound(peak.PeakPoint.X);
                }
            }
            // Cleared after matching, so the rows reflect the current peaks and compound table.
            RltPeaks.Clear();
            // OnlyTargeted lists compounds instead of detected peaks; GroupRep keeps all peaks,
            // other styles keep identified peaks only.
            if (calcu.ResultStyle != ResultStyle.OnlyTargeted)
            {
                for (int i = 0; i < analyse.mpeaks.Count; i++)
                {
                    using (peak peak = analyse.mpeaks[i])
                    {
                        if (calcu.HideInternal && peak.IsOtherISTD)
                        {
                            continue;
                        }

                        if (calcu.ResultStyle == ResultStyle.GroupRep)
                        {
                            RltPeaks.Add(peak);
                        }
                        else if (peak.cmpd != null)
                        {
                            RltPeaks.Add(peak);
                        }
                    }
                }
            }
            if (calcu.ResultStyle == ResultStyle.OnlyTargeted)
            {
                for (int i = 0; i < cmpds.List.Count; i++)
                {
                    Compound cmpd = cmpds.List[i];
                    // One row per compound, in table order, whether or not a peak was found for
                    // it.
                    peak peak = analyse.RetPeak(cmpd);
                    if (peak == null)
                    {
                        // A compound with no matching peak still gets a placeholder row at its
                        // expected retention time.
                        peak = analyse.NewPeak(true);
                        peak.cmpd = cmpd;
                        peak.PeakPoint.X = cmpd.PeakRT;
                    }
                    // The empty branch skips the row, using the same test as for detected peaks.
                    if (calcu.HideInternal && peak.IsOtherISTD)
                    {
                    }
                    else
                    {
                        RltPeaks.Add(peak);
                    }
                }
            }
        }

        public virtual void Calculate()
        {
            // Works on all peaks in analyse.mpeaks, not only on RltPeaks, and relies on the
            // compound links set by PrepareRltPeaks.
            for (int i = 0; i < analyse.mpeaks.Count; i++)
            {
                using (peak peak = analyse.mpeaks[i])
                {
                    if (peak.cmpd != null)
                    {
                        // Identified peaks are quantified from their compound, using the table's
                        // response and amount styles.
                        peak.CalcuAmount(cmpds.RespStyle, cmpds.AmtStyle);
                    }
                    else
                    {
                        // Unidentified peaks get a raw response as their amount. Example: SqrtArea
                        // with area -16 gives 4, which is then multiplied by UncalFactor.
                        switch (calcu.UncalStyle)
                        {
                            case RespStyle.Area:
                                peak.amount = Math.Abs(peak.area);
                                break;
                            case RespStyle.Height:
                                peak.amount = Math.Abs(peak.height);
                                break;
                            case RespStyle.SqrtArea:
                                peak.amount = (float)Math.Sqrt(Math.Abs(peak.area));
                                break;
                            case RespStyle.LnArea:
                                // Log styles give -Infinity for zero area, and the result is then
                                // scaled by UncalFactor.
                                peak.amount = (float)Math.Log(Math.Abs(peak.area));
                                break;
                            case RespStyle.LgArea:
                                peak.amount = (float)Math.Log10(Math.Abs(peak.area));
                                break;
                            default:
                                // An unknown style throws, which ends the loop and leaves the
                                // remaining peaks unprocessed.
                                throw new Exception("未知RespStyle");
                        }
                        peak.amount *= calcu.UncalFactor;
                    }

                    //含量折算
                    if (calcu.UseAmtScale)
                        peak.amount *= calcu.AmtScaleF;

                    // Width settings are copied onto each peak before WidthAndPerform, which gets
                    // the efficiency and resolution styles, the unretained time and the column
                    // length.
                    peak.WidthStyle = calcu.WidthStyle;
                    peak.Width0 = calcu.Width0;
                    peak.Width1 = calcu.Width1;
                    peak.WidthAndPerform(calcu.EfficiencyStyle, calcu.ResolutionStyle, calcu.UnretainT, calcu.ColumnL);
                }
            }
        }

        public virtual void Make(bool with_neg)
        {
            // Custom calculations stop at the first peak whose CalcuCus returns false.
            bool cusGoesOn = true;
            // Runs over every row, including negative peaks that the sums below may leave out.
            for (int k = 0; k < RltPeaks.Count; k++)
                if (cusGoesOn)
                    cusGoesOn = RltPeaks[k].CalcuCus(calcu.CusCalcus);

            float heightSum = 0, areaSum = 0, amountSum = 0;

            // The sums use absolute values. Example: with with_neg, areas 30 and -10 give areaSum
            // 40, so areaPer is 75 and 25.
            for (int k = 0; k < RltPeaks.Count; k++)
            {
                using (peak peak = RltPeaks[k])
                    if (peak.Positive || with_neg && !peak.Positive)
                    {
                        heightSum += Math.Abs(peak.height);
                        areaSum += Math.Abs(peak.area);
                        float amtAbs = Math.Abs(peak.amount);
                        // NaN amounts are left out of the sum, but those peaks still get a NaN
                        // percentage below.
                        if (!float.IsNaN(amtAbs))
                            amountSum += amtAbs;
                    }
            }

            for (int k = 0; k < RltPeaks.Count; k++)
            {
                using (peak peak = RltPeaks[k])
                    if (peak.Positive || with_neg && !peak.Positive)
                    {
                        // A zero sum, as with no counted peaks, gives NaN or Infinity percentages.
                        peak.heightPer = Math.Abs(peak.height) * 100 / heightSum;
                        peak.areaPer = Math.Abs(peak.area) * 100 / areaSum;
                        // amountPer keeps the sign of amount while the denominator sums absolute
                        // values.
                        peak.amountPer = peak.amount * 100 / amountSum;
                    }
                    else
                    {
                        // Peaks left out of the sums get NaN for all three percentages.
                        peak.amountPer = peak.areaPer = peak.heightPer = float.NaN;
                    }
            }

            // Each group gets a snapshot array of the result rows.
            for (int i = 0; i < analyse.groups.Count; i++)
                analyse.groups[i].Calculate(RltPeaks.ToArray());
        }

        public void ExportTXT()
        {
            // The text file goes next to the source, with .TXT added to the full name, so run.cdf
            // becomes run.cdf.TXT; the path is shown in a message box before writing.
            FileInfo info = new FileInfo(fullname);
            string txtName = info.DirectoryName + "\\" + info.Name + ".TXT";
            MessageBox.Show(txtName);
            ExportTXT(txtName);
        }

        public void ExportTXT(string fName)
        {
            // Overwrites any existing file and writes UTF-8.
            using (StreamWriter writer = new StreamWriter(fName, false, Encoding.UTF8))
            {
                writer.WriteLine("Data length:          " + ordinate_values.Count);
                writer.WriteLine("Time(min)    Intensity(mV)");
                for (int i=0; i<ordinate_values.Count; i++)
                {
                    // Time in minutes is the point index divided by Freq60, the points per minute.
                    string time = (i/analyse.Freq60).ToString("0.0000").PadLeft(9);
                    string intensity = ordinate_values[i].ToString("0.0000").PadLeft(9);
                    writer.WriteLine(time + "         " + intensity);
                }
                // The peak table follows the signal: peak number from 1, retention time, height
                // and area.
                string line = "峰序     保留时间[min]       峰高      峰面积";
                writer.WriteLine(line);
                // sep is a tab followed by 14 spaces, produced from a NaN value padded to 12.
                string sep = Column(true, float.NaN, 12);
                for (int j = 0; j < RltPeaks.Count; j++)
                {
                    peak result = RltPeaks[j];
                    // The last column has width 0, so it is not padded.
                    line = Column(false, j + 1, 12) + sep + Column(false, result.PeakPoint.X, 12) + sep + Column(false, result.height, 12) + sep + Column(false, result.area, 0);
                    writer.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Example: -1.5 with width 12 gives "-" plus "1.5" padded to 12 characters plus " "; with
        /// tab true, a tab comes first.
        /// </summary>
        private string Column(bool tab, float value, int w)
        {
            string prefix = tab ? "\t" : "";
            string digits = " ";
            if (!float.IsNaN(value))
                digits = value.ToString();
            // The sign goes in its own column so digits line up whether the value is negative or
            // not.
            string sign = digits.StartsWith("-") ? "-" : " ";
            if (digits.StartsWith("-"))
                digits = digits.Remove(0, 1);
            if (w > 0)
            {
                digits = digits.PadRight(w, ' ');
            }
            return prefix + sign + digits + " ";
        }

        string _sNoiseDrift;
        public string sNoiseDrift
        {
            get { return _sNoiseDrift; }
            // Set only by Manual_Execute, through GetNoiseDrift.
            private set { _sNoiseDrift = value; }
        }

        float _Noise;
        public float Noise
        {
            get { return _Noise; }
            set { _Noise = value; }
        }

        float _Drift;
        public float Drift
        {
            get { return _Drift; }
            set { _Drift = value; }
        }

        private string GetNoiseDrift()
        {
            if (state == 1)
                return "";
            try
            {
                Window window = analyse.window;
                if (window == null)
                    return "";
                string text = txts.U2000.Noise + ": ";
                // Noise is stored on the object as well as formatted, both in detector units.
                this.Noise = window.Noise;
                text += analyse.sigvalue(this.Noise, detector_unit);
                text += ",  " + txts.U2000.Drift + ": ";
                // Without base points the text ends after the drift label, and Drift keeps its
                // previous value.
                if (window.BaseDot == null)
                    return text;
                Drift = window.BaseDot.value - window.BaseDot0.value;
                // Drift per hour: the point difference over Freq60 gives minutes, and dividing by
                // 60 gives hours. Example: 1200 points at Freq60 1200 is 1/60 hr.
                Drift /= (window.BaseDot.n - window.BaseDot0.n) / analyse.Freq60 / 60;
                text += analyse.sigvalue(Drift, detector_unit) + "/hr";
                return text;
            }
            catch
            {
                return "?";
            }
        }

        /// <summary>
        /// Returns null when there are no peaks; on equal distance the earlier peak wins.
        /// </summary>
        public peak FindNearest(float retain_time)
        {
            // Starts at float.MaxValue, so the first peak with a finite distance always replaces
            // it.
            float distance = float.MaxValue;
            peak result = null;
            for (int index = 0; index < analyse.mpeaks.Count; index++)
            {
                using (peak peak = analyse.mpeaks[index])
                {
                    float t = Math.Abs(retain_time - peak.PeakPoint.X);
                    if (t < distance)
                    {
                        distance = t;
                        result = peak;
                    }
                }
            }
            return result;
        }
    }
}
