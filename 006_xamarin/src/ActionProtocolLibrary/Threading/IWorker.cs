/*
 * Contract for a unit of work run through one DoWork call.
 */
namespace QuavaRel.ActionProtocol.Threading
{
    internal interface IWorker
    {
        void DoWork();
    }
}
