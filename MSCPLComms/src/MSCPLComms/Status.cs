/*
 * Five outcome codes: busy, error, timeout, OK and an informational value.
 */
namespace MSCPLComms
{
    public enum Status
    { BUSY, ERROR, TIMEOUT, OK, INFO }
}
