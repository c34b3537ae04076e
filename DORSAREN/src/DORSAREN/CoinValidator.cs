/*
 * Drives a coin acceptor through SendCCTalkCommand, where a request is a header byte plus an
 * optional payload array and the same array, passed by ref, is then read as the reply. Coin names
 * and labels are fetched per category (1 to MaxCoins) on first use and cached in two lists that
 * the constructor pre-fills with nulls, so null means not yet fetched. Poll reads the device's
 * event counter and up to five category/status pairs, and turns each into a RaiseCoinOrNoteEvent
 * call. Coin events use GetCoinName and GetCurrencyValue, which parses a value out of the cached
 * name, while status bytes land in ErrorCode for ErrorDescription to translate. The request
 * methods catch exceptions and hand the message to AddError instead of throwing.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace DORSAREN
{
    public partial class CoinValidator : PollableDevice
    {
        /// <summary>
        /// Counter value seen at the previous poll. Poll subtracts it from the new counter to learn
        /// how many event pairs are fresh, and sets it back to 0 when the device reports a counter
        /// of 0.
        /// </summary>
        private int lastEventCounter = 0;
        private int eventCounter;
        /// <summary>
        /// Cache of coin names indexed by category minus one. The constructor fills it with
        /// MaxCoins nulls, so its Count equals MaxCoins and null marks a category not yet read.
        /// </summary>
        private System.Collections.ArrayList coinNames;
        private bool stopPolling = false;
        /// <summary>
        /// Same layout as coinNames, filled by Get_SP_CoinLabel.
        /// </summary>
        private System.Collections.Generic.List<string> coinLabels;
        public event CoinOrNoteEventDelegate CoinRolledEvent;

        /// <summary>
        /// Adding nulls creates the MaxCoins slots. The capacity argument alone leaves the lists
        /// empty, and indexing them by Cat - 1 would then throw.
        /// </summary>
        public CoinValidator(ValraraSDK core)
            : base(core)
        {
            this.coinNames = new System.Collections.ArrayList(this.MaxCoins);
            this.coinLabels = new System.Collections.Generic.List<string>(this.MaxCoins);

            for (int i = 0; i < this.MaxCoins; i++)
            {
                this.coinNames.Add(null);
                this.coinLabels.Add(null);
            }
        }

        /// <summary>
        /// True when _ProductCode contains a fixed marker substring.
        /// </summary>
        public bool IsSpValidator
        {
            get
            {
                return this._ProductCode.IndexOf(StringDecoder.Decode("UwBQAC0AMgA=")) != -1;
            }
        }

        /// <summary>
        /// Sends header 1 with no payload. A failed send returns quietly without logging, so only
        /// exceptions reach AddError, and the second log line is written only after success.
        /// </summary>
        public override void IniDevice()
        {
            try
            {
                this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEkAbgBpAHQAKAApAA=="));

                byte[] data = null;
                bool br = SendCCTalkCommand(1, ref data);

                if (br == false)
                    return;

                this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEkAbgBpAHQAKAAyACkAIABjAG8AbQBwAGwAZQB0AGUA"));               
            }
            catch (Exception ex)
            {
                this._sdkcore.AddError(StringDecoder.Decode("") + ex.Message);
            }
            return;
        }

        /// <summary>
        /// Cat is 1-based. A Cat outside 1 to MaxCoins makes the list index throw, which is caught
        /// and yields null.
        /// </summary>
        public string Get_SP_CoinLabel(int Cat)
        {
            string cname = null;
            try
            {
                this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("UwBQAFYAYQBsAGkAZABhAHQAbwByAC4ARwBlAHQAQwBvAGkAbgBMAGEAYgBlAGwAKAAxACkA"));

                if (this.coinLabels[Cat - 1] == null)
                {
                    // The four-byte payload carries 228, 0, the zero-based category, and a
                    // trailing 0 left by array initialisation, all sent under header 255.
                    byte[] data = new byte[4];
                    data[0] = 228;
                    data[1] = 0;
                    data[2] = (byte)(Cat - 1);
                    bool br = SendCCTalkCommand(255, ref data);

                    if (br == false)
                        return null;

                    // The label occupies reply bytes 16 to 27, so a reply shorter than 28 bytes is
                    // rejected. Nothing is cached in that case, so a later call retries.
                    if (data == null || data.Length < 28)
                        return null;

                    cname = Encoding.ASCII.GetString(data, 16, 12);
                    cname = cname.Trim();
                    // The trimmed label is cached even if empty. An empty first result returns
                    // null below, but a later call returns the cached empty string through the
                    // else branch.
                    this.coinLabels[Cat - 1] = cname;

                    this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("UwBQAFYAYQBsAGkAZABhAHQAbwByAC4ARwBlAHQAQwBvAGkAbgBOAGEAbQBlACgAMgApACwA") + this.coinLabels[Cat - 1]);
                }
                else
                    return this.coinLabels[Cat - 1];
            }
            catch (Exception ex)
            {
                this._sdkcore.AddError(StringDecoder.Decode("") + ex.Message);
            }
            if (cname != null && cname.Length > 0)
                return cname.Trim();
            else
                return null;
        }

        /// <summary>
        /// For product codes containing a fixed marker, a base result of 3 is treated as a pass:
        /// the code becomes 0 and the description is cleared. Any other result passes through
        /// unchanged.
        /// </summary>
        public override int PerformSelfCheck(out string Description)
        {
            int iret = base.PerformSelfCheck(out Description);
            if (this._ProductCode.IndexOf(StringDecoder.Decode("UQBMADMA")) != -1)
                if (iret == 3) { iret = 0; Description = ""; }

            return iret;
        }

        /// <summary>
        /// Derives a face value from characters 2 to 4 of the coin name by trying fixed markers in
        /// order. The first two tests give hundredths and thousandths, then two scaled markers go
        /// through ParseScaledValue with 1000 and 1000000. A further marker anywhere returns
        /// 100000000, and otherwise the three characters are parsed as a plain number. Any
        /// exception yields -1.
        /// </summary>
        public virtual double GetCurrencyValue(int Cat)
        {
            double res = 0;
            this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEcAZQB0AEMAdQByAHIAZQBuAGMAeQBWAGEAbAB1AGUAKAAxACkA") + res);

            try
            {
                string cname = this.GetCoinName(Cat);
                // A name shorter than five characters, or a null name from a failed lookup, throws
                // here and ends in the catch, which returns -1.
                cname = cname.Substring(2, 3);

                int iover = cname.IndexOf(StringDecoder.Decode("LgA="));
                string cover = null;
                switch (iover)
                {
                    // Marker first: the remaining two characters are hundredths, so 05 gives 5 /
                    // 100 = 0.05.
                    case 0:
                        cover = cname.Substring(1);
                        res = int.Parse(cover);
                        res /= 100;
                        return res;
                }

                iover = cname.IndexOf(StringDecoder.Decode("bQA="));
                switch (iover)
                {
                    // Marker last: the first two characters are thousandths, so 20 gives 20 / 1000
                    // = 0.02.
                    case 2:
                        cover = cname.Substring(0, 2);
                        res = int.Parse(cover);
                        res /= 1000;
                        return res;
                }

                double value;
                bool found;

                value = ParseScaledValue(cname, StringDecoder.Decode("SwA="), 1000, out found);
                if (found) return value;

                value = ParseScaledValue(cname, StringDecoder.Decode("TQA="), 1000000, out found);
                if (found) return value;

                // Checked after the scaled markers, so a name matching one of those never reaches
                // this fixed result.
                if (cname.IndexOf(StringDecoder.Decode("RwA=")) != -1)
                    return 100000000;

                // No marker matched, so the three characters must form a number: 200 gives 200.
                // double.Parse uses the current culture.
                return double.Parse(cname);
            }
            catch { res = -1; }

            return res;
        }
        
        /// <summary>
        /// Sends header 255 with payload 251. On a reply of at least 16 bytes, it reads six 16-bit
        /// counters from bytes 4 to 15 in machine byte order. The reply order is inserted,
        /// accepted, wrong path, stolen, accumulated, rejected, which differs from the parameter
        /// order. All outs stay 0 on every false return.
        /// </summary>
        public bool GetAcceptance(out ushort Inserted, out ushort Accepted, out ushort Stolen, out ushort Rejected, out ushort Accum, out ushort WrongPath)
        {
            Inserted = 0;
            Accepted = 0;
            Stolen = 0;
            Rejected = 0;
            Accum = 0;
            WrongPath = 0;

            try
            {
                this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEcAZQB0AEEAYwBjAGUAcAB0AGEAbgBjAGUAKAApAA=="));

                byte[] data = new byte[1];
                data[0] = 251;
                if (SendCCTalkCommand(255, ref data))
                {
                    if (data == null)
                        return false;

                    if (data.Length < 16)
                        return false;

                    Inserted = System.BitConverter.ToUInt16(data, 4); 
                    Accepted = System.BitConverter.ToUInt16(data, 6); 
                    WrongPath = System.BitConverter.ToUInt16(data, 8); 
                    Stolen = System.BitConverter.ToUInt16(data, 10); 
                    Accum = System.BitConverter.ToUInt16(data, 12); 
                    Rejected = System.BitConverter.ToUInt16(data, 14); 

                    this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEcAZQB0AEEAYwBjAGUAcAB0AGEAbgBjAGUAKAAyACkAIABjAG8AbQBwAGwAZQB0AGUA"));
                    
                    return true;
                }
            }
            catch (Exception ex)
            {
                this._sdkcore.AddError(StringDecoder.Decode("") + ex.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Finds marker s in the three-character cname and scales by val according to its position.
        /// found stays false and 0 is returned when the marker is absent or lies beyond position 2.
        /// With val 1000: marker then 25 gives 25 * 1000 / 100 = 250. 1, marker, 5 gives 1 * 1000 +
        /// 5 * 100 = 1500. 50 then marker gives 50 * 1000 = 50000. Non-digit characters make
        /// Convert.ToInt32 throw, and the caller turns that into -1.
        /// </summary>
        private double ParseScaledValue(string cname, string s, double val, out bool found)
        {
            found = false;
            int iover = cname.IndexOf(s);
            double res;
            switch (iover)
            {
                case 0:
                    string cvalue = cname.Substring(1, 2);
                    int iK = Convert.ToInt32(cvalue);
                    res = iK * val / 100;
                    found = true;
                    return res;
                case 1:
                    cvalue = cname.Substring(0, 1);
                    iK = Convert.ToInt32(cvalue);
                    cvalue = cname.Substring(2, 1);
                    int iP = Convert.ToInt32(cvalue);
                    res = iK * val + iP * (val / 10);
                    found = true;
                    return res;
                case 2:
                    cvalue = cname.Substring(0, 2);
                    iP = Convert.ToInt32(cvalue);
                    res = iP * val;
                    found = true;
                    return res;
            }
            return 0;
        }

        /// <summary>
        /// Number of categories. It sizes both caches and bounds valid Cat values to 1 through 16.
        /// </summary>
        public int MaxCoins
        {
            get { return 16; }
        }

        /// <summary>
        /// Enables or disables every category whose name contains CurrencyPartialName. It calls
        /// GetCoinName for each of the coinNames.Count slots, which fetches any name not yet
        /// cached, then calls the category-number overload for each match. Names that fail to load
        /// are skipped.
        /// </summary>
        public override void SetCurrencyEnabled(string CurrencyPartialName, bool Val)
        {
            if (this.coinNames.Count == 0)
                this.GetCoinName(1);

            for (int i = 0; i < this.coinNames.Count; i++)
            {
                string n = this.GetCoinName(i + 1);
                if (n != null && n.IndexOf(CurrencyPartialName) != -1)
                    this.SetCurrencyEnabled(i + 1, Val);
            }
        }

        /// <summary>
        /// Counts only names already cached, so it reads 0 until GetCoinName, SetCurrencyEnabled or
        /// Poll has fetched some. No device request is made here.
        /// </summary>
        public override int CurrencyCount
        {
            get
            {
                int icount = 0;
                for (int i = 0; i < this.coinNames.Count; i++)
                {
                    if (this.coinNames[i] != null) icount++;
                }
                return icount;
            }
        }

        /// <summary>
        /// Returns the cached name for 1-based Cat, or requests it under header 184 with Cat as
        /// payload. It then takes the six ASCII characters at reply bytes 4 to 9, trimmed. Failed
        /// sends, short replies and out-of-range Cat return null without caching, so the next call
        /// retries.
        /// </summary>
        public string GetCoinName(int Cat)
        {
            string cname = null;
            try
            {
                this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEcAZQB0AEMAbwBpAG4ATgBhAG0AZQAoADEAKQA="));

                if (this.coinNames[Cat - 1] == null)
                {
                    byte[] data = new byte[1];
                    data[0] = (byte)Cat;
                    bool br = SendCCTalkCommand(184, ref data);

                    if (br == false)
                        return null;

                    if (data == null)
                        return null;

                    if (data.Length < 10) return null;

                    cname = Encoding.ASCII.GetString(data, 4, 6);
                    cname = cname.Trim();
                    // An all-blank name is cached as an empty string, returned as null this time
                    // and as the empty string from the cache afterwards.
                    this.coinNames[Cat - 1] = cname;

                    this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAEcAZQB0AEMAbwBpAG4ATgBhAG0AZQAoADIAKQAsAA==") + this.coinNames[Cat - 1]);

                }
                else
                    return (string)this.coinNames[Cat - 1];
            }
            catch (Exception ex)
            {
                this._sdkcore.AddError(StringDecoder.Decode("") + ex.Message);
            }
            if (cname != null && cname.Length > 0)
                return cname.Trim();
            else
                return null;
        }

        /// <summary>
        /// Does nothing until PollStarted is set, or while stopPolling is set.
        /// </summary>
        public override void Poll()
        {
            if (!this.PollStarted)
                return;

            if (this.stopPolling == true)
                return;

            this._sdkcore.Log(LogLevel.all, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAFAAbwBsAGwAKABzAHQAYQByAHQAKQA="));

            try
            {
                byte[] data = null;
                // Header 229 with no payload. Byte 4 of the reply is read as the event counter,
                // and bytes 5 onward as category/status pairs.
                if (SendCCTalkCommand(229, ref data) == false)
                {
                    this._sdkcore.AddError(StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAFAAbwBsAGwAKAApADoAIABmAGEAaQBsAGUAZAAsACAAIwA=") + this.SerialNumber);
                    return;
                }

                this.eventCounter = data[4];

                bool reset = false;
                // A counter of 0 is treated as a reset. The baseline returns to 0, a RESET event
                // is raised below, and the pairs in this reply are not processed.
                if (this.eventCounter == 0)
                {
                    this.lastEventCounter = 0;
                    reset = true;
                }

                int newEvents = (this.eventCounter - this.lastEventCounter);
                // Counting across the top of the byte range skips 0, which this code reserves for
                // reset. Example: last 254 and now 2 gives 2 - 254 = -252, then 256 - 252 - 1 = 3
                // events (255, 1, 2). On the first poll the baseline is 0, so a counter of 3 means
                // three events.
                if (newEvents < 0) newEvents = 256 + newEvents-1;
                this.lastEventCounter = this.eventCounter;

                // At most five pairs are read, from bytes 5 to 14, so a larger gap is logged as an
                // error and events beyond five are not reported.
                if (newEvents > 5)
                {
                    this._sdkcore.AddError(StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAFAAbwBsAGwAKAApADoAIABmAGEAaQBsAGUAZAAsACAAdABvAG8AIABtAGEAbgB5ACAAZQB2AGUAbgB0AHMA"));
                    newEvents = 5;
                }


                if (reset)
                {
                    this.RaiseCoinOrNoteEvent(this.DeviceType, this.SerialNumber, 0, "", 0, Status.RESET);
                    return;
                }

                // Cleared on every poll that gets this far, so ErrorDescription reflects only
                // status bytes from this reply. With no new events it stays 0.
                ErrorCode = 0;
                // Each pair is two bytes: newEvents 2 reads pairs at bytes 5-6 and 7-8.
                for (int index = 5; index < newEvents * 2 + 5; index += 2)
                {
                    byte cat = data[index];
                    // Category 0 means the second byte is a status code rather than a coin. A
                    // nonzero status raises an ERROR event with value -1.
                    if (cat == 0)
                    {
                        byte status = data[index + 1];
                        ErrorCode = status;
                        //Alarms
                        if (ErrorCode != 0)
                        {
                            this.RaiseCoinOrNoteEvent(this.DeviceType, this.SerialNumber, 0, StringDecoder.Decode("RQByAHIAbwByAA=="), -1, Status.ERROR);
                            this._sdkcore.Log(LogLevel.info, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAFAAbwBsAGwAKABlAHIAcgBvAHIAKQA="));
                        }
                    }
                    else
                    {
                        //there was something in !! :)
                        if (this.coinNames[cat - 1] == null)
                            this.coinNames[cat - 1] = this.GetCoinName(cat);
                        // Names are fetched on demand when a coin arrives in an uncached category.
                        // A failed lookup leaves coinName null, and GetCurrencyValue then reports
                        // -1 as the event value.
                        string coinName = (string)this.coinNames[cat - 1];
                        double value = this.GetCurrencyValue(cat);

                        this.RaiseCoinOrNoteEvent(this.DeviceType,this.SerialNumber, cat, coinName, value, Status.SENT_TO_CACHE_BOX);
                        this._sdkcore.Log(LogLevel.info, StringDecoder.Decode("QwBvAGkAbgBWAGEAbABpAGQAYQB0AG8AcgAuAFAAbwBsAGwAKABvAGsAKQAsAA==") + coinName);
                    }
                }                    

            }
            catch (Exception ex)
            {
                this._sdkcore.AddError(StringDecoder.Decode("") + ex.Message);
            }

            return;
        }

        /// <summary>
        /// Translates the last ErrorCode. Codes 128 to 159 share one message, 0 to 27 each have
        /// their own, and any other value keeps the default text set first.
        /// </summary>
        public override string ErrorDescription
        {
            get
            {               
                string token = StringDecoder.Decode("TgBPACAARABFAFMAQwBSAEkAUABUAEkATwBOAA==");

                if (ErrorCode >= 128 && ErrorCode <= 159)
                    return StringDecoder.Decode("QwBPAEkATgAoAFMAKQAgAEkATgBIAEkAQgBJAFQARQBEAA==");
                else
                    switch (ErrorCode)
                    {
                        case 0:
                            token = StringDecoder.Decode("TgBVAEwATAAgAEUAVgBFAE4AVAA=");
                            break;
                        case 1:
                            token = StringDecoder.Decode("UgBFAEoARQBDAFQAIABDAE8ASQBOAA==");
                            break;
                        case 2:
                            token = StringDecoder.Decode("SQBOAEgASQBCAEkAVAAgAEMATwBJAE4A");
                            break;
                        case 3:
                            token = StringDecoder.Decode("TQBVAEwAVABJAFAATABFACAAVwBJAE4ARABPAFcA");
                            break;
                        case 4:
                            token = StringDecoder.Decode("VwBBAEsARQAgAFQASQBNAEUATwBVAFQA");
                            break;
                        case 5:
                            token = StringDecoder.Decode("VgBBAEwASQBEAEEAVABPAFIAIABUAEkATQBFAE8AVQBUAA==");
                            break;
                        case 6:
                            token = StringDecoder.Decode("QwBSAEUAUwBJAFQAIABTAEUATgBTAE8AUgAgAFQASQBNAEUATwBVAFQA");
                            break;
                        case 7:
                            token = StringDecoder.Decode("UwBPAFIAVABFAFIAIABPAFAAVABPACAAVABJAE0ARQBPAFUAVAA=");
                            break;
                        case 8:
                            token = StringDecoder.Decode("UwBFAEMATwBOAEQAIABDAEwATwBTAEUAIABDAE8ASQBOACAARQBSAFIATwBSAA==");
                            break;
                        case 9:
                            token = StringDecoder.Decode("QQBDAEMARQBQAFQAIABHAEEAVABFACAATgBPAFQAIABSAEUAQQBEAFkA");
                            break;
                        case 10:
                            token = StringDecoder.Decode("QwBSAEUARABJAFQAIABTAEUATgBTAE8AUgAgAE4ATwBUACAAUgBFAEEARABZAA==");
                            break;
                        case 11:
                            token = StringDecoder.Decode("UwBPAFIAVABFAFIAIABOAE8AVAAgAFIARQBBAEQAWQA=");
                            break;
                        case 12:
                            token = StringDecoder.Decode("UgBFAEoARQBDAFQAIABDAE8ASQBOACAATgBPAFQAIABDAEwARQBBAFIARQBEAA==");
                            break;
                        case 13:
                            token = StringDecoder.Decode("VgBBAEwASQBEAEEAVABJAE8ATgAgAFMARQBOAFMATwBSACAATgBPAFQAIABSAEUAQQBEAFkA");
                            break;
                        case 14:
                            token = StringDecoder.Decode("QwBSAEUARABJAFQAIABTAEUATgBTAE8AUgAgAEIATABPAEMASwBFAEQA");
                            break;
                        case 15:
                            token = StringDecoder.Decode("UwBPAFIAVABFAFIAIABPAFAAVABPACAAQgBMAE8AQwBLAEUARAA=");
                            break;
                        case 16:
                            token = StringDecoder.Decode("QwBSAEUARABJAFQAIABTAEUATgBTAE8AUgAgAEUAUgBSAE8AUgA=");
                            break;
                        case 17:
                            token = StringDecoder.Decode("QwBPAEkATgAgAEcATwBJAE4ARwAgAEIAQQBDAEsAVwBBAFIARABTAA==");
                            break;
                        case 18:
                            token = StringDecoder.Decode("QwBPAEkATgAgAFQATwBPACAARgBBAFMAVAA=");
                            break;
                        case 19:
                            token = StringDecoder.Decode("QwBPAEkATgBUACAAVABPAE8AIABTAEwATwBXAA==");
                            break;
                        case 20:
                            token = StringDecoder.Decode("QwAuAE8ALgBTACAATQBFAEMASABOAEkAUwBNACAAQQBDAFQASQBWAEEAVABFAEQA");
                            break;
                        case 21:
                            token = StringDecoder.Decode("RABDAEUAIABPAFAAVABPACAAVABJAE0ARQBPAFUAVAA=");
                            break;
                        case 22:
                            token = StringDecoder.Decode("RABDAEUAIABPAFAAVABPACAATgBPAFQAIABTAEUARQBOAA==");
                            break;
                        case 23:
                            token = StringDecoder.Decode("QwBSAEUAQQBEAEkAVAAgAFMARQBOAFMATwBSACAAUgBFAEEAQwBIAEUARAAgAFQATwBPACAARQBBAFIATABZAA==");
                            break;
                        case 24:
                            token = StringDecoder.Decode("UgBFAEoARQBDAFQAIABDAE8ASQBOACgAUgBFAFAARQBBAFQARQBEACAAUwBFAFEAVQBFAE4AVABJAEEATAAgAFQAUgBJAFAAKQA=");
                            break;
                        case 25:
                            token = StringDecoder.Decode("UgBFAEoARQBDAFQAIABTAEwAVQBHAA==");
                            break;
                        case 26:
                            token = StringDecoder.Decode("UgBFAEoARQBDAFQAIABTAEUATgBTAE8AUgAgAEIATABPAEMASwBFAEQA");
                            break;
                        case 27:
                            token = StringDecoder.Decode("RwBBAE0ARQBTACAATwBWAEUAUgBMAE8AQQBEAA==");
                            break;
                    }

                return token;
            }
        }

    }

}
