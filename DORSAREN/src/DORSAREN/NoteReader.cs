/*
 * Drives a ccTalk note reader for PollableDevice. IniDevice resets the event counter, reads each
 * category's name into m_NoteNames (keyed by category minus one), probes coupon support, then
 * sends two set-up commands. Poll reads the device's event buffer, compares its counter with
 * m_LastEventCounter, and replays up to five new events oldest first as note events, using
 * GetNoteValue for amounts. SetCurrencyEnabled reads the current mask, sets bits for matching
 * names and writes it back. Poll and SetCurrencyEnabled rely on IniDevice having filled the name
 * table and reset the counter first.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SolriNor;

namespace DORSAREN
{
	//this class is used for Note Readers.
    public class NoteReader : PollableDevice
	{
        #region Constructor, Destructor

        public NoteReader(ValraraSDK core) : base(core)
        {
            m_NoteNames = new Hashtable();
        }
        #endregion

		#region Constants
		/// <summary>
		/// Category number used for the coupon. Its key in m_NoteNames is 254, and KeepHoldingNote
		/// also sends it as the argument of the 0x9A command.
		/// </summary>
		public const int CouponIndex = 255;
		#endregion

		#region Fields
		/// <summary>
		/// A value of -1 means no baseline yet. IniDevice sets it that way, and Poll then takes the
		/// next counter reading without reporting events.
		/// </summary>
		private int m_LastEventCounter;
		/// <summary>
		/// Keys are category minus one and values are 7-character ASCII names. Only names that
		/// differ from the decoded comparison string are stored, so the keys can have gaps.
		/// </summary>
		private Hashtable m_NoteNames;
        // Event trigger when the note is fed in the Note Reader
        private CoinOrNoteEventDelegate m_NoteFeedEvent;
        private ProgressDel m_ProgressEvent;
        /// <summary>
        /// Set to true only by IniDevice, and only when the coupon category returns a stored name.
        /// ReadBarcode checks it before talking to the device.
        /// </summary>
        private bool m_CouponSupported = false;
		#endregion

		#region Properties
        public event CoinOrNoteEventDelegate NoteFeedEvent
        {
            add
            {
                // Delegate.Combine returns the added handler when none are subscribed yet, and
                // Delegate.Remove returns null once the last handler is removed.
                m_NoteFeedEvent = (CoinOrNoteEventDelegate)Delegate.Combine(m_NoteFeedEvent, value);
            }
            remove
            {
                m_NoteFeedEvent = (CoinOrNoteEventDelegate)Delegate.Remove(m_NoteFeedEvent, value);
            }
        }
        public event ProgressDel ProgressEvent
        {
            add
            {
                m_ProgressEvent = (ProgressDel)Delegate.Combine(m_ProgressEvent, value);
            }
            remove
            {
                m_ProgressEvent = (ProgressDel)Delegate.Remove(m_ProgressEvent, value);
            }
        }
        protected override CoinOrNoteEventDelegate DeviceEvent
        {
            get { return m_NoteFeedEvent; }
        }
        //CurrencyCount is inherited from PollableDevice
        public override int CurrencyCount
        {
            get
            {
                // Counts only stored names, so a supported coupon counts as one extra type and
                // skipped categories are not counted.
                return m_NoteNames.Count;
            }
        }
		#endregion

		#region Communications
		public override void StartPolling()
		{
		    base.StartPolling();
		}

        //for Note Readers we need to query the attached peripheral to find out which notes are currently supported
        //(counts coupon as a separate type along with each separate note)
        public override void IniDevice()
		{
			try
			{
			    // Clearing the counter makes the next Poll record a baseline rather than report
			    // events left over from before initialisation.
			    m_LastEventCounter = -1;

				//get credit definitions
				byte[] Data = new byte[1];	//get info
				// The response replaces Data through ref. The code below reads the reply's payload
				// from index 4 onward.
				if (!SendCCTalkCommand(0xf7, ref Data))
					return;

				// The first payload byte sets how many categories the loop asks about, starting at
				// category 1.
				int NoteCount = Data[4];

                byte ByCountryCode1 = 0x00;
                byte ByCountryCode2 = 0x00;
                // The first stored name supplies the two bytes later sent with command 0x9b.
                bool countryFound = false;

				//get description of each, including Coupon (255)
				for (int Cat = 1; Cat <= NoteCount; Cat++)
				{
					Data = new byte[1];
					Data[0] = (byte)Cat;
					if (!SendCCTalkCommand(0x9d, ref Data))
						return;


					// Takes 7 ASCII bytes starting at payload index 4 as the category name.
					string Name = Encoding.ASCII.GetString(Data, 4, 7);
                    // Names equal to the decoded comparison string are not stored, so that
                    // category has no key and GetNoteName returns null for it.
                    if (Name != StringDecoder.Decode("LgAuAC4ALgAuAC4ALgA="))
                    {
						m_NoteNames[Cat - 1] = Name;
                        if (!countryFound)
                        {
                            // These are the first two characters of the first stored name, taken
                            // as raw bytes.
                            ByCountryCode1 = Data[4];
                            ByCountryCode2 = Data[5];
                            countryFound = true;
                        }
                    }
				}

				// The coupon is queried on its own because category 255 lies outside the
				// 1..NoteCount loop.
				Data = new byte[1];
				Data[0] = CouponIndex;

				if (!SendCCTalkCommand(0x9d, ref Data))
					return;

				string CouponName = Encoding.ASCII.GetString(Data, 4, 7);
                if (CouponName != StringDecoder.Decode("LgAuAC4ALgAuAC4ALgA="))
				{
					//its a coupon
					m_NoteNames[CouponIndex - 1] = CouponName;
					m_CouponSupported = true;
				}
                
                Data = new byte[2];
                Data[0] = ByCountryCode1;
                Data[1] = ByCountryCode2;

                // The reply length picks the mask width. A 9-byte reply carries four payload bytes
                // (indices 4 to 7), and a 7-byte reply carries two (indices 4 and 5).
                if (!SendCCTalkCommand(0x9b, ref Data))
                    return;


                // Data is rebuilt to hold only the payload bytes. Its new length of 4 means the
                // 7-byte check below cannot also match.
                if (Data.Length == 9)
                {
                    //32-bit
                    byte[] note_info = new byte[4];

                    Array.Copy(Data, 4, note_info, 0, 4);

                    Data = new byte[4];
                    Data[0] = note_info[0];
                    Data[1] = note_info[1];
                    Data[2] = note_info[2];
                    Data[3] = note_info[3];


                }
                if (Data.Length == 7)
                {
                    //16-bit
                    byte[] note_shortInfo = new byte[2];

                    Array.Copy(Data, 4, note_shortInfo, 0, 2);
                    Data = new byte[2];
                    Data[0] = note_shortInfo[0];
                    Data[1] = note_shortInfo[1];


                }
                // Sends the extracted payload bytes back unchanged with 0xe7, the same command
                // SetCurrencyEnabled uses to write its mask.
                if (!SendCCTalkCommand(0xe7, ref Data))
                    return;
                Data = new byte[1];
                Data[0] = 0x01;
                
                // The last set-up command, sent with argument 1. A failure here returns silently,
                // with names already stored.
                if (!SendCCTalkCommand(0xe4, ref Data))
                    return;
			}
			catch (Exception e)
			{
				// Exceptions, such as a reply too short for the indices used, are recorded rather
				// than rethrown. Any names stored so far remain in the table.
				_sdkcore.AddError(StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAEkAbgBpAEQAZQB2AGkAYwBlACgAKQA6AA==") + e.Message);				
			}
		}

		//reads the barcode text held by the note reader, if coupons are supported
		private string ReadBarcode()
		{
			// Without coupon support this returns null without sending anything.
			if (!m_CouponSupported)
				return null;

			byte[] Data = null;
			if (!SendCCTalkCommand(0x81, ref Data))	//0x81 is read barcode data
				return null;

			// Byte 1 of the reply is used as the text length, starting at payload index 4.
			return Encoding.ASCII.GetString(Data, 4, Data[1]);
		}

        //sets the enabled state of each currency whose name contains the given text
		public override void SetCurrencyEnabled(string CurrencyPartialName, bool Val)
		{
            bool Found = false;
            byte[] Data = null;

            // Reads the current mask. A 9-byte reply means a four-byte mask; any other length is
            // treated as two bytes.
            if (!SendCCTalkCommand(0xe6, ref Data))
                return;

            bool is32Bit = Data.Length == 9;
            ushort info = 0;
            int info32 = 0;
            byte[] b = new byte[2];
            byte[] b32 = new byte[4];

            if (Data.Length == 9)
            {
                //32-bit
                info32 = BitConverter.ToInt32(Data, 4);

            }
            else
            {
                //16-bit
                info = BitConverter.ToUInt16(Data, 4);
            }
            

            // IndexOf is case-sensitive, and every name containing the text matches, so "10" also
            // selects a name containing "100". Each match passes its table key (category minus
            // one) as the bit position.
            foreach (int Cat in m_NoteNames.Keys)
			{
				if (m_NoteNames[Cat].ToString().IndexOf(CurrencyPartialName) != -1)
				{
					Found = true;
					
                    if (is32Bit)
                    {
                        SetBit32(ref info32,Cat, Val);
                    }
                    else
                    {
                        SetBit16(ref info, Cat, Val);
                    }
				}
			}

			// Throwing before the write leaves the device's mask unchanged when nothing matched.
			if (!Found)
				throw new Exception(StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFMAZQB0AEMAdQByAHIAZQBuAGMAeQBFAG4AYQBiAGwAZQBkACgAKQAgAHQAaABlACAAYwB1AHIAcgBlAG4AYwB5ACAA") +
								CurrencyPartialName + StringDecoder.Decode("IABuAG8AdAAgAGYAbwB1AG4AZAA="));
            
            // The changed mask is turned back into bytes and written with the same width it was
            // read in.
            if (is32Bit)
            {
                byte[] bytes = BitConverter.GetBytes(info32);
                b32[0] = bytes[0];
                b32[1] = bytes[1];
                b32[2] = bytes[2];
                b32[3] = bytes[3];
                if (!SendCCTalkCommand(0xe7, ref b32))
                    return;
            }
            else
            {
                byte[] bytes = BitConverter.GetBytes(info);
                b[0] = bytes[0];
                b[1] = bytes[1];
                if (!SendCCTalkCommand(0xe7, ref b))
                    return;
            }
		}

        //sends a request to take the note from escrow to the cache box
        public void SendToCacheBox()
		{
			try
			{
				//route note to the stacker
				byte[] Data = new byte[1];
				Data[0] = 0x01;

                // The same 0x9A command is used with argument 1 here, 0 in ReturnNote and 255 in
                // KeepHoldingNote. Only the argument differs.
                if (!SendCCTalkCommand(0x9a, ref Data))
					return;

                _sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFMAZQBuAGQAVABvAEMAYQBjAGgAZQBCAG8AeAAoACkA"));
			}
			catch (Exception e)
			{
				_sdkcore.AddError(StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFMAZQBuAGQAVABvAEMAYQBjAGgAZQBCAG8AeAAoACkAOgA=") + e.Message);				
			}
		}
		#endregion

		//return text description of note where cat is the index which is Note Catgeory-1
		public string GetNoteName(int Cat)
		{
			// Cat is the device category number and the table key is Cat minus one. The method
			// returns null for unknown categories and for names that are blank after trimming.
			if (!m_NoteNames.ContainsKey(Cat - 1))
				return null;

			string name = (string)m_NoteNames[Cat - 1];
			if (name != null)
			{
				name = name.Trim();
				if (name.Length == 0)
					name = null;
			}
			return name;
		}


		//gets the note value of the position in the cat matrix tell us what a note is worth.  This is used to calc dollar values.  
        public virtual double GetNoteValue(int Cat)
        {
            int id = 0;
            try
            {
                // Categories of zero or below return -1 straight away, without logging.
                if (Cat > 0)
                {
                    string name = (string)m_NoteNames[Cat - 1];

                    // Splits the name with a decoded regular expression and takes the first piece
                    // that is not blank after trimming. For example, pieces "" and " 20 " give
                    // "20", which is then parsed.
                    Regex r = new Regex(StringDecoder.Decode("WwBeADAALQA5AF0A"));
                    string[] s = r.Split(name);
                    string price = null;
                    foreach (string str in s)
                    {
                        string tmp = str;
                        if (tmp != null)
                        {
                            tmp = tmp.Trim();
                            if (tmp.Length != 0)
                            {
                                price = tmp;
                                break;
                            }
                        }
                    }
                    // A missing key gives a null name, and Regex.Split throws on null. Int32.Parse
                    // throws on null or non-numeric text. Both cases go to the catch, which
                    // returns -1.
                    id = Int32.Parse(price);
                }
                else
                    return -1;
            }
            catch (Exception ex)
			{
	            _sdkcore.AddError(StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAEcAZQB0AE4AbwB0AGUAVgBhAGwAdQBlACgAKQA6AA==") + ex.Message);				
	            id = -1;
			}
            _sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAEcAZQB0AE4AbwB0AGUAVgBhAGwAdQBlACgAKQA=") + id.ToString());
            // The result is always a whole number returned as a double, or -1 on failure.
            return id;
        }

        //sends a request to return a note (from short escrow) (ccTalk)
		public void ReturnNote()
		{
			byte[] Data = new byte[1];
			Data[0] = 0x00;

            if (!SendCCTalkCommand(0x9A, ref Data))
				return;

            _sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFIAZQB0AHUAcgBuAE4AbwB0AGUAKAApAA=="));
		}

        //this sends a request to keep holding the note in escrow
        public void KeepHoldingNote()
        {
            byte[] Data = new byte[1];
            Data[0] = CouponIndex;

            if (!SendCCTalkCommand(0x9A, ref Data))
                return;

            _sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAEsAZQBlAHAASABvAGwAZABpAG4AZwBOAG8AdABlACgAKQA="));
        }

        //polls the device for status
        public override void Poll()
		{
            // Does nothing until polling has been started.
            if (!PollStarted)
                return;

			byte[] Response = null;
			_sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKAApACAAcwB0AGEAcgB0AA=="));

			try
			{
                // A failed exchange sets the timeout code and raises an ERROR event with an empty
                // name, leaving the counter unchanged.
                if (!SendCCTalkCommand(0x9f, ref Response))
                {
                    ErrorCode = (int)InternalErrorCodes.COMMS_ERROR_TIMEOUT;
                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, 0, "", -1, Status.ERROR);
                    return;
                }

                // Short replies whose byte 3 is 0x06 are ignored without touching the counter.
                if (Response.Length < 7)
                {
                    if (Response[3] == 0x06)
                        return;
                }

				//parse actual status
				int Last = Response[4];
				// A counter of 0 is treated as a power-on reset. The method stores 0 and raises
				// the reset event without reading any event pairs.
				if (Last == 0x00)
				{
					m_LastEventCounter = Last;
					ErrorCode = (int)InternalErrorCodes.RESET_ON_POWER_ON;
                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, 0, StringDecoder.Decode("TgBvAHQAZQByAGUAYQBkAGUAcgAgAFIAZQBzAGUAdAAoAHAAbwB3AGUAcgApAA=="), 0, Status.SENT_TO_CACHE_BOX);
					return;
				}

				//the first poll only records the event counter
				if (m_LastEventCounter == -1)
                {
                    // The first reading after IniDevice only sets the baseline.
                    m_LastEventCounter = Last;
					return;
				}

				// The counter skips 0 after a reset, so wrap-around subtracts one more. For
				// example, going from 254 to 2 gives 2 - 254 = -252, and 256 - 252 - 1 = 3 events
				// (255, 1, 2).
				int Delta = Last - m_LastEventCounter;
				if (Delta < 0)
					Delta = 0x100 + Delta - 1;

				m_LastEventCounter = Last;

				// The cap matches the five category/event pairs read from indices 5 to 14; older
				// events beyond five are dropped.
				if (Delta > 5)
					Delta = 5;

				//go through each transaction backwards to build up credit
                if (Delta > 0)
                {
                    // Index 5 holds the newest pair, so counting d down replays the oldest first.
                    // For Delta 3, pairs are read at 9, 7, then 5.
                    for (int d = Delta - 1; d > -1; d--)
					{
						int i = (d * 2) + 5;
						byte cat = Response[i];	//note catagory
						byte evt = Response[i + 1];	//event code (credit, escrow etc)

						// A nonzero category means a note event. A zero category means the event
						// byte is a status or error code.
						if (cat > 0)
						{
							//cat=n+1 where n is position because catagory starts at 1

							double v = GetNoteValue(cat);
							switch (evt)
							{
								case 0x00: //credit
								    if (cat == CouponIndex)
                                        RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], 0, Status.SENT_TO_CACHE_BOX);
								    else
                                        RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], v, Status.SENT_TO_CACHE_BOX);
									_sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKAAxACkALAA=") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.SENT_TO_CACHE_BOX);
								    break;
								case 0x01:	//note is in escrow
									if (cat == CouponIndex)
                                        RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], 0, Status.BILL_HELD_IN_ESCROW);
									else
                                        RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], v, Status.BILL_HELD_IN_ESCROW);
									_sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKAAyACkALAA=") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.BILL_HELD_IN_ESCROW);
									break;
							}
							// Pauses the polling thread for 100 ms after each note event.
							Thread.Sleep(100);
						}
						else
						{
							//status and error events
							ErrorCode = evt;
							switch (evt)
							{
								case 20: //barcode ticket
									// Returns null when coupons are not supported, and that null
									// is passed on as the event text.
									string barcode = ReadBarcode();
                                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, -1, barcode, -1, Status.BARCODE);
									_sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKABpAG4AZgBvACkALAA=") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.BARCODE);
									break;
								case 0x00:
                                    // Here cat is 0, so the lookup uses key -1, which has no entry
                                    // and yields a null name.
                                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], -1, Status.MASTER_INHIBIT);
									_sdkcore.Log(LogLevel.all, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKABpAG4AZgBvACkALAA=") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.MASTER_INHIBIT);
									break;
								case 0x01:
                                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, cat, (string)m_NoteNames[cat - 1], -1, Status.BILL_RETURNED);
									_sdkcore.Log(LogLevel.error, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKABlAHIAcgBvAHIAMQApACwA") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.BILL_RETURNED);
									break;
								default:
                                    // Any other status code raises a generic ERROR event. The log
                                    // line records the BILL_RETURNED status text.
                                    RaiseCoinOrNoteEvent(DeviceType, SerialNumber, 0, "", -1, Status.ERROR);
									_sdkcore.Log(LogLevel.error, StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKABlAHIAcgBvAHIAMgApACwA") + SerialNumber + StringDecoder.Decode("LAA=") + cat + StringDecoder.Decode("LAA=") + Status.BILL_RETURNED);
									break;
							}
						}
					}
                }
			}
			catch (Exception ex)
			{
				// Exceptions are recorded, but the counter has already advanced, so the events in
				// this reply are not read again.
				_sdkcore.AddError(StringDecoder.Decode("TgBvAHQAZQBSAGUAYQBkAGUAcgAuAFAAbwBsAGwAKAApADoA") + ex.Message);
			}
		}

		public override string ErrorDescription
		{
			get
			{
				// This decoded text is kept when ErrorCode matches no case below.
				string err = StringDecoder.Decode("TgBPACAARABFAFMAQwBSAEkAUABUAEkATwBOAA==");

                // Codes 2 to 21 come from status bytes set in Poll, and the last two cases are
                // internal codes. Codes such as 0, 1 and 19 fall to the default text.
                switch (ErrorCode)
				{
					case 2:
					case 3: err = StringDecoder.Decode("SQBOAFYAQQBMAEkARAAgAEIASQBMAEwA"); break;
					case 4:
					case 5: err = StringDecoder.Decode("SQBOAEgASQBCAEkAVABFAEQAIABCAEkATABMAA=="); break;
					case 6:
					case 7: err = StringDecoder.Decode("QgBJAEwATAAgAEoAQQBNAE0ARQBEACAASQBOACAAUwBUAEEAQwBLAEUAUgA="); break;
					case 8: err = StringDecoder.Decode("QgBJAEwATAAgAFAAVQBMAEwARQBEACAAQgBBAEMASwBXAEEAUgBEAFMA"); break;
					case 9: err = StringDecoder.Decode("QgBJAEwATAAgAFQAQQBNAFAARQBSAA=="); break;
					case 10: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAE8ASwA="); break;
					case 11: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAFIARQBNAE8AVgBFAEQA"); break;
					case 12: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAEkATgBTAEUAUgBUAEUARAA="); break;
					case 13: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAEYAQQBVAEwAVABZAA=="); break;
					case 14: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAEYAVQBMAEwA"); break;
					case 15: err = StringDecoder.Decode("UwBUAEEAQwBLAEUAUgAgAEoAQQBNAE0ARQBEAA=="); break;
					case 16: err = StringDecoder.Decode("QgBJAEwATAAgAEoAQQBNAE0ARQBEACAASQBOACAAVABSAEEATgBTAFAATwBSAFQA"); break;
					case 17: err = StringDecoder.Decode("TwBQAFQATwAgAEYAUgBBAFUARAAgAEQARQBUAEUAQwBUAEUARAA="); break;
					case 18: err = StringDecoder.Decode("UwBUAFIASQBOAEcAIABGAFIAQQBVAEQAIABEAEUAVABFAEMAVABFAEQA"); break;
                    case 20: err = StringDecoder.Decode("QgBBAFIAQwBPAEQARQAgAEQARQBUAEUAQwBUAEUARAA="); break;
                    case 21: err = StringDecoder.Decode("VQBOAEsATgBPAFcATgAgAEIASQBMAEwAIABTAFQAQQBDAEsARQBEAA=="); break;

                    case (int)InternalErrorCodes.COMMS_ERROR_TIMEOUT: err = StringDecoder.Decode("QwBPAE0ATQBTACAARQBSAFIATwBSACgAVABJAE0ARQBPAFUAVAApAA=="); break;	//our own timeout
                    case (int)InternalErrorCodes.RESET_ON_POWER_ON: err = StringDecoder.Decode("UgBFAFMARQBUAF8ATwBOAF8AUABPAFcARQBSAF8ATwBOACAAKAAgAEUAVgBFAE4AVAAgAEMATwBVAE4AVABFAFIAIAAwACAAKQA="); break;
					default:
						break;
				}

                return err;
			}

		}
	}
}
