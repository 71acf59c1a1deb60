// Stand-in for GalaSoft.MvvmLight.Messaging.Messenger (MvvmLight): typed message bus with Send/Register/Unregister.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaSoft.MvvmLight.Messaging
{
    public class Messenger
    {
        static readonly object creationLock = new object();
        static Messenger defaultInstance;

        public static Messenger Default
        {
            get
            {
                lock (creationLock)
                {
                    return defaultInstance ??= new Messenger();
                }
            }
        }

        class Registration
        {
            public WeakReference Recipient;
            public Type MessageType;
            public Delegate Action;
        }

        readonly List<Registration> registrations = new List<Registration>();

        public virtual void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (registrations)
            {
                registrations.Add(new Registration { Recipient = new WeakReference(recipient), MessageType = typeof(TMessage), Action = action });
            }
        }

        public virtual void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            Register(recipient, action);
        }

        public virtual void Send<TMessage>(TMessage message)
        {
            List<Registration> targets;
            lock (registrations)
            {
                registrations.RemoveAll(r => !r.Recipient.IsAlive);
                targets = registrations.Where(r => r.MessageType.IsAssignableFrom(typeof(TMessage))).ToList();
            }
            foreach (Registration r in targets)
            {
                ((Action<TMessage>)r.Action)(message);
            }
        }

        public virtual void Unregister<TMessage>(object recipient)
        {
            lock (registrations)
            {
                registrations.RemoveAll(r => r.Recipient.Target == recipient && r.MessageType == typeof(TMessage));
            }
        }

        public virtual void Unregister<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (registrations)
            {
                registrations.RemoveAll(r => r.Recipient.Target == recipient && r.MessageType == typeof(TMessage) && Equals(r.Action, action));
            }
        }
    }
}
