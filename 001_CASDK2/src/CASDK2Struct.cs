using System;

namespace CASDK2
{
    /// <summary>
    /// Plain container for one probe's result values; fields have no defaults, so every number
    /// reads 0 until the native side fills it.
    /// </summary>
    public class CASDK2CommonMeasData
    {
        /** Probe No. */
        public int probeNo;
        /** Measurement value (x) */
        public double sx;
        /** Measurement value (y) */
        public double sy;
        /** Measurement value (Lv) */
        public double lv;
        /** Measurement value (Lvfl) */
        public double lvfl;
        /** Measurement value (Tcp) */
        public double tcp;
        /** Measurement value (Duv) */
        public double duv;
        /** Measurement value (u') */
        public double u;
        /** Measurement value (v') */
        public double v;
        /** Measurement value (X) */
        public double X;
        /** Measurement value (Y) */
        public double Y;
        /** Measurement value (Z) */
        public double Z;
        /** Measurement value (λd) */
        public double ld;
        /** Measurement value (Pe) */
        public double pe;
        /** Measurement value (dT) */
        public double dT;
        /** Measurement value (Flicker) */
        public double flickerVal;
    }

    /// <summary>
    /// Full result record for one measurement. The constructor pre-sizes every string and nested
    /// object so that a fill step can write into them without null checks.
    /// </summary>
    public class CASDK2MeasData
    {
        /** Measurement date and time */
        public CASDK2Date date;
        /** Measurement speed */
        public int measSpeed;
        /** Measurement frequency setting (internal) */
        public int measFreqMode;
        /** Measurement frequency value (internal, Hz) */
        public double intMeasFreq;
        /** Measurement frequency value (external, Hz) */
        public double extMeasFreq;
        /** Manual measurement time */
        public double manualMeasTime;
        /** Trigger mode */
        public int triggerMode;
        /** Measured data */
        public CASDK2CommonMeasData data;
        /** JEITA Flicker */
        public double jeitaFlickerVal;
        /** JEITA Flicker Freq */
        public double jeitaFlickerFreq;
        /** Calibrated channel */
        public string calibCH;
        /** Calibrated channel ID */
        public string calibCHId;
        /** Calibration type */
        public int calibType;
        /** Model name */
        public string modelName;
        /** Probe Serial No */
        public string serialNo;

        /// <summary>
        /// Each string is padded with spaces to a fixed width. The widths look like a text length
        /// plus one slot, as a terminated native buffer would have. For example, 17 spaces for the
        /// model name leaves room for 16 characters plus the terminator. Shortening a width could
        /// truncate what gets copied in.
        /// </summary>
        public CASDK2MeasData()
        {
            calibCH = new string(' ', 3 );
            modelName = new string(' ', 17 );
            serialNo = new string(' ', 9 );
            // Nested objects are created here so that reading data.lv or date on a fresh instance
            // never meets null.
            data = new CASDK2CommonMeasData();
            date = new CASDK2Date();
            calibCHId = new string(' ', 11 );
        }
    }

    /// <summary>
    /// Pairs a measurement number with its interval metadata and full measurement record.
    /// </summary>
    public class CASDK2IntervalData
    {
        /// <summary>
        /// Measurement No.
        /// </summary>
        public int measNo;
        /// <summary>
        /// Interval measurement metadata
        /// </summary>
        public CASDK2IntervalMetadata metadata;
        /// <summary>
        /// Measurement data
        /// </summary>
        public CASDK2MeasData measdata;

        /// <summary>
        /// Both members are created up front, so a fresh instance never holds a null member.
        /// </summary>
        public CASDK2IntervalData()
        {
            metadata = new CASDK2IntervalMetadata();
            measdata = new CASDK2MeasData();
        }
    }

    /// <summary>
    /// Data in Package	
    /// </summary>
    public class CASDK2PackageData
    {
        /// <summary>
        /// Sized to 5 spaces by the constructor, which suggests room for a short code plus a
        /// terminator.
        /// </summary>
        public string errorCode;
        /// <summary>
        /// Measurement No.
        /// </summary>
        public int measNo;
        /// <summary>
        /// measurement data
        /// </summary>
        public CASDK2CommonMeasData data;

        /// <summary>
        /// data is created here so that callers can read its fields even when no package data has
        /// been stored.
        /// </summary>
        public CASDK2PackageData()
        {
            errorCode = new string(' ', 5 );
            data = new CASDK2CommonMeasData();
        }
    }

    /// <summary>
    /// Snapshot of one memory channel's status. Every integer and reference value starts at -1 as a
    /// "not read" marker, since 0 can be a valid channel, probe number or coordinate.
    /// </summary>
    public class CASDK2MemoryStatus
    {
        /** Memory Ch. No. */
        public int lMemoryChannelNo;
        /** Probe No. */
        public int lCurrentProbeNo;
        /** Probe Serial No. (Color) */
        public int lProbeSNOC;
        /** Probe Serial No. (Reference) */
        public int lProbeSNOR;
        /** Model Name of Probe */
        public string sModelName;
        /** Calibration Mode */
        public int lCalMode;
        /** Channel ID */
        public string sIDName;
        /** Comment */
        public string sComment;
        /** Display Mode */
        public int lDisplayMode;
        /** FR / Clr. (sx) */
        public double frClr_sx;
        /** FR / Clr. (sy) */
        public double frClr_sy;
        /** FR / Clr. (Lv) [fL] */
        public double frClr_Lv_fl;
        /** FR / Clr. (Lv) [cd/m2 or nit] */
        public double frClr_Lv_cdm2;
        /** FD / Clr. (sx) */
        public double fdClr_W_sx;
        /** FD / Clr. (sy) */
        public double fdClr_W_sy;
        /** FD / Clr. (Lv) [fL] */
        public double fdClr_W_Lv_fl;
        /** FD / Clr. (Lv) [cd/m2 or nit] */
        public double fdClr_W_Lv_cdm2;
        /** FD / Clr. (sx) */
        public double fdClr_R_sx;
        /** FD / Clr. (sy) */
        public double fdClr_R_sy;
        /** FD / Clr. (Lv) [fL] */
        public double fdClr_R_Lv_fl;
        /** FD / Clr. (Lv) [cd/m2 or nit] */
        public double fdClr_R_Lv_cdm2;
        /** FD / Clr. (sx) */
        public double fdClr_G_sx;
        /** FD / Clr. (sy) */
        public double fdClr_G_sy;
        /** FD / Clr. (Lv) [fL] */
        public double fdClr_G_Lv_fl;
        /** FD / Clr. (Lv) [cd/m2 or nit] */
        public double fdClr_G_Lv_cdm2;
        /** FD / Clr. (sx) */
        public double fdClr_B_sx;
        /** FD / Clr. (sy) */
        public double fdClr_B_sy;
        /** FD / Clr. (Lv) [fL] */
        public double fdClr_B_Lv_fl;
        /** FD / Clr. (Lv) [cd/m2 or nit] */
        public double fdClr_B_Lv_cdm2;
        /** FM / Clr. (sx) */
        public double fmClr_W_sx;
        /** FM / Clr. (sy) */
        public double fmClr_W_sy;
        /** FM / Clr. (Lv) [fL] */
        public double fmClr_W_Lv_fl;
        /** FM / Clr. (Lv) [cd/m2 or nit] */
        public double fmClr_W_Lv_cdm2;
        /** FM / Clr. (sx) */
        public double fmClr_R_sx;
        /** FM / Clr. (sy) */
        public double fmClr_R_sy;
        /** FM / Clr. (Lv) [fL] */
        public double fmClr_R_Lv_fl;
        /** FM / Clr. (Lv) [cd/m2 or nit] */
        public double fmClr_R_Lv_cdm2;
        /** FM / Clr. (sx) */
        public double fmClr_G_sx;
        /** FM / Clr. (sy) */
        public double fmClr_G_sy;
        /** FM / Clr. (Lv) [fL] */
        public double fmClr_G_Lv_fl;
        /** FM / Clr. (Lv) [cd/m2 or nit] */
        public double fmClr_G_Lv_cdm2;
        /** FM / Clr. (sx) */
        public double fmClr_B_sx;
        /** FM / Clr. (sy) */
        public double fmClr_B_sy;
        /** FM / Clr. (Lv) [fL] */
        public double fmClr_B_Lv_fl;
        /** FM / Clr. (Lv) [cd/m2 or nit] */
        public double fmClr_B_Lv_cdm2;
        /** Y */
        public string sYear;
        /** M */
        public string sMonth;
        /** D */
        public string sDay;
        /** H */
        public string sHour;
        /** M */
        public string sMinutes;
        /** S */
        public string sSeconds;

        /// <summary>
        /// The strings get fixed space-padded widths: year 5, the other date and time parts 3,
        /// model name 17, ID 11 and comment 51. reset() runs last so that the numeric markers are
        /// set before any caller sees the object.
        /// </summary>
        public CASDK2MemoryStatus()
        {
            sYear = new string(' ', 5 );
            sMonth = new string(' ', 3 );
            sDay = new string(' ', 3 );
            sHour = new string(' ', 3 );
            sMinutes = new string(' ', 3 );
            sSeconds = new string(' ', 3 );
            sModelName = new string(' ', 17 );
            sIDName = new string(' ', 11 );
            sComment = new string(' ', 51 );
            reset();
        }

        /// <summary>
        /// Sets the numeric fields back to -1 but leaves the strings as they are. A reused instance
        /// therefore keeps the previous channel's ID, comment and date text.
        /// </summary>
        public void reset()
        {
            lMemoryChannelNo = -1;
            lCurrentProbeNo = -1;   
            lProbeSNOC = -1;    
            lProbeSNOR = -1;    
            lCalMode = -1;  
            lDisplayMode = -1;   

            // The reference values are cleared through the same routine that callers can invoke on
            // its own, so both paths stay in step.
            resetColorRefData();
        }

        /// <summary>
        /// Marks all FR, FD and FM reference values (W/R/G/B × sx, sy, Lv in fL and cd/m2) as -1
        /// without touching the channel identity fields. Any new reference field must be added
        /// here, or it will keep a stale value after reset.
        /// </summary>
        public void resetColorRefData()
        {
            frClr_sx = -1;
            frClr_sy = -1;   
            frClr_Lv_fl = -1;
            frClr_Lv_cdm2 = -1;   
            fdClr_W_sx = -1;
            fdClr_W_sy = -1;   
            fdClr_W_Lv_fl = -1;
            fdClr_W_Lv_cdm2 = -1;   
            fdClr_R_sx = -1;
            fdClr_R_sy = -1;   
            fdClr_R_Lv_fl = -1;
            fdClr_R_Lv_cdm2 = -1;   
            fdClr_G_sx = -1;
            fdClr_G_sy = -1;   
            fdClr_G_Lv_fl = -1;
            fdClr_G_Lv_cdm2 = -1;   
            fdClr_B_sx = -1;
            fdClr_B_sy = -1;   
            fdClr_B_Lv_fl = -1;
            fdClr_B_Lv_cdm2 = -1;   
            fmClr_W_sx = -1;
            fmClr_W_sy = -1;   
            fmClr_W_Lv_fl = -1;
            fmClr_W_Lv_cdm2 = -1;   
            fmClr_R_sx = -1; 
            fmClr_R_sy = -1;   
            fmClr_R_Lv_fl = -1;    
            fmClr_R_Lv_cdm2 = -1;   
            fmClr_G_sx = -1;   
            fmClr_G_sy = -1;   
            fmClr_G_Lv_fl = -1;    
            fmClr_G_Lv_cdm2 = -1;   
            fmClr_B_sx = -1;   
            fmClr_B_sy = -1;   
            fmClr_B_Lv_fl = -1;    
            fmClr_B_Lv_cdm2 = -1;   
        }
    }
}
