namespace MSCPLComms
{
    /// <summary>
    /// The last Brasanix exchange: the frame sent, the bytes received and how it ended.
    /// A frame ends with one checksum byte, the low byte of the sum of the bytes before it.
    /// </summary>
    public class BrasanixParamContainer
    {
        public StatusContainer StatusContainer = new StatusContainer();
        public ResponseType ResponseType = ResponseType.Unknown;
        public byte[] TxData;
        public byte[] RxData;

        public static byte CheckSum(byte[] Data, int Length)
        {
            int sum = 0;
            for (int i = 0; i < Length; i++)
                sum += Data[i];
            return (byte)sum;
        }

        public byte[] AttachCheckSum(byte[] Data)
        {
            byte[] ret = new byte[Data.Length + 1];
            Data.CopyTo(ret, 0);
            ret[Data.Length] = CheckSum(Data, Data.Length);
            return ret;
        }

        public bool IsCheckSumOK
        {
            get
            {
                return RxData != null && RxData.Length > 1
                    && CheckSum(RxData, RxData.Length - 1) == RxData[RxData.Length - 1];
            }
        }
    }
}
