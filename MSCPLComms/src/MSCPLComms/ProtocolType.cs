/*
 * Brasanix is 0, so an unset ProtocolType field reads as Brasanix.
 */
namespace MSCPLComms
{
    public enum ProtocolType
    { Brasanix, CCTalk }
}
