// Stand-in for the MvvmCross Messenger plugin (MvvmCross.Plugin.Messenger): typed publish/subscribe;
// SubscribeOnMainThread delivers through the SynchronizationContext of the subscriber, when there is one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _disposeMe;

        public MvxSubscriptionToken(Guid id, Action disposeMe)
        {
            Id = id;
            _disposeMe = disposeMe;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            _disposeMe?.Invoke();
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private class Subscription
        {
            public Type MessageType;
            public Action<MvxMessage> Deliver;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<Guid, Subscription> _subscriptions = new Dictionary<Guid, Subscription>();

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            var context = SynchronizationContext.Current;
            return Add<TMessage>(message =>
            {
                if (context == null || context == SynchronizationContext.Current)
                    deliveryAction((TMessage)message);
                else
                    context.Post(_ => deliveryAction((TMessage)message), null);
            });
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            lock (_lock) _subscriptions.Remove(mvxSubscriptionId.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            Publish((MvxMessage)message);
        }

        public void Publish(MvxMessage message)
        {
            List<Subscription> targets;
            lock (_lock)
                targets = _subscriptions.Values.Where(s => s.MessageType.IsInstanceOfType(message)).ToList();
            foreach (var subscription in targets)
                subscription.Deliver(message);
        }

        private MvxSubscriptionToken Add<TMessage>(Action<MvxMessage> deliver)
        {
            var id = Guid.NewGuid();
            lock (_lock) _subscriptions[id] = new Subscription { MessageType = typeof(TMessage), Deliver = deliver };
            return new MvxSubscriptionToken(id, () => { lock (_lock) _subscriptions.Remove(id); });
        }
    }
}
