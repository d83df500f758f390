// Stand-in for Rhino.Mocks 3.x (not served by any registry): raises an event of a mock.
namespace Rhino.Mocks.Interfaces
{
    /// <summary>
    /// Raises one event of a mock, as the code under test would see it raised.
    /// </summary>
    public interface IEventRaiser
    {
        /// <summary>
        /// Calls the handlers subscribed to the event with these arguments.
        /// </summary>
        void Raise(params object[] args);
    }
}
