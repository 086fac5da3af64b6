/*
 * Routes mail messages to typed subscribers. Immediate messages go straight to Deliver, while
 * long-term ones are deduplicated by Id, kept until marked read and queued for a coroutine that
 * delivers them at end of frame. Deliver walks the message's type chain, so a subscriber to a base
 * type also gets derived messages. Each start of the coroutine re-queues all stored messages, so a
 * new subscription redelivers unread long-term mail to every subscriber of those types. Exceptions
 * thrown by subscribers are caught and dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core;
using Solvovel.App.Utils.DisposableManagement;
using UnityEngine;

namespace Game.Mail
{
    public static class MailMessenger
    {
        //---------------------------------------------
        // Private
		//---------------------------------------------
		private static Coroutine _updateCoroutine = null;
		/// <summary>
		/// Long-term messages not yet marked read; they are queued again each time the coroutine
		/// starts.
		/// </summary>
		private static List<MailMessage> _storedMessages = new List<MailMessage>();
		private static List<MailMessage> _messageDeliveringQueue = new List<MailMessage>();
		/// <summary>
		/// Used as a set of every long-term Id ever accepted; values are always null, and marking a
		/// message read does not remove its Id.
		/// </summary>
		private static SortedList<string, object> _receivedMailIds = new SortedList<string, object>();

		/// <summary>
		/// One listener per exact message type, holding a MailListener of that type.
		/// </summary>
		private static Dictionary<Type, IMailListener> _listeners = new Dictionary<Type, IMailListener>();

        private class MailListener<T> : IMailListener where T : MailMessage
        {
            /// <summary>
            /// Duplicates are allowed: a subscriber added twice receives each message twice, and
            /// each Unsubscribe removes one entry.
            /// </summary>
            private List<IMailSubscriber<T>> _subscribers = new List<IMailSubscriber<T>>();
            private List<IMailSubscriber<T>> _subscribersCopy = new List<IMailSubscriber<T>>();

            public void Subscribe(IMailSubscriber<T> subscriber)
            {
                _subscribers.Add(subscriber);
            }

            public void Unsubscribe(IMailSubscriber<T> subscriber)
            {
                _subscribers.Remove(subscriber);
            }

            public void MailReceived(MailMessage message)
            {
                // Delivering from a copy lets subscribers subscribe or unsubscribe during
                // callbacks without breaking the loop.
                _subscribersCopy.Clear();
                for (int i = 0; i < _subscribers.Count; ++i)
                {
                    _subscribersCopy.Add(_subscribers[i]);
                }

                T expectedMessage = message as T;
                for (int i = 0; i < _subscribersCopy.Count; ++i)
                {
                    // Проверяем, что подписка осталась и подписчик не удален во время обработки каких-либо сообщений
                    if (_subscribers.Contains(_subscribersCopy[i]))
                    {
                        // The Contains check skips subscribers removed by an earlier callback in
                        // this same pass.
                        try
                        {
                            _subscribersCopy[i].MailReceived(expectedMessage);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }

                _subscribersCopy.Clear();
            }

            public void Clear()
            {
                _subscribersCopy.Clear();
                _subscribers.Clear();
            }

            public Type GetMailType()
            {
                return typeof(T);
            }

            public string GetDebugSubscribers()
            {
                var result = string.Empty;
                foreach (var sub in _subscribers)
                {
                    result += string.Format("{0}\n", sub.GetType());
                }
                if (!string.IsNullOrEmpty(result))
                    result = string.Format("_____{0}_____\n{1}", GetMailType(), result);
                return result;
            }

            public bool CheckDoubleSubscribtion(object subscriber)
            {
                foreach (var sub in _subscribers)
                {
                    if (object.ReferenceEquals(sub, subscriber))
                        return true;
                }
                return false;
            }
        }

        private interface IMailListener
        {
            void MailReceived(MailMessage message);

            Type GetMailType();

            void Clear();

            string GetDebugSubscribers();

            bool CheckDoubleSubscribtion(object subscriber);
        }

        //---------------------------------------------
        // Static Public
        //---------------------------------------------
        public static void AddMessageToInbox(MailMessage message)
        {
            // Immediate messages are delivered synchronously and never stored or deduplicated.
            if (message.MailType == MailMessage.StorageType.IMMEDIATE_NOTIFICATION)
            {
                Deliver(message);
                return;
            }

            // A long-term message needs a non-null Id, since SortedList rejects null keys; a
            // repeated Id is dropped even after the first copy was read.
            if (_receivedMailIds.ContainsKey(message.Id))
            {
				return;
            }

            _receivedMailIds.Add(message.Id, null);
            _messageDeliveringQueue.Add(message);
            StartCallbacksCoroutine();
            // Storing after starting the coroutine keeps its initial copy of stored messages from
            // queuing this one a second time when the coroutine body runs at once.
            _storedMessages.Add(message);
        }

        public static void MarkMessageIsProcessed (TwoStepDispatchedMail message, bool isProcessed)
        {
            message.OnMarkIsProcessed (isProcessed);
        }

        public static void MarkMessageAsRead (MailMessage message)
        {
            MarkMessageAsRead (message, null, null);
        }

		public static void MarkMessageAsRead (MailMessage message, Action OnSuccess, Action OnError)
		{
            message.OnMarkedAsRead (OnSuccess, OnError);
            // The Id stays in _receivedMailIds, so a later message with the same Id is still
            // ignored.
            _storedMessages.Remove(message);
		}

        public static void Subscribe<T>(IMailSubscriber<T> subscriber) where T : MailMessage
        {
            Type mailType = typeof(T);
            if (!_listeners.ContainsKey(mailType))
            {
                _listeners.Add (mailType, new MailListener<T> ());
            }

            (_listeners[mailType] as MailListener<T>).Subscribe(subscriber);
            // Starting the coroutine re-queues every stored message, so a late subscriber gets
            // unread long-term mail.
            StartCallbacksCoroutine();
        }

        public static void Unsubscribe<T>(IMailSubscriber<T> subscriber) where T : MailMessage
        {
            Type mailType = typeof(T);
            if (_listeners.ContainsKey(mailType))
            {
                (_listeners[mailType] as MailListener<T>).Unsubscribe(subscriber);
            }
        }

        public static void ForceDeliverMessages()
        {
            if (_updateCoroutine != null)
            {
                // A running coroutine has already copied the stored list, so it is appended again
                // here; otherwise starting the coroutine does the copy.
                for (int i = 0; i < _storedMessages.Count; ++i)
                {
                    _messageDeliveringQueue.Add(_storedMessages[i]);
                }
            }
            else StartCallbacksCoroutine();
        }

        /// <summary>
        /// Searches only stored long-term messages, matching subclasses too, and returns a new
        /// list.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindMessages<T>() where T : MailMessage
        {
            var result = new List<T> ();
            for(int i = 0; i < _storedMessages.Count; i++)
                if (_storedMessages[i] is T)
                {
                    result.Add (_storedMessages[i] as T);
                }
            return result;
        }

        /// <summary>
        /// Stored messages and accepted Ids are kept; only subscriptions are dropped.
        /// </summary>
        public static void ClearSubscribers()
        {
			foreach (var listener in _listeners.Values)
			{
				listener.Clear();
			}
            _listeners.Clear ();
		}

        public static string WriteDebugInfo()
        {
            string listeners = string.Empty;
            foreach (var listener in _listeners.Values)
            {
                var subs = listener.GetDebugSubscribers();
                if (!string.IsNullOrEmpty(subs))
                    listeners += string.Format("{0} \n", subs);
            }

            return listeners;
        }

        //---------------------------------------------
        // Private
        //---------------------------------------------

        private static IEnumerator ReceiveCoroutine()
        {
            
            for (int i = 0; i < _storedMessages.Count; ++i)
            {
                _messageDeliveringQueue.Add (_storedMessages [i]);
            }
            
            // Each pass waits for end of frame and delivers everything queued up to the current
            // last entry; messages queued during delivery wait for the next pass.
            while (_messageDeliveringQueue.Count > 0)
            {
                yield return new WaitForEndOfFrame();

                if (_messageDeliveringQueue.Count > 0)
                {
                    DeliverMessages(_messageDeliveringQueue[_messageDeliveringQueue.Count - 1]);
                }
            }

            // Clearing the handle lets the next StartCallbacksCoroutine begin a new run.
            _updateCoroutine = null;
        }

        private static void StartCallbacksCoroutine()
        {
            if (_updateCoroutine == null)
            {
                _updateCoroutine = App.Instance.FindController<GameUI.CoroutineRunner> ().Start (ReceiveCoroutine ());
            }
        }

        private static void DeliverMessages(MailMessage last)
        {
            MailMessage message = null;
            // Removes from the front until the instance passed as last is removed; if that
            // instance is queued twice, the loop stops at its first copy and the rest waits for a
            // later pass.
            while (message != last)
            {
                message = _messageDeliveringQueue[0];
                _messageDeliveringQueue.RemoveAt(0);

                if (!message.IsProcessed ())
                    Deliver(message);
            }
        }

        private static void Deliver(MailMessage message)
        {
            Type type = message.GetType();
            // Goes from the runtime type up through its base types to just below object, so
            // listeners run most-derived first.
            while (type != typeof(object))
            {
                IMailListener listener = null;
                if (_listeners.TryGetValue(type, out listener))
                {
                    try
                    {
                        listener.MailReceived(message);
                    }
                    catch (Exception)
                    {
                    }
                }

                type = type.BaseType;
            }
        }

        public static IDisposable SubscribeAsDisposable<T>(this IMailSubscriber<T> subscriber) where T : MailMessage
        {
            Subscribe(subscriber);
            // Disposing the result unsubscribes the same subscriber.
            return new DeferredDisposable(() => Unsubscribe(subscriber));
        }
    }
}
