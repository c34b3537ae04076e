/*
 * Holds one Status value, which starts as Status.OK.
 */
namespace MSCPLComms
{
    public class StatusContainer
    {
        public Status stat = Status.OK;
    }
}
