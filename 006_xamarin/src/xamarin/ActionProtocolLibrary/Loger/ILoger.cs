/*
 * Logging contract with five levels, each accepting any object as its message.
 */
namespace QuavaRel.ActionProtocol.Loger
{
    public interface ILoger
    {
        void Debug(object message);
        void Info(object message);
        void Fatal(object message);
        void Error(object message);
        void Warn(object message);
    }
}
