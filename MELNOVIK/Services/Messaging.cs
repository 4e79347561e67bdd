/*
 * Wraps MessagingCenter so callers name messages by MessageType, passing type.ToString() as the
 * message on every call. The sender is typed object, so MessagingCenter's sender type is object on
 * both sides, and any sender reaches the subscribers of that name.
 */
using System;
using Xamarin.Forms;

namespace MELNOVIK.Services
{
    /// <summary>
    /// App-wide messages over MessagingCenter, named by MessageType; the sender is any object.
    /// </summary>
    public static class Messaging
    {
        public static void Subscribe<TArgs>(object subscriber, MessageType type, Action<object, TArgs> callback)
        {
            MessagingCenter.Subscribe(subscriber, type.ToString(), callback);
        }

        public static void Subscribe(object subscriber, MessageType type, Action<object> callback)
        {
            MessagingCenter.Subscribe(subscriber, type.ToString(), callback);
        }

        /// <summary>
        /// Reaches only subscribers registered with the same TArgs, not those of the argless
        /// overload.
        /// </summary>
        public static void Send<TArgs>(object sender, MessageType type, TArgs args)
        {
            MessagingCenter.Send(sender, type.ToString(), args);
        }

        public static void Send(object sender, MessageType type)
        {
            MessagingCenter.Send(sender, type.ToString());
        }
    }
}
