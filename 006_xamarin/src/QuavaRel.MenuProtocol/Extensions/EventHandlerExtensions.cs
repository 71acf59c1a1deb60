/*
 * Raises an event only when it has subscribers; a null handler is silently skipped instead of
 * throwing.
 */
namespace QuavaRel.MenuProtocol.Extensions
{
    using System;

    public static class EventHandlerExtensions
    {
        public static void SafeInvoke<T>(this EventHandler<T> evt, object sender, T e) where T : EventArgs
        {
            if (evt != null)
            {
                evt.Invoke(sender, e);
            }
        }
    }
}
