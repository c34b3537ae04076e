/*
 * Clients get these as ints, so their order fixes the numbers sent.
 */
namespace MSCPLComms
{
    public enum ResponseType
    { AK, RETRANSMIT, NAK, BUSY, BAD_PARAM, ERROR, DATA, Unknown }
}
