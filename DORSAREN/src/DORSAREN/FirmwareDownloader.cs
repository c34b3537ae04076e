/*
 * Writes a firmware image from a text file of hex records to a BaseDevice on a background thread,
 * and reports progress through a static event. StartDownloading stores the file name, sets Busy
 * and starts DownloadFirmware. DownloadFirmware opens the device upgrade session, then reads the
 * whole file once for bank 0 and once for each bank from 0x30 through 0x3F. It closes the session
 * in a finally block. On each pass, Write_Bank_Data gathers the records that map to that bank into
 * a 16 KB image and sends it in 128-byte blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DORSAREN
{
    public class FirmwareDownloader
    {
        public FirmwareDownloader(BaseDevice dev)
        {
            this.m_Device = dev;
        }

        // starts writing the S-record file to the device on a thread of its own
        public void StartDownloading(string HexFileName)
        {
            m_sHex_File_Name = HexFileName;
            // Busy is set before the thread starts, so a caller that polls it right after this
            // call sees true; the worker clears it in its finally block.
            m_busy = true;
            m_downloadtask = new System.Threading.Thread(DownloadFirmware);
            // As a background thread it does not keep the process alive if the application exits
            // during a download.
            m_downloadtask.IsBackground = true;
            m_downloadtask.Start();
        }

        public void AbortDownloading()
        {
            // On the .NET Framework, Abort raises a ThreadAbortException on the worker. Its catch
            // then marks the download failed, and its finally still closes the file and finishes
            // the upgrade session.
            m_downloadtask.Abort();
            // The 200 ms pause gives the worker time to run that cleanup before Busy is cleared
            // here.
            System.Threading.Thread.Sleep(200);
            m_busy = false;
        }

        private void DownloadFirmware()
        {
            if (bMicrocontroller_DirectCode)
            {
                m_Device.BeginFirmwareUpgradeDirectCode();
            }
            else
            {
                m_Device.BeginFirmwareUpgrade();
            }

            StreamReader objReader = null;
            try
            {
                objReader = new StreamReader(m_sHex_File_Name);

                RaiseProgressEvent(0);

                double dblProgress;
                int inc_cnt = 0;
                int cnt_tot = 16;
                RaiseProgressEvent(0);

                // Banks 0x30 to 0x3F give sixteen loop passes, which matches cnt_tot; bank 0 is
                // written once before the loop.
                byte bank = 0x30;

                m_downloadsucceed = true;
                // Write_Bank_Data reads the file to its end, so each pass rewinds to see every
                // record again.
                objReader.BaseStream.Seek(0, SeekOrigin.Begin);
                m_downloadsucceed = Write_Bank_Data(bMicrocontroller_DirectCode, 0, objReader);

                // The loop stops at the first bank whose upload fails, and later banks are not
                // written.
                while ((bank < 0x40) & (m_downloadsucceed == true))
                {
                    objReader.BaseStream.Seek(0, SeekOrigin.Begin);
                    m_downloadsucceed = Write_Bank_Data(bMicrocontroller_DirectCode, bank, objReader);
                    bank++;
                    // Progress uses the count before it is incremented, so the sixteen passes
                    // report 0, 6, 12 up to 93 percent. For example, the sixth pass gives 5 / 16 *
                    // 100 = 31.25, reported as 31.
                    dblProgress = (double)inc_cnt++ / cnt_tot * 100;
                    RaiseProgressEvent((int)dblProgress);
                }
            }
            catch
            {
                // Any exception, such as a missing file or a record indexing past the image, ends
                // the download as failed; the exception itself is discarded.
                m_downloadsucceed = false;
            }
            finally
            {
                if (objReader != null)
                    objReader.Close();

                // The upgrade session is finished even after a failure, matching the begin call
                // above.
                if (bMicrocontroller_DirectCode)
                {
                    m_Device.FinishFirmwareUpgradeDirectCode();
                }
                else
                {
                    m_Device.FinishFirmwareUpgrade();
                }

                m_busy = false;
            }

            // 100 is also raised after a caught failure, so listeners must read DownloadResult to
            // learn the outcome.
            RaiseProgressEvent(100);
        }

        /// <summary>
        /// Builds the 16384-byte image of one bank from every matching record in the file. If at
        /// least one record landed in it, the image is uploaded as 128 blocks of 128 bytes. Returns
        /// false only when the device rejects a block.
        /// </summary>
        private bool Write_Bank_Data(bool bDirectCode, byte bank, StreamReader objReader)
        {
            string sLine = null;
            int Length = 0;
            byte bank_no = 0;
            byte block = 0;
            byte[] aDataMainNew2_H83 = new byte[128];
            byte[] aDataMainNew_H83 = new byte[16384];
            bool Succeeded = true;
            short retw = 0;
            short itemp = 0;
            bool EOF_signal = false;
            short write_error = 0;
            bool bResult_H83 = false;

            try
            {
                // Bytes that no record covers stay 0x3F in the uploaded image.
                for (retw = 0; retw <= 16383; retw++)
                {
                    aDataMainNew_H83[retw] = 0x3F;
                }

                while ((objReader.EndOfStream == false) & (Succeeded == true))
                {
                    sLine = objReader.ReadLine();
                    // Only lines whose first two characters equal the decoded record-type marker
                    // are parsed; all other lines are skipped.
                    if ((sLine.Length >= 2) && (sLine.Substring(0, 2) == StringDecoder.Decode("UwAyAA==")))
                    {
                        Length = Convert_Two_Hex_Data_To_One_Hex_Data(ref sLine, ref bank, ref aDataMainNew_H83);
                        if (Length > 0)
                        {
                            // Set once any record adds data to this bank; a bank with no data is
                            // not uploaded and still counts as success.
                            EOF_signal = true;
                        }
                    }
                }

                if (EOF_signal == true)
                {
                    block = 0;
                    if (bank == 0x00)
                    {
                        bank_no = 0;
                    }
                    else
                    {
                        // Maps bank 0x30 to device bank 1, up to 0x3F to 16; bank 0 stays 0.
                        bank_no = (byte)(bank - 0x2F);
                    }

                    itemp = 0;
                    while ((block < 128) && (write_error == 0))
                    {
                        for (retw = 0; retw <= 127; retw++)
                        {
                            // itemp runs across blocks, so block n carries image bytes n*128
                            // through n*128+127.
                            aDataMainNew2_H83[retw] = aDataMainNew_H83[itemp];
                            itemp++;
                        }

                        bResult_H83 = m_Device.UploadFirmwareBlock(bDirectCode, bank_no, block, aDataMainNew2_H83);
                        // The first rejected block stops the loop, and the remaining blocks are
                        // not sent.
                        if (!bResult_H83)
                            write_error = 1;

                        block++;
                    }
                }
            }
            finally
            {
            }

            return write_error == 0;
        }

        /// <summary>
        /// Parses the text as hex. On a parse failure or overflow it returns false and leaves
        /// Hex_Value unchanged.
        /// </summary>
        public static bool Read_Hex_Value(string strData, ref int Hex_Value)
        {
            try
            {
                Hex_Value = int.Parse(strData, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accumulates digits most significant first, accepting only 0-9 and uppercase A-F; for
        /// "1F" it computes 1*16 + 15 = 31. Any other character returns false and leaves a partial
        /// value.
        /// </summary>
        private bool Convert_One_Hex_Data_To_One_Hex_Data(String strData, ref int Hex_Value)
        {
            char[] charArray_tmp = strData.ToCharArray();
            short charLength_tmp = (short)strData.Length;
            Hex_Value = 0;
            short i;
            int temp;
            for (i = 0; i < charLength_tmp; i++)
            {
                Hex_Value *= 0x10;
                temp = charArray_tmp[i];
                if ((temp >= 0x30) && (temp < 0x3A))
                {
                    Hex_Value += (temp - 0x30);
                }
                else if ((temp >= 0x41) && (temp < 0x47))
                {
                    Hex_Value += (temp - 0x37);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores one record's bytes into data64 when the record belongs to the requested bank, and
        /// returns how many bytes it stored, otherwise 0.
        /// </summary>
        private int Convert_Two_Hex_Data_To_One_Hex_Data(
            ref String Address_Data_Data_Check_Sum_Mem_Line,
            ref byte bank,
            ref byte[] data64)
        {
            int Data_Length = 0;
            short i_H83 = 0;
            short kaisuu = 0;
            System.String strType;
            System.String strTmpData;
            int Address = 0;   /* ｱﾄﾞﾚｽ用      */
            int Record_Length = 0;
            int sum_tmp = 0;
            int data = 0;
            bool result = false;

            strType = Address_Data_Data_Check_Sum_Mem_Line.Substring(0, 2);
            strTmpData = Address_Data_Data_Check_Sum_Mem_Line.Substring(2, 2);
            // A record whose count field is not hex contributes nothing.
            if (!Read_Hex_Value(strTmpData, ref Record_Length))
            {
                return 0;
            }

            if (strType == StringDecoder.Decode("UwAyAA=="))
            {
                /* ｱﾄﾞﾚｽ･ﾃﾞｰﾀ･ﾃﾞｰﾀ･･･ のｱﾄﾞﾚｽを求める     */
                strTmpData = Address_Data_Data_Check_Sum_Mem_Line.Substring(4, 2);
                result = Read_Hex_Value(strTmpData, ref sum_tmp);
                if (result)
                {
                    strTmpData = Address_Data_Data_Check_Sum_Mem_Line.Substring(6, 4);
                    result = Read_Hex_Value(strTmpData, ref Address);
                    // The loop copies the count minus four bytes, starting at character 10, which
                    // is after the type, count, bank byte and address.
                    Record_Length -= 4;
                    i_H83 = 10;
                }

                // The bank is the first byte times 4 plus the address divided by 0x4000, and the
                // address becomes an offset within the 16 KB bank. For example, byte 0x0C with
                // address 0x8123 gives 48 + 2 = 50 (0x32) and offset 0x0123.
                sum_tmp *= 4;
                while (Address >= 0x4000)
                {
                    Address -= 0x4000;
                    sum_tmp++;
                }
            }

            if (strType == StringDecoder.Decode("UwAyAA=="))
            {
                /* ﾚｺｰﾄﾞﾃﾞｰﾀをﾊﾞｲﾅﾘ形式に変換する     */
                if (result && (sum_tmp == bank))
                {
                    for (kaisuu = 1; kaisuu <= Record_Length; kaisuu++)
                    {
                        strTmpData = Address_Data_Data_Check_Sum_Mem_Line.Substring(i_H83, 2);
                        if (Read_Hex_Value(strTmpData, ref data))
                        {
                            data64[Address] = (byte)data;
                        }
                        else
                        {
                            // A data pair that is not hex is stored as 0 and is still counted.
                            data64[Address] = 0;
                        }

                        /* 次のﾃﾞｰﾀに移動する             */
                        Data_Length++;
                        i_H83 += 2;
                        Address++;
                    }
                }
            }
            return Data_Length;
        }

        /// <summary>
        /// Static, so every instance raises events to the same subscribers, and handlers run on the
        /// worker thread.
        /// </summary>
        public static event ProgressDel ProgressEvent;

        public bool DownloadResult
        {
            get
            {
                return this.m_downloadsucceed;
            }
            set
            {
                this.m_downloadsucceed = value;
            }
        }

        public bool Busy
        {
            get
            {
                return this.m_busy;
            }
            set
            {
                this.m_busy = value;
            }
        }

        private void RaiseProgressEvent(int percent)
        {

        if (ProgressEvent != null)
            {
                // Values above 100 are capped, and lower values pass through unchanged.
                if (percent > 100) percent = 100;
                ProgressEvent(percent);

            }
        }

        private BaseDevice m_Device;
        private bool m_busy;
        private string m_sHex_File_Name;
        private System.Threading.Thread m_downloadtask;
        /// <summary>
        /// Selects the direct-code begin, upload and finish calls for the whole download.
        /// </summary>
        private bool bMicrocontroller_DirectCode = false; //Is microconstroller supports direct code.
        /// <summary>
        /// Written by the worker, so DownloadResult is meaningful only once Busy is false.
        /// </summary>
        private bool m_downloadsucceed = false;

    }
}
