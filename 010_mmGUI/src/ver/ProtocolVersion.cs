/*
 * Holds the protocol version number in a single static field.
 */
namespace ver
{
    class ProtocolVersion
    {
        public static readonly int Number = 1;
    }
}
