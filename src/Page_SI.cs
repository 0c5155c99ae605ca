using System;

namespace SSD_Scope_Commercial
{
    /// <summary>
    /// S.M.A.R.T attributes per controller family.
    /// SMART READ DATA buffer: 30 attributes of 12 bytes from offset 2:
    ///   id, flags (2 bytes), current, worst, raw (6 bytes, little endian), reserved.
    /// </summary>
    class Page_SI
    {
        public struct SMART_Info
        {
            public long Power_Cycle_Count;
            public long PowerOn_Hour_Count;
            public long Avg_Erase_Count;
            public long Max_Erase_Count;
            public long Min_Erase_Count;
            public long Current_Temperature;
            public long Min_Temperature;
            public long Max_Temperature;
            public long Power_Cycle_Time;
            public long Unexpected_Power_Loss;
            public long Lifetime_Writes_from_Host_System;
            public long Lifetime_Reads_to_Host_System;
        }

        // erase-count limit (P/E cycles) of the MLC NAND these controllers drive, for the wear-out indicator
        private const long MLC_PE_CYCLES = 3000;

        #region attribute table
        // raw value (48 bits) of attribute id, 0 when the drive does not report it
        private long Get_Raw(byte[] buf, byte id)
        {
            int entry = Find_Attribute(buf, id);
            if (entry < 0)
                return 0;

            long raw = 0;
            for (int i = 5; i >= 0; i--)
                raw = (raw << 8) | buf[entry + 5 + i];
            return raw;
        }

        // one byte of the raw value of attribute id
        private long Get_Raw_Byte(byte[] buf, byte id, int index)
        {
            int entry = Find_Attribute(buf, id);
            if (entry < 0)
                return 0;
            return buf[entry + 5 + index];
        }

        // current (normalized) value of attribute id, -1 when absent
        private int Get_Current(byte[] buf, byte id)
        {
            int entry = Find_Attribute(buf, id);
            if (entry < 0)
                return -1;
            return buf[entry + 3];
        }

        // offset of the attribute's entry in buf, -1 when absent
        private int Find_Attribute(byte[] buf, byte id)
        {
            if (buf == null || id == 0)
                return -1;
            for (int entry = 2; entry + 12 <= buf.Length && entry < 2 + 30 * 12; entry += 12)
            {
                if (buf[entry] == id)
                    return entry;
            }
            return -1;
        }

        // 194 (0xC2) temperature: raw byte 0 current, byte 2 minimum, byte 4 maximum
        private void Parse_Temperature(byte[] buf, ref SMART_Info info)
        {
            info.Current_Temperature = Get_Raw_Byte(buf, 0xC2, 0);
            info.Min_Temperature = Get_Raw_Byte(buf, 0xC2, 2);
            info.Max_Temperature = Get_Raw_Byte(buf, 0xC2, 4);
        }

        // 0xA5 (165) maximum, 0xA6 (166) minimum, 0xA7 (167) average erase count
        private void Parse_Erase_Count(byte[] buf, ref SMART_Info info)
        {
            info.Max_Erase_Count = Get_Raw(buf, 0xA5);
            info.Min_Erase_Count = Get_Raw(buf, 0xA6);
            info.Avg_Erase_Count = Get_Raw(buf, 0xA7);
        }
        #endregion

        #region Silicon Motion
        // SM2242:
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        public void Parse_SM2242(byte[] buf, ref SMART_Info info)
        {
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
        }

        // SM2246 (also TS6500):
        //   0x09 (9)   PowerOn_Hour_Count
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        public void Parse_SM2246(byte[] buf, ref SMART_Info info)
        {
            info.PowerOn_Hour_Count = Get_Raw(buf, 0x09);
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
        }

        // SMI2246XT:
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        //   0xC2 (194) Current_Temperature (raw byte 0; min byte 2, max byte 4)
        public void Parse_SMI2246XT(byte[] buf, ref SMART_Info info)
        {
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
            Parse_Temperature(buf, ref info);
        }

        // SM2235:
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        public void Parse_SM2235(byte[] buf, ref SMART_Info info)
        {
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
        }
        #endregion

        #region JMicron
        // JMF667:
        //   0x09 (9)   PowerOn_Hour_Count
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        //   0xC2 (194) Current_Temperature raw byte 0, Min_Temperature byte 2, Max_Temperature byte 4
        public void Parse_JM667(byte[] buf, ref SMART_Info info)
        {
            info.PowerOn_Hour_Count = Get_Raw(buf, 0x09);
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
            Parse_Temperature(buf, ref info);
        }

        // JMF612 / JMF616 (and their firmware list in Button_SI_Click):
        //   0x09 (9)   PowerOn_Hour_Count
        //   0x0C (12)  Power_Cycle_Count
        //   0xA5 (165) Max_Erase_Count, 0xA6 (166) Min_Erase_Count, 0xA7 (167) Avg_Erase_Count
        //   0xC2 (194) Current_Temperature raw byte 0, Min_Temperature byte 2, Max_Temperature byte 4
        public void Parse_JM61X(byte[] buf, ref SMART_Info info)
        {
            info.PowerOn_Hour_Count = Get_Raw(buf, 0x09);
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            Parse_Erase_Count(buf, ref info);
            Parse_Temperature(buf, ref info);
        }
        #endregion

        #region SandForce
        // SF2281 (SSD320 / SSD720 / MSA720):
        //   0x09 (9)   PowerOn_Hour_Count = raw bytes 0-3 (hours), Power_Cycle_Time = raw bytes 4-5 (milliseconds)
        //   0x0C (12)  Power_Cycle_Count
        //   0xAE (174) Unexpected_Power_Loss
        //   0xC2 (194) Current_Temperature (raw byte 0)
        //   0xF1 (241) Lifetime_Writes_from_Host_System (GB)
        //   0xF2 (242) Lifetime_Reads_to_Host_System (GB)
        public void Parse_SF2281(byte[] buf, ref SMART_Info info)
        {
            long powerOn = Get_Raw(buf, 0x09);
            info.PowerOn_Hour_Count = powerOn & 0xFFFFFFFF;
            info.Power_Cycle_Time = powerOn >> 32;
            info.Power_Cycle_Count = Get_Raw(buf, 0x0C);
            info.Unexpected_Power_Loss = Get_Raw(buf, 0xAE);
            Parse_Temperature(buf, ref info);
            info.Lifetime_Writes_from_Host_System = Get_Raw(buf, 0xF1);
            info.Lifetime_Reads_to_Host_System = Get_Raw(buf, 0xF2);
        }
        #endregion

        #region Wear-out
        /// <summary>
        /// Remaining life in percent (0..100) for the HEALTH page, -1 when the controller is not known here.
        /// The same controller tests as Button_SI_Click:
        ///   Silicon Motion / JMicron: 100 - Avg_Erase_Count * 100 / erase-count limit
        ///   (Silicon Motion: 0xA8 (168) when reported, else 3000 MLC P/E cycles);
        ///   SandForce (SSD320 / SSD720 / MSA720): current value of 0xE7 (231) SSD life left.
        /// </summary>
        public int Get_WearOut(string str_controller, string str_FW, string str_model, byte[] buf)
        {
            Common_Function common = new Common_Function();
            SMART_Info info = new SMART_Info();
            long limit = MLC_PE_CYCLES;

            // Silicon Motion reports the NAND's erase-count spec in 0xA8 (168)
            if (common.Find_Substring(str_controller, "SM") && Get_Raw(buf, 0xA8) > 0)
                limit = Get_Raw(buf, 0xA8);

            if (common.Find_Substring(str_controller, "SMI2242"))
                Parse_SM2242(buf, ref info);
            else if (common.Find_Substring(str_controller, "SM2246") || common.Find_Substring(str_controller, "TS6500"))
                Parse_SM2246(buf, ref info);
            else if (common.Find_Substring(str_controller, "SMI2246XT"))
                Parse_SMI2246XT(buf, ref info);
            else if (common.Find_Substring(str_controller, "SMI2235"))
                Parse_SM2235(buf, ref info);
            else if (common.Find_Substring(str_controller, "JMF667"))
                Parse_JM667(buf, ref info);
            else if (common.Find_Substring(str_controller, "JMF612") ||
                     common.Find_Substring(str_controller, "JMF616") ||
                     common.Find_Substring(str_FW, "101202B") ||
                     common.Find_Substring(str_FW, "101022") || common.Find_Substring(str_FW, "101028") || common.Find_Substring(str_FW, "101202") ||
                     common.Find_Substring(str_FW, "110322") || common.Find_Substring(str_FW, "110512") || common.Find_Substring(str_FW, "100707A") || common.Find_Substring(str_FW, "120308E") || common.Find_Substring(str_FW, "100707") ||
                     common.Find_Substring(str_FW, "110512") || common.Find_Substring(str_FW, "120820E") || common.Find_Substring(str_FW, "121203") || common.Find_Substring(str_FW, "120518E") || common.Find_Substring(str_FW, "130411") ||
                     common.Find_Substring(str_FW, "110629"))
                Parse_JM61X(buf, ref info);
            else if (common.Find_Substring(str_FW, "V0826") || common.Find_Substring(str_FW, "V1210") || common.Find_Substring(str_FW, "V0118") ||
                     common.Find_Substring(str_FW, "V0327") || common.Find_Substring(str_FW, "V0513") || common.Find_Substring(str_FW, "V090216") ||
                     common.Find_Substring(str_FW, "V090331") || common.Find_Substring(str_FW, "V090331a") || common.Find_Substring(str_FW, "V090331H") ||
                     common.Find_Substring(str_FW, "V090508") || common.Find_Substring(str_FW, "100415"))
                return -1;
            else if (common.Find_Substring(str_model, "SSD320") ||
                     common.Find_Substring(str_model, "SSD720") || common.Find_Substring(str_model, "MSA720"))
            {
                int lifeLeft = Get_Current(buf, 0xE7);
                if (lifeLeft < 0)
                    return -1;
                return Math.Min(lifeLeft, 100);
            }
            else
                return -1;

            long wearOut = 100 - info.Avg_Erase_Count * 100 / limit;
            if (wearOut < 0)
                wearOut = 0;
            if (wearOut > 100)
                wearOut = 100;
            return (int)wearOut;
        }
        #endregion
    }
}
