/*
 * Three values; not_determined is 0, so an unset field holds it.
 */
namespace MSCPLComms
{
    public enum MachineType
    { not_determined, m32_bit, m64_bit }
}
