/*
 * How a device is attached: serial port or USB.
 */
namespace WelnoNix.Hardware
{
    public enum ConnectionType
    {
        Serial,
        USB
    }
}
