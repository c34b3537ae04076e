/*
 * Two parity choices; Mark is 0, so an unset field holds Mark.
 */
namespace MSCPLComms
{
    public enum ParityUsb
    { Mark, Space }
}
