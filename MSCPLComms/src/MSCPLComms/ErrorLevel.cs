/*
 * Severity that Logger writes by name into each log line.
 */
namespace MSCPLComms
{
    public enum ErrorLevel
    { INFO, WARNING, ERROR }
}
