/*
 * Defines the binary message exchanged with the serial module, along with the port and validator
 * records it can carry. TCP_data_struct.ToArray writes its fields in a fixed order with
 * BinaryWriter. It writes the nested DAQ_data_struct, then one TcpPortInfo per port, each followed
 * by its TcpValidInfo records. FromArray reads them back in the same order, so every
 * Serialize/DeSerialize pair must change together. Byte arrays are written raw, with no length
 * prefix, so their fixed sizes are part of the format. Counts written ahead of nested records
 * (_PortCount, ValCnt) decide how many records the reader expects.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using MSCPLComms;

namespace SolriNor
{
	public enum TcpCommands 
	{
		SCAN_ALLPORTS, POLL_ONE_DEVICE, SEND, GET_ALLPORTS, DAQ_RW, VERIFY
	}

	public enum ValType {NONE=0, QL1, QL2, QL3, SP1, SP2, NOTEREADER1, NOTEREADER2} ;

	[Serializable]
	public class TcpValidInfo
	{
		/// <summary>
		/// DeviceID starts at this value to mark that no device is online.
		/// </summary>
		public const int	NO_DEVICE_ONLINE	= 29999;
		public byte[]		ProdCode			= new byte[25];
		public byte[]		SerialNum			= new byte[25];
		public ValType		ValidType = ValType.NONE;
		public int			DeviceID	= NO_DEVICE_ONLINE;

		/// <summary>
		/// Writes 25 + 25 + 4 + 4 = 58 bytes. If ProdCode or SerialNum were given another length,
		/// every later field in the stream would shift.
		/// </summary>
		public void Serialize (BinaryWriter bw)
		{
			bw.Write (ProdCode) ;
			bw.Write (SerialNum) ;
			bw.Write ((int)ValidType) ;
			bw.Write (DeviceID) ;
		}
		public void DeSerialize (BinaryReader br)
		{
			// BinaryReader.Read can return fewer than 25 bytes near the end of the stream; any
			// bytes not read keep their previous values, which are zeros on a new object.
			br.Read (ProdCode, 0, 25) ;
			br.Read (SerialNum, 0, 25) ;
			ValidType = (ValType) br.ReadInt32 () ;
			DeviceID = br.ReadInt32 () ;
		}
		/// <summary>
		/// Tests run in order and the first match wins. For example, "QL2-MSC" gives QL2, because
		/// the QL2 test runs before the QL1/MSC one. Matching is case-sensitive, and a null Code
		/// throws.
		/// </summary>
		public static ValType GetValType (string Code)
		{
			if (Code.IndexOf ("SP-2") != -1)
				return ValType.SP2 ;
			if (Code.IndexOf ("SP-1") != -1)
				return ValType.SP1 ;
			if (Code.IndexOf ("QL3")  != -1  || Code.IndexOf ("MS3") != -1)
				return ValType.QL3 ;
			if (Code.IndexOf ("QL2") != -1  || Code.IndexOf ("MS2") != -1)
				return ValType.QL2 ;
			if (Code.IndexOf ("QL1") != -1  || Code.IndexOf ("MSC") != -1)
				return ValType.QL1 ;
			return ValType.NONE ;
		}
	}

	[Serializable]
	public class TcpPortInfo
	{
		public byte[]	PortName = new byte [20] ;
		
		public byte		NamaSupported			= 0 ;
		public byte		CCTalkSupported		    = 0 ;
        public byte     NoteReaderSupported     = 0 ;
		public int ValCnt ;
		public TcpValidInfo[] _ValidInfoArr ;

		/// <summary>
		/// ProdCode gets the product code and software revision joined by ';', cut to 25 bytes; a
		/// 20-character code plus ";" plus a 6-character revision (27 bytes) keeps only the first
		/// 25. The type is taken from the product code alone.
		/// </summary>
		public void AddValidatorInfo (Hashtable vals)
		{
			ArrayList ar = new ArrayList() ;
			foreach (ValidatorInfo vi in vals.Values)
			{
				TcpValidInfo tvi = new TcpValidInfo () ;
				
				byte [] bArr = Encoding.ASCII.GetBytes (vi.ProductCode + ";" + vi.SoftwareRevision) ;
				Array.Copy (bArr, 0, tvi.ProdCode, 0, Math.Min (bArr.Length, tvi.ProdCode.Length)) ;
				bArr = Encoding.ASCII.GetBytes (vi.SerialNumber);
				Array.Copy (bArr, 0, tvi.SerialNum, 0, Math.Min (bArr.Length, tvi.SerialNum.Length)) ;
				tvi.ValidType = TcpValidInfo.GetValType (vi.ProductCode) ;
				tvi.DeviceID = vi.DeviceID ;

				ar.Add (tvi) ;
				ValCnt++ ;
			}
			_ValidInfoArr = (TcpValidInfo[])ar.ToArray (typeof(TcpValidInfo)) ;
		}

		/// <summary>
		/// Writes 20 + 3 + 4 bytes plus 58 for each validator, and expects _ValidInfoArr to hold at
		/// least ValCnt entries.
		/// </summary>
		public void Serialize (BinaryWriter bw)
		{
			bw.Write (PortName) ;
			bw.Write (NamaSupported) ;
			bw.Write (CCTalkSupported) ;
            bw.Write(NoteReaderSupported) ;
			bw.Write (ValCnt) ;
			for (int i=0; i < ValCnt ; i++)
			{
				TcpValidInfo tvi = _ValidInfoArr[i];
				tvi.Serialize (bw) ;
			}
		}
		public void Deserialize (BinaryReader br)
		{
			br.Read (PortName, 0, 20) ;
			NamaSupported = br.ReadByte () ;
			CCTalkSupported = br.ReadByte() ;
			NoteReaderSupported = br.ReadByte ();
			ValCnt = br.ReadInt32 () ;
			_ValidInfoArr = new TcpValidInfo[ValCnt] ;
			for (int i=0; i < ValCnt ; i++)
			{
				TcpValidInfo tvi = new TcpValidInfo () ;
				tvi.DeSerialize (br) ;
				_ValidInfoArr[i] = tvi ;
			}
		}

		public string GetPortName()
		{
			return TCP_data_struct.GetStringFromByteArray(PortName) ;
		}

		/// <summary>
		/// Drops the first three characters and parses the rest, so "COM12" gives 12. A null name,
		/// "COM", or a name with non-digits after the prefix lands in the catch and gives -1.
		/// </summary>
		public int GetPortNumber ()
		{
			try
			{
				string Port = GetPortName() ;
				Port = Port.Substring (3) ;
				int PortNumber = int.Parse (Port) ;
				return PortNumber ;
			}
			catch
			{
			}
			return -1 ;
		}
	}
	[Serializable]
	public class DAQ_data_struct 
	{
		public byte		DeviceEnum	= 0 ;
		public byte		Command;
		public byte		Chan;
		public byte		dir1to8;
		public byte		dir8to16;
		public byte		state1to8;
		public byte		state9to16;
		public byte		Update;
		public float	V			= 22.22f;

		/// <summary>
		/// Writes eight single bytes and one 4-byte float, 12 bytes in all.
		/// </summary>
		public void Serialize (BinaryWriter bw)
		{
			bw.Write (DeviceEnum) ;
			bw.Write (Command) ;
			bw.Write (Chan) ;
			bw.Write (dir1to8) ;
			bw.Write (dir8to16) ;
			bw.Write (state1to8) ;
			bw.Write (state9to16) ;
			bw.Write (Update) ;
			bw.Write (V) ;
		}
		public void DeSerialize (BinaryReader br)
		{
			DeviceEnum = br.ReadByte () ;
			Command = br.ReadByte () ;
			Chan = br.ReadByte ();
			dir1to8 = br.ReadByte () ;
			dir8to16 = br.ReadByte () ;
			state1to8 = br.ReadByte () ;
			state9to16 = br.ReadByte () ;
			Update = br.ReadByte () ;
			V = br.ReadSingle () ;
		}
	} ;
	public enum DAQ_Command
	{
		ANALOG, DIGITAL
	};
	[Serializable]
	public class TCP_data_struct
	{
		/// <summary>
		/// Written first by ToArray; FromArray reads it back without comparing it.
		/// </summary>
		public int						_MagicNumber		= 857636525;
		/// <summary>
		/// ToArray overwrites this slot with the total packet length, so any value set here
		/// beforehand is not sent.
		/// </summary>
		public int _Length ;
		public int						_IntDeviceID		= -1;
		public TcpCommands				_Command ;
		public int _PortCount = 0 ;
		public int						_RxBuffLen ;
		/// <summary>
		/// Buffer sizes of 256, 256, 100 and 300 are what FromArray reads back, so resizing any of
		/// them breaks the layout.
		/// </summary>
		public byte[]					_RxBuffer			= new byte[256] ;
		public int						_TxBuffLen ;
		public byte[]					_TxBuffer			= new byte[256] ;
		public int						_TimeOut			= -1;
		public int _ProtocolType;
		public int _ResponseType;
		public byte[]					_ErrorDescription	= new byte[100] ;
		public byte[]					_DataBuffer			= new byte[300] ;
		public DAQ_data_struct			Dao					= new DAQ_data_struct() ;
		public int						OnlyValraraDevice ;
		/// <summary>
		/// Must equal ReservedBuffer's length for the reader to consume exactly the bytes written
		/// after the port records.
		/// </summary>
		public int						ReservedBufSize ;
		public TcpPortInfo[]			TcpPortInfo;
		public byte[]					ReservedBuffer		= new byte[0] ;
		
		public TCP_data_struct ()
		{
			Dao.DeviceEnum = 0 ;
			ReservedBufSize = 0 ;
		}

		public void SendToClient ()
		{
			_Command = TcpCommands.SEND ;
		}

		/// <summary>
		/// Decodes the whole array as ASCII and cuts it at the first NUL, so the bytes C,O,M,1,0,0
		/// give "COM1". With no NUL, the whole array is returned. A null array is caught and gives
		/// null.
		/// </summary>
		public static string GetStringFromByteArray (byte [] barr)
		{
			string ret = null ;
			try
			{
				ret = Encoding.ASCII.GetString (barr) ;
				int StrLen = ret.Length ;
				for (int i=0; i < ret.Length ; i++)
				{
					if (ret[i] == 0)
					{
						StrLen = i ;
						break ;
					}
				}
				
				return ret.Substring (0, StrLen) ;
			}
			catch
			{
				return null ;
			}
		}
		
		/// <summary>
		/// GetStringFromByteArray already catches its own errors and returns null, so a null buffer
		/// yields null rather than the fallback text.
		/// </summary>
		public string GetErrorDescription ()
		{
			try
			{
				return GetStringFromByteArray (this._ErrorDescription) ;
			}
			catch
			{
				return "No description available" ;
			}
		}
		
		/// <summary>
		/// Clears the buffer, then copies at most 100 bytes. A text of 100 or more characters
		/// leaves no closing NUL, so reading it back returns all 100 bytes. A null descr throws.
		/// </summary>
		public void WriteErrorDescription (string descr)
		{
			byte[] descrBytes = Encoding.ASCII.GetBytes (descr) ;
			Array.Clear (this._ErrorDescription, 0, this._ErrorDescription.Length) ;
			Array.Copy (descrBytes, 0, this._ErrorDescription, 0, Math.Min (descrBytes.Length, this._ErrorDescription.Length)) ;
		}

		/// <summary>
		/// Reads _DataBuffer up to its first zero byte, or all 300 bytes if it has none.
		/// </summary>
		public string GetConfigPath () 
		{
			int len=0 ;
			for (len = 0 ; len < this._DataBuffer.Length ; len++)
			{
				if (this._DataBuffer[len] == 0)
					break ;
			}
			byte[] barr2 = new byte[len] ;
			Array.Copy (this._DataBuffer, barr2, len) ;
			string dir = Encoding.ASCII.GetString (barr2) ;
			return dir ;
		}

		/// <summary>
		/// Includes only ports that appear in the live enumeration and also have an entry in
		/// portsHt, so _PortCount equals the array length. NoteReaderSupported is left at 0. A port
		/// name longer than 20 ASCII bytes makes Array.Copy throw. When no port qualifies,
		/// TcpPortInfo keeps its earlier value.
		/// </summary>
		public void AddPorts (Hashtable portsHt, bool OnlyUsbApi)
		{
			ArrayList openPorts = PortsEnum.EnumeratePorts (OnlyUsbApi) ;
			ArrayList pil = new ArrayList () ;
			_PortCount = 0 ;
			foreach (string portName in openPorts)
			{
				OpenPortInfo opi = (OpenPortInfo) portsHt[portName] ;
				if (opi == null)
					continue ;
				TcpPortInfo tpi = new TcpPortInfo() ;
				tpi.CCTalkSupported = Convert.ToByte (opi.IsProtocolSupported (ProtocolType.CCTalk)) ;
                tpi.NamaSupported = Convert.ToByte(opi.IsProtocolSupported(ProtocolType.Brasanix));
				byte[] nameBytes = Encoding.ASCII.GetBytes (opi.PortName) ;
				Array.Copy (nameBytes, 0, tpi.PortName, 0, nameBytes.Length) ;

				tpi.AddValidatorInfo (opi.ValidatorsHT) ;
				pil.Add (tpi) ;
				_PortCount ++ ;
			}
			if (_PortCount > 0)
			{
				this.TcpPortInfo = (TcpPortInfo[])pil.ToArray (typeof(TcpPortInfo)) ;
			}
		}
		#region Convert
		/// <summary>
		/// The fixed part is 972 bytes: 16 bytes of header, then port count, Rx and Tx lengths and
		/// buffers, timeout, protocol, response, 100 + 300 bytes, 12 for DAQ, and two ints. Port
		/// records and ReservedBuffer follow, so with no ports and an empty reserved buffer the
		/// packet is exactly 972 bytes.
		/// </summary>
		public byte[] ToArray ()
		{
			MemoryStream ms = new MemoryStream () ;
			BinaryWriter bw = new BinaryWriter (ms) ;
			bw.Write (_MagicNumber) ;
			bw.Write (_Length) ;
			bw.Write (_IntDeviceID) ;
			bw.Write ((int)_Command) ;
			
			bw.Write (_PortCount) ;
			bw.Write (_RxBuffLen) ;
			bw.Write (_RxBuffer) ;
			bw.Write (_TxBuffLen) ;
			bw.Write (_TxBuffer) ;
			bw.Write (_TimeOut) ;
			bw.Write (_ProtocolType) ;
			bw.Write (_ResponseType) ;
			bw.Write (_ErrorDescription) ;
			bw.Write (_DataBuffer) ;
			Dao.Serialize (bw) ;
			bw.Write (OnlyValraraDevice) ;
			bw.Write (ReservedBufSize) ;

			// A nonzero count with a null array throws here; an array shorter than the count
			// throws inside the loop instead.
			if (_PortCount != 0)
				if (this.TcpPortInfo == null)
					throw new Exception ("TcpPortInfo = null") ;

			for (int i=0; i < _PortCount; i++)
			{
				this.TcpPortInfo[i].Serialize (bw) ;
			}

			bw.Write (ReservedBuffer) ;

			byte[] packet = ms.ToArray() ;
			byte[] lengthBytes = BitConverter.GetBytes (packet.Length) ;
			// The total length is known only after everything is written, so it is patched into
			// bytes 4–7, the slot _Length was written to.
			Array.Copy (lengthBytes, 0, packet, 4, 4) ;
			return packet ;
		}

		/// <summary>
		/// Reads in the same order ToArray writes. ReadInt32 throws if the input ends early, while
		/// ReadBytes just returns fewer bytes. Trailing bytes beyond what the fields need are
		/// ignored.
		/// </summary>
		public void FromArray (byte[] barr) 
		{
			MemoryStream ms = new MemoryStream (barr) ;
			BinaryReader br = new BinaryReader (ms) ;
			
			_MagicNumber = br.ReadInt32 () ;
			_Length = br.ReadInt32 () ;
			_IntDeviceID = br.ReadInt32 () ;
			_Command = (TcpCommands) br.ReadInt32 () ;
			_PortCount = br.ReadInt32 () ;
			_RxBuffLen = br.ReadInt32 () ;
			_RxBuffer = br.ReadBytes (256) ;
			_TxBuffLen = br.ReadInt32 () ;
			_TxBuffer = br.ReadBytes (256) ;
			_TimeOut = br.ReadInt32 () ;
			_ProtocolType = br.ReadInt32 () ;
			_ResponseType = br.ReadInt32 () ;
			_ErrorDescription = br.ReadBytes (100) ;
			_DataBuffer = br.ReadBytes (300) ;
			Dao.DeSerialize (br) ;
			OnlyValraraDevice = br.ReadInt32 () ;
			ReservedBufSize = br.ReadInt32 () ;

			// Always allocates the array, so zero ports gives an empty array, not null.
			this.TcpPortInfo = new TcpPortInfo[_PortCount] ;
			for (int i=0; i < _PortCount; i++)
			{
				TcpPortInfo tpi = new TcpPortInfo () ;
				tpi.Deserialize (br) ;
				this.TcpPortInfo[i] = tpi ;
			}
			// A size above 1000 leaves ReservedBuffer as it was and stops reading. A negative size
			// makes the allocation throw.
			if (ReservedBufSize > 1000)
				return ;
			ReservedBuffer = new byte[ReservedBufSize] ;
			// If the packet ends early, fewer bytes are read and the rest of ReservedBuffer stays
			// zero.
			br.Read (ReservedBuffer, 0, ReservedBufSize) ;
		}
        #endregion
	}

	public class TreeNodeTagInfo
	{
		public ValType _ValType ;
	}
}
