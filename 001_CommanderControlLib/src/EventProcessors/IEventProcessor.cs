/*
 * Contract with a Hook and Unhook pair, neither taking arguments nor returning a value.
 */
namespace CommanderControlLib.EventProcessors
{
    public interface IEventProcessor
    {
        void Hook();

        void Unhook();
    }
}
