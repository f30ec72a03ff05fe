/*
 * Reads and writes a chromatography result in netCDF form by binding file entries to same-named
 * fields of this class. Load lets the base class parse the file into gDimArr, gAttrArr and
 * gVarArr, then copies dimensions, global attributes and variables, with each variable's own
 * attributes, into the fields through read. Save goes the other way: it sets the two count
 * dimensions from the signal and peak arrays, then writes dimensions, variables and attributes
 * into those same arrays, updating existing entries by name, before the base class writes the
 * file. Fields keep their defaults for any entry the file lacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.data
{
    /// <summary>
    /// Maps netCDF dimensions, attributes and variables onto public fields by name through
    /// reflection, so a field must be named exactly like the file entry to be read or written.
    /// </summary>
    public class CdfDataFile : aia, IDisposable
    {
        /// <summary>
        /// Lengths of the fixed-width string dimensions used by the peak text variables.
        /// </summary>
        public UInt32 _2_byte_string = 2;
        public UInt32 _32_byte_string = 32;
        /// <summary>
        /// Set from the file on load and recomputed from ordinate_values and peak_retention_time on
        /// save.
        /// </summary>
        public UInt32 point_number = 0;
        public UInt32 peak_number = 0;

        public string dataset_completeness = "C1+C2";
        /// <summary>
        /// Built by appending ".0" to the inherited version.
        /// </summary>
        public string aia_template_revision = version + ".0";
        public string netcdf_revision = "2.0";
        public string languages = "English";
        public string dataset_origin = "N2000+";
        public string dataset_owner = "Administrator";
        public string experiment_title = "Sample";
        /// <summary>
        /// These two are written as float attributes; on load a value stored as text is parsed,
        /// giving NaN when that fails.
        /// </summary>
        public float sample_amount = 1;
        public float sample_injection_volume = 10;
        public string sample_id_comments = "sample id";
        public string detection_method_name = "(Default).mtd";
        public string detector_name = "UV detecter";
        public string detection_method_comments = "254 nm";
        public string injection_date_time_stamp = "20021024101010-0001";
        public string detector_unit = "mV";
        public string retention_unit = "seconds";
        public string separation_experiment_type = "HPLC/GC";
        public string operator_name = "Administrator";
        public string peak_amount_unit = "-";

        /// <summary>
        /// Written as scalar variables; load fills them from the file's float data or from float
        /// text.
        /// </summary>
        public float detector_maximum_value = 0;
        public float detector_minimum_value = 0;
        public float actual_run_time_length = 0;
        public float actual_delay_time = 0;
        public float actual_sampling_interval = 0.05f;
        /// <summary>
        /// The sampled signal; read fills it from the float data and never checks the stored type.
        /// </summary>
        public List<float> ordinate_values = new List<float>();

        public string uniform_sampling_flag = "Y";
        /// <summary>
        /// Peak text is held as one string, written against the peak_number dimension and a
        /// string-width dimension.
        /// </summary>
        public string peak_name = "";
        public string peak_start_detection_code = "";
        public string peak_stop_detection_code = "";
        /// <summary>
        /// One element per peak; peak_retention_time sets peak_number on save, and the other peak
        /// arrays are written against that same count.
        /// </summary>
        public float[] peak_retention_time = new float[0];
        public float[] peak_start_time = new float[0];
        public float[] peak_end_time = new float[0];
        public float[] peak_width = new float[0];
        public float[] peak_area = new float[0];
        public float[] peak_height = new float[0];
        public float[] peak_amount = new float[0];
        public float[] baseline_start_time = new float[0];
        public float[] baseline_start_value = new float[0];
        public float[] baseline_stop_time = new float[0];
        public float[] baseline_stop_value = new float[0];

        /// <summary>
        /// A false result from the attribute pass still returns true and skips the variables, so
        /// the caller sees a loaded file whose variable fields keep their defaults.
        /// </summary>
        public override bool Load(string file,bool silence)
        {
            // A failed parse by the base class stops here, before any field is touched.
            if (!base.Load(file,silence))
            {
                return false;
            }

            // gDimArr, gAttrArr and gVarArr are filled by the base Load and reused by Save, so
            // loading and then saving updates the loaded entries instead of adding new ones.
            DimArr.Dim[] dims = gDimArr.dims;
            foreach (DimArr.Dim dim in dims)
                ReadDimension(dim);

            if (!ReadAttributes())
            {
                return true;
            }

            ReadVariables();
            return true;
        }

        protected virtual void ReadDimension(DimArr.Dim dim)
        {
            // Names come from the byte array through gbl.Str and must match a field name exactly.
            string name = gbl.Str(dim.name);

            // Only public instance fields match; a dimension with no field of that name is
            // ignored.
            FieldInfo field = GetType().GetField(name);
            if (field == null)
            {
                return;
            }
            // The length is stored as is, so a matching field must accept the type of the
            // dimension length or SetValue throws.
            field.SetValue(this, dim.dimLength);
        }

        protected virtual bool ReadAttributes()
        {
            AttrArr.Attr[] attrs = gAttrArr.attrs;
            foreach (AttrArr.Attr attr in attrs)
            {
                if (!ReadAttribute(attr))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool ReadAttribute(AttrArr.Attr attr)
        {
            read(attr.name, attr.data);
            // Always reports success, whatever read returns, so an unknown or empty attribute
            // never stops the pass.
            return true;
        }
        
        protected virtual void ReadVariables()
        {
            VarArr.Var[] vars = gVarArr.vars;
            // Each variable is read on its own; a failed read of one does not stop the others.
            foreach (VarArr.Var var in vars)
                ReadVariable(var);
        }

        protected virtual void ReadVariable(VarArr.Var var)
        {
            // The variable's data and then each of its own attributes are bound by name, so
            // uniform_sampling_flag, saved as an attribute of ordinate_values, lands in its own
            // field.
            read(var.name, var.data);

            AttrArr.Attr[] attrs = var.spAttrArr.attrs;
            foreach (AttrArr.Attr attr in attrs)
            {
                read(attr.name, attr.data);
            }
        }

        /// <summary>
        /// Binds one named value to a field according to the field's declared type, and returns
        /// true whenever a branch for that type was taken, even if no value was set.
        /// </summary>
        protected virtual bool read(byte[] name, DataArr data)
        {
            string fieldName = gbl.Str(name);

            try
            {
                FieldInfo field = GetType().GetField(fieldName);
                // Names starting with "N2000+" may also bind to non-public fields; all other names
                // bind to public fields only.
                if (field == null && fieldName.StartsWith("N2000+"))
                    field = GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                // Unknown names and empty data both return false without a message.
                if (field == null || data.ElemsNum == 0)
                {
                    return false;
                }

                int i;
                // ordinate_values is a list: it is emptied first, so loading again replaces the signal.
                if (fieldName == "ordinate_values")
                {
                    ordinate_values.Clear();
                    // Reads data.floats without checking nc_type.
                    for (i = 0; i < data.floats.Length; i++)
                        ordinate_values.Add(data.floats[i]);
                    return true;
                }

                if (field.FieldType.IsArray)
                {
                    // Each typed branch returns true even when the netCDF type does not match,
                    // leaving the field unchanged and showing no message.
                    if (field.FieldType == typeof(bool[])) 
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_BYTE:
                                // Example: bytes 0, 1 and 7 become false, true and true.
                                bool[] values = new bool[data.ElemsNum];
                                for (i = 0; i < values.Length; i++)
                                    values[i] = data.bytes[i] == 0 ? false : true;
                                field.SetValue(this, values);
                                break;
                        }
                        return true;
                    }
                    if (field.FieldType == typeof(byte[]))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_BYTE:
                                field.SetValue(this, data.bytes);
                                break;
                        }
                        return true;
                    }
                    if (field.FieldType == typeof(int[]))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_INT:
                                field.SetValue(this, data.ints);
                                break;
                        }
                        return true;
                    }
                    if (field.FieldType == typeof(float[]))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_FLOAT:
                                field.SetValue(this, data.floats);
                                break;
                        }
                        return true;
                    }
                }
                else
                {
                    if (field.FieldType == typeof(string))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_CHAR:
                                // Fixed-width char data is padded with NULs, which are trimmed
                                // here so comparisons work on the text.
                                field.SetValue(this, gbl.Str(data.bytes).TrimEnd(new[] {'\0'} ));
                                break;
                        }
                        return true;
                    }
                    if (field.FieldType == typeof(bool))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_BYTE:
                                // Only the first byte is used, and any nonzero value is true.
                                field.SetValue(this, data.bytes[0] == 0 ? false : true);
                                break;
                        }
                        return true;
                    }
                    if (field.FieldType == typeof(float))
                    {
                        switch (data.nc_type)
                        {
                            case NC_Type.NC_FLOAT:
                                // Only the first element is kept for a scalar field.
                                field.SetValue(this, data.floats[0]);
                                break;
                            case NC_Type.NC_CHAR:
                                // A float stored as text becomes NaN when it cannot be parsed,
                                // rather than failing the read.
                                string text = Encoding.ASCII.GetString(data.bytes).Replace("\0", "").Trim();
                                float value;
                                if (!float.TryParse(text, out value))
                                    value = float.NaN;
                                field.SetValue(this, value);
                                break;
                        }
                        return true;
                    }
                }

                // Reached only for field types with no branch above, such as int or uint scalars.
                gbl.MsgE("CDF", txts.U2000.ParseFail + fieldName);
                return false;
            }
            catch(Exception ex)
            {
                // Any exception during the bind, such as one from SetValue, is reported with the
                // field name and counts as a failed read.
                gbl.MsgE("CDF", txts.U2000.ParseFail + fieldName + "\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Dimensions go first because variables are created against named dimensions in gDimArr.
        /// </summary>
        public override bool Save(ref string file)
        {
            WriteDimensions();
            WriteVariables();
            // Global attributes are written last and take no dimension names.
            WriteAttributes();
            return base.Save(ref file);
        }

        protected virtual void  WriteDimensions()
        {
            // Example: 1200 signal points and 3 retention times give point_number 1200 and
            // peak_number 3, replacing whatever was loaded.
            point_number = (uint)ordinate_values.Count;
            peak_number = (uint)peak_retention_time.Length;
            // The string widths come from their fields, so a loaded file keeps its own widths when
            // it is saved.
            DimsCheckAppend("_2_byte_string", _2_byte_string);
            DimsCheckAppend("_32_byte_string", _32_byte_string);   
            DimsCheckAppend("point_number", point_number);
            DimsCheckAppend("peak_number", peak_number);
        }

        /// <summary>
        /// Updates an existing dimension in place, so names stay unique across repeated saves.
        /// </summary>
        private void DimsCheckAppend(string name, uint value)
        {
            for (int i = 0; i < gDimArr.dims.Length; i++)
            {
                if (gDimArr.dims[i].Name == name)
                {
                    gDimArr.dims[i].dimLength = value;
                    return;
                }
            }
            gDimArr.AddDim(name, value);
        }

        public virtual void WriteAttributes()
        {
            // Each attribute is written from its field under the same name Load binds it by, so a
            // load followed by a save keeps every value listed here.
            AttrsCheckAppend("dataset_completeness", dataset_completeness);
            AttrsCheckAppend("aia_template_revision", aia_template_revision);
            AttrsCheckAppend("netcdf_revision", netcdf_revision);
            AttrsCheckAppend("languages", languages);
            AttrsCheckAppend("dataset_origin", dataset_origin);
            AttrsCheckAppend("dataset_owner", dataset_owner);
            AttrsCheckAppend("experiment_title", experiment_title);
            // These two floats are written as floats; the other values listed here are strings.
            AttrsCheckAppend("sample_amount", sample_amount);
            AttrsCheckAppend("sample_injection_volume", sample_injection_volume);
            AttrsCheckAppend("sample_id_comments", sample_id_comments);
            AttrsCheckAppend("detection_method_name", detection_method_name);
            AttrsCheckAppend("detector_name", detector_name);
            AttrsCheckAppend("detection_method_comments", detection_method_comments);
            AttrsCheckAppend("injection_date_time_stamp", injection_date_time_stamp);
            AttrsCheckAppend("detector_unit", detector_unit);
            AttrsCheckAppend("retention_unit", retention_unit);
            AttrsCheckAppend("separation_experiment_type", separation_experiment_type);
            AttrsCheckAppend("operator_name", operator_name);
            AttrsCheckAppend("peak_amount_unit", peak_amount_unit);
        }

        /// <summary>
        /// Updates or adds one global attribute; the name is compared exactly and case-sensitively
        /// by string equality.
        /// </summary>
        protected void AttrsCheckAppend(string name, object value)
        {
            for (int i = 0; i < gAttrArr.attrs.Length; i++)
            {
                if (gAttrArr.attrs[i].Name == name)
                {
                    // An existing attribute gets the new value in place and keeps its slot.
                    gAttrArr.attrs[i].data.SetValue(name, value);
                    return;
                }
            }
            // Only a name that was not found above creates a new attribute, so each name appears
            // once.
            gAttrArr.AddAttr(name, value);
        }

        protected virtual void WriteVariables()
        {
            // These five are passed with no dimension names, so each is created as a scalar
            // variable.
            VarsCheckAppend("detector_maximum_value", detector_maximum_value);
            VarsCheckAppend("detector_minimum_value", detector_minimum_value);
            VarsCheckAppend("actual_run_time_length", actual_run_time_length);
            VarsCheckAppend("actual_sampling_interval", actual_sampling_interval);
            VarsCheckAppend("actual_delay_time", actual_delay_time);

            AttrArr attrs;
            // Its attribute list is cleared and rebuilt on each save, so uniform_sampling_flag is
            // its only attribute.
            attrs = VarsCheckAppend("ordinate_values", ordinate_values.ToArray(), "point_number");
            attrs.Clear();
            // Written from the field on every save, so the flag read on load is saved back.
            attrs.AddAttr("uniform_sampling_flag", uniform_sampling_flag);

            // The peak strings use peak_number by a fixed-width string dimension; point_number
            // and peak_number are taken from the signal and peak_retention_time.
            VarsCheckAppend("peak_name", peak_name, "peak_number", "_32_byte_string");
            VarsCheckAppend("peak_start_detection_code", peak_start_detection_code, "peak_number", "_2_byte_string");
            VarsCheckAppend("peak_stop_detection_code", peak_stop_detection_code, "peak_number", "_2_byte_string");
            // The float arrays are written at their current lengths against peak_number, which
            // WriteDimensions set from peak_retention_time.
            VarsCheckAppend("peak_retention_time", peak_retention_time, "peak_number");
            VarsCheckAppend("peak_start_time", peak_start_time, "peak_number");
            VarsCheckAppend("peak_end_time", peak_end_time, "peak_number");
            VarsCheckAppend("peak_width", peak_width, "peak_number");
            VarsCheckAppend("peak_area", peak_area, "peak_number");
            VarsCheckAppend("peak_height", peak_height, "peak_number");
            VarsCheckAppend("peak_amount", peak_amount, "peak_number");
            VarsCheckAppend("baseline_start_time", baseline_start_time, "peak_number");
            VarsCheckAppend("baseline_start_value", baseline_start_value, "peak_number");
            VarsCheckAppend("baseline_stop_time", baseline_stop_time, "peak_number");
            VarsCheckAppend("baseline_stop_value", baseline_stop_value, "peak_number");
        }

        /// <summary>
        /// Null values are skipped and return null; the ordinate_values call above depends on never
        /// passing null, since it uses the result directly.
        /// </summary>
        private AttrArr VarsCheckAppend(string name, object value, params string[] dims)
        {
            if (value == null)
            {
                return null;
            }

            // An existing variable keeps its dimensions and only gets new data.
            for (int i = 0; i < gVarArr.vars.Length; i++)
            {
                if (gVarArr.vars[i].Name == name)
                {
                    gVarArr.vars[i].data.SetValue(name, value);
                    return gVarArr.vars[i].spAttrArr;
                }
            }

            VarArr.Var var;
            // With no dimension names the variable is added with a null dimension list; otherwise
            // each name is looked up in gDimArr, which WriteDimensions has already filled.
            if (dims.Length == 0)
                var = gVarArr.AddVar(name, null);
            else
                var = gVarArr.AddVar(name, gDimArr, dims);
            // Sets the name that the lookup above compares, so the next save updates this variable
            // instead of adding another.
            var.Name = name;
            var.data.SetValue(name, value);
            // Returns the variable's attribute list so the caller can add attributes, as
            // WriteVariables does for ordinate_values.
            return var.spAttrArr;
        }

        /// <summary>
        /// Unlike VarsCheckAppend, leaves an existing variable untouched instead of overwriting its
        /// data.
        /// </summary>
        protected void VarsAppendInt(string name, List<int> list)
        {
            for (int i = 0; i < gVarArr.vars.Length; i++)
            {
                if (gVarArr.vars[i].Name == name)
                {
                    return;
                }
            }
            // Passes no dimension names, so the list is added with a null dimension list.
            VarsCheckAppend(name, list.ToArray());
        }

        protected void VarsAppendFloat(string name, List<float> list)
        {
            for (int i = 0; i < gVarArr.vars.Length; i++)
            {
                if (gVarArr.vars[i].Name == name)
                {
                    return;
                }
            }
            // Same as VarsAppendInt but for float lists; an existing variable of that name keeps
            // its old data.
            VarsCheckAppend(name, list.ToArray());
        }

        #region IDisposable 成员

        /// <summary>
        /// Holds nothing to release; the empty body lets the file be used in a using block.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
