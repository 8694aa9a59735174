/*
 * Provides TServerDummy with public events whose add and remove accessors update each event's
 * delegate field without taking a lock. Every accessor reads its field once and builds a new
 * invocation list with Delegate.Combine or Delegate.Remove. It then publishes that list with
 * Interlocked.CompareExchange, starting over from the value that call reports whenever another
 * thread changed the field first. Delegates are immutable, so code that copies a field before
 * invoking it sees a whole list, old or new, never a half-built one. Add and remove need no order
 * between them: removing a handler that was never added leaves the list as it is.
 */
using System;
using System.Collections.Generic;
using AXS_INPROCLib;

namespace VoiceLibrary
{
    public partial class TServerDummy : TServer, ITServer, _ITServerEvents_Event
    {
        /// <summary>
        /// Subscribers attach with += and detach with -=, which call the add and remove accessors
        /// below. No lock is taken, so a subscriber is never blocked by another one, though it may
        /// have to repeat its loop.
        /// </summary>
        public event _ITServerEvents_OnMonitorDeviceConfEventHandler OnMonitorDeviceConf
        {
            // Combine places any handler that is not null after the ones already stored, so
            // raising the event calls handlers in the order they subscribed.
            add
            {
                // Take a snapshot of onMonitorDeviceConf once. Later passes through the loop reuse what
                // CompareExchange returned, so there is no second read.
                _ITServerEvents_OnMonitorDeviceConfEventHandler handler = onMonitorDeviceConf;
                // Declared outside the do block because the while condition reads it, and a
                // variable declared inside the body is out of scope in that condition.
                _ITServerEvents_OnMonitorDeviceConfEventHandler testValue;
                // The loop repeats when another thread changed onMonitorDeviceConf between the read and the swap.
                // The next pass rebuilds newValue from that newer list, so no concurrent
                // subscription is lost. With no contention it runs once.
                do
                {
                    // testValue fixes the list this pass works from. CompareExchange then uses it
                    // as the value the field must still hold for the swap to take place.
                    testValue = handler;
                    // Combine returns a plain Delegate, hence the cast. Combine(null, h) returns h
                    // itself, so the first subscriber is stored directly. A null value returns
                    // testValue unchanged, so subscribing null leaves the list as it is.
                    _ITServerEvents_OnMonitorDeviceConfEventHandler newValue = (_ITServerEvents_OnMonitorDeviceConfEventHandler)Delegate.Combine(testValue, value);
                    // The swap succeeds only if onMonitorDeviceConf still holds the snapshot. It always returns
                    // what onMonitorDeviceConf held just before the call, so a result equal to testValue means
                    // newValue was stored.
                    handler = System.Threading.Interlocked.CompareExchange(ref onMonitorDeviceConf, newValue, testValue);
                } while (handler != testValue);
            }
            // Unsubscribing needs a delegate equal to the one added, meaning the same method and
            // the same target object. It does not have to be the same delegate instance.
            remove
            {
                // Removal uses the same snapshot-and-swap pattern as add, so an add and a remove
                // racing on onMonitorDeviceConf cannot overwrite each other.
                _ITServerEvents_OnMonitorDeviceConfEventHandler handler = onMonitorDeviceConf;
                _ITServerEvents_OnMonitorDeviceConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove drops the last occurrence of value's list. Example: with A, B, A
                    // stored, removing A leaves A, B. Removing C, which was never added, returns
                    // testValue itself.
                    _ITServerEvents_OnMonitorDeviceConfEventHandler newValue = (_ITServerEvents_OnMonitorDeviceConfEventHandler)Delegate.Remove(testValue, value);
                    // When this swap fails, the next pass removes value from the newer list, so a
                    // handler another thread added in between is kept.
                    handler = System.Threading.Interlocked.CompareExchange(ref onMonitorDeviceConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Same atomic pattern as OnMonitorDeviceConf, applied to onNetworkReached. Any change to the loop must
        /// be mirrored in every accessor pair in this file.
        /// </summary>
        public event _ITServerEvents_OnNetworkReachedEventHandler OnNetworkReached
        {
            // The first subscriber finds onNetworkReached null, so the swap expects null. If
            // another thread stored its own first handler in the meantime, the swap fails and the
            // next pass appends to that handler instead.
            add
            {
                // Snapshot of onNetworkReached. The loop below retries until onNetworkReached is replaced without
                // interference.
                _ITServerEvents_OnNetworkReachedEventHandler handler = onNetworkReached;
                _ITServerEvents_OnNetworkReachedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Adding the same handler twice keeps both entries: A then A gives A, A, and
                    // one raise of the event calls it twice.
                    _ITServerEvents_OnNetworkReachedEventHandler newValue = (_ITServerEvents_OnNetworkReachedEventHandler)Delegate.Combine(testValue, value);
                    // A newValue built in a failed pass is simply dropped. It was never stored, so
                    // no reader can reach it.
                    handler = System.Threading.Interlocked.CompareExchange(ref onNetworkReached, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                // Removal counterpart for onNetworkReached. An unknown handler leaves onNetworkReached unchanged.
                _ITServerEvents_OnNetworkReachedEventHandler handler = onNetworkReached;
                _ITServerEvents_OnNetworkReachedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Delegates compare by method and target, so a method group passed to -=
                    // matches the entry added with the same method group. A second lambda with an
                    // identical body is a different method and removes nothing.
                    _ITServerEvents_OnNetworkReachedEventHandler newValue = (_ITServerEvents_OnNetworkReachedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onNetworkReached, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnOriginated, backed by onOriginated.
        /// </summary>
        public event _ITServerEvents_OnOriginatedEventHandler OnOriginated
        {
            // Handlers run in the order they were added, because Combine appends value after the
            // stored list.
            add
            {
                _ITServerEvents_OnOriginatedEventHandler handler = onOriginated;
                _ITServerEvents_OnOriginatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // A multicast value adds its whole list in order: A plus (B, C) gives A, B, C.
                    _ITServerEvents_OnOriginatedEventHandler newValue = (_ITServerEvents_OnOriginatedEventHandler)Delegate.Combine(testValue, value);
                    // Retry trace: this thread reads A, then another thread stores A, B. The swap
                    // expecting A fails and returns A, B, and the next pass builds A, B, C from
                    // that list.
                    handler = System.Threading.Interlocked.CompareExchange(ref onOriginated, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                // Delegate.Remove leaves onOriginated null once the last handler is gone.
                _ITServerEvents_OnOriginatedEventHandler handler = onOriginated;
                _ITServerEvents_OnOriginatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Removing from an event with no subscribers is harmless. Remove(null, value)
                    // returns null, and the swap stores null over null.
                    _ITServerEvents_OnOriginatedEventHandler newValue = (_ITServerEvents_OnOriginatedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onOriginated, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnPickupCallConf, backed by onPickupCallConf.
        /// </summary>
        public event _ITServerEvents_OnPickupCallConfEventHandler OnPickupCallConf
        {
            // Each retry rebuilds newValue from the list just reported, so one call never appends
            // its handler twice, however many passes the loop takes.
            add
            {
                _ITServerEvents_OnPickupCallConfEventHandler handler = onPickupCallConf;
                _ITServerEvents_OnPickupCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnPickupCallConfEventHandler newValue = (_ITServerEvents_OnPickupCallConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPickupCallConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                // Same retry rule as above. A concurrent add to onPickupCallConf forces a rebuild from the newer
                // list.
                _ITServerEvents_OnPickupCallConfEventHandler handler = onPickupCallConf;
                _ITServerEvents_OnPickupCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // A multicast value is removed only when its whole list appears as one
                    // contiguous run. From A, B, C, removing (A, B) leaves C, while removing (A,
                    // C) returns A, B, C unchanged.
                    _ITServerEvents_OnPickupCallConfEventHandler newValue = (_ITServerEvents_OnPickupCallConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPickupCallConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnQueue, backed by onQueue.
        /// </summary>
        public event _ITServerEvents_OnQueueEventHandler OnQueue
        {
            // Nothing checks the field for null first, because Combine and Remove both accept null
            // operands. An event with no subscribers therefore needs no separate path.
            add
            {
                _ITServerEvents_OnQueueEventHandler handler = onQueue;
                _ITServerEvents_OnQueueEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnQueueEventHandler newValue = (_ITServerEvents_OnQueueEventHandler)Delegate.Combine(testValue, value);
                    // Uncontended trace: the field holds A, testValue is A and newValue is A, B.
                    // CompareExchange stores A, B and returns A, which matches testValue, so the
                    // loop ends after one pass.
                    handler = System.Threading.Interlocked.CompareExchange(ref onQueue, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnQueueEventHandler handler = onQueue;
                _ITServerEvents_OnQueueEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Removing B from A, B, C yields A, C, and the remaining handlers keep their
                    // relative order.
                    _ITServerEvents_OnQueueEventHandler newValue = (_ITServerEvents_OnQueueEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onQueue, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRegisterRouteConf, backed by onRegisterRouteConf.
        /// </summary>
        public event _ITServerEvents_OnRegisterRouteConfEventHandler OnRegisterRouteConf
        {
            // If Combine or Remove throws, the field is left untouched, because nothing is stored
            // before the CompareExchange call.
            add
            {
                _ITServerEvents_OnRegisterRouteConfEventHandler handler = onRegisterRouteConf;
                _ITServerEvents_OnRegisterRouteConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRegisterRouteConfEventHandler newValue = (_ITServerEvents_OnRegisterRouteConfEventHandler)Delegate.Combine(testValue, value);
                    // CompareExchange reads and conditionally writes the field as one atomic step,
                    // so no other thread's write can fall between the comparison and the store.
                    handler = System.Threading.Interlocked.CompareExchange(ref onRegisterRouteConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnRegisterRouteConfEventHandler handler = onRegisterRouteConf;
                _ITServerEvents_OnRegisterRouteConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRegisterRouteConfEventHandler newValue = (_ITServerEvents_OnRegisterRouteConfEventHandler)Delegate.Remove(testValue, value);
                    // If another thread has already removed the only copy of value, Remove finds
                    // nothing to take out. This pass then stores the current list back unchanged.
                    handler = System.Threading.Interlocked.CompareExchange(ref onRegisterRouteConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRinging, backed by onRinging.
        /// </summary>
        public event _ITServerEvents_OnRingingEventHandler OnRinging
        {
            // Adding a handler while the event is being raised affects only later raises. A raise
            // already underway walks the list it read before the swap.
            add
            {
                _ITServerEvents_OnRingingEventHandler handler = onRinging;
                _ITServerEvents_OnRingingEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRingingEventHandler newValue = (_ITServerEvents_OnRingingEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRinging, newValue, testValue);
                } while (handler != testValue);
            }
            // Removing a handler does not stop a raise already in progress from calling it, since
            // only the field is replaced and the old list stays as it was.
            remove
            {
                _ITServerEvents_OnRingingEventHandler handler = onRinging;
                _ITServerEvents_OnRingingEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRingingEventHandler newValue = (_ITServerEvents_OnRingingEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRinging, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRouteAbort, backed by onRouteAbort.
        /// </summary>
        public event _ITServerEvents_OnRouteAbortEventHandler OnRouteAbort
        {
            add
            {
                _ITServerEvents_OnRouteAbortEventHandler handler = onRouteAbort;
                _ITServerEvents_OnRouteAbortEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteAbortEventHandler newValue = (_ITServerEvents_OnRouteAbortEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteAbort, newValue, testValue);
                } while (handler != testValue);
            }
            // Race example: A, B are stored, thread 1 removes A and thread 2 adds C. If thread 2
            // swaps first, the field holds A, B, C, so thread 1's swap expecting A, B fails and
            // its retry stores B, C.
            remove
            {
                _ITServerEvents_OnRouteAbortEventHandler handler = onRouteAbort;
                _ITServerEvents_OnRouteAbortEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteAbortEventHandler newValue = (_ITServerEvents_OnRouteAbortEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteAbort, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRouteEnd, backed by onRouteEnd. This is distinct from
        /// OnRouteEndConf, which uses onRouteEndConf, so the two lists never mix.
        /// </summary>
        public event _ITServerEvents_OnRouteEndEventHandler OnRouteEnd
        {
            add
            {
                _ITServerEvents_OnRouteEndEventHandler handler = onRouteEnd;
                _ITServerEvents_OnRouteEndEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Each add copies the existing invocation list into a new delegate, so the
                    // work per subscription grows with the number of handlers already stored.
                    _ITServerEvents_OnRouteEndEventHandler newValue = (_ITServerEvents_OnRouteEndEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteEnd, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnRouteEndEventHandler handler = onRouteEnd;
                _ITServerEvents_OnRouteEndEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteEndEventHandler newValue = (_ITServerEvents_OnRouteEndEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteEnd, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRouteEndConf, backed by onRouteEndConf.
        /// </summary>
        public event _ITServerEvents_OnRouteEndConfEventHandler OnRouteEndConf
        {
            // A subscriber's delegate holds a strong reference to its target object. That object
            // stays reachable from this event's field until its handler is removed.
            add
            {
                _ITServerEvents_OnRouteEndConfEventHandler handler = onRouteEndConf;
                _ITServerEvents_OnRouteEndConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteEndConfEventHandler newValue = (_ITServerEvents_OnRouteEndConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteEndConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnRouteEndConfEventHandler handler = onRouteEndConf;
                _ITServerEvents_OnRouteEndConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove with a null value returns testValue, so -= with null stores the same
                    // reference back and changes nothing.
                    _ITServerEvents_OnRouteEndConfEventHandler newValue = (_ITServerEvents_OnRouteEndConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteEndConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnRouteRequest, backed by onRouteRequest.
        /// </summary>
        public event _ITServerEvents_OnRouteRequestEventHandler OnRouteRequest
        {
            // A pass can fail under contention, but each failure means another thread's swap on
            // this field just succeeded. The threads as a group therefore always make progress.
            add
            {
                _ITServerEvents_OnRouteRequestEventHandler handler = onRouteRequest;
                _ITServerEvents_OnRouteRequestEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteRequestEventHandler newValue = (_ITServerEvents_OnRouteRequestEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteRequest, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnRouteRequestEventHandler handler = onRouteRequest;
                _ITServerEvents_OnRouteRequestEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRouteRequestEventHandler newValue = (_ITServerEvents_OnRouteRequestEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onRouteRequest, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSecurityLoginConf, backed by onSecurityLoginConf.
        /// </summary>
        public event _ITServerEvents_OnSecurityLoginConfEventHandler OnSecurityLoginConf
        {
            add
            {
                _ITServerEvents_OnSecurityLoginConfEventHandler handler = onSecurityLoginConf;
                _ITServerEvents_OnSecurityLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSecurityLoginConfEventHandler newValue = (_ITServerEvents_OnSecurityLoginConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSecurityLoginConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSecurityLoginConfEventHandler handler = onSecurityLoginConf;
                _ITServerEvents_OnSecurityLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // A handler added twice needs two -= calls. A, A minus A gives A, and only the
                    // second removal empties the list.
                    _ITServerEvents_OnSecurityLoginConfEventHandler newValue = (_ITServerEvents_OnSecurityLoginConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSecurityLoginConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSecurityLogoutConf, backed by onSecurityLogoutConf. It is kept
        /// separate from the login list in onSecurityLoginConf.
        /// </summary>
        public event _ITServerEvents_OnSecurityLogoutConfEventHandler OnSecurityLogoutConf
        {
            add
            {
                _ITServerEvents_OnSecurityLogoutConfEventHandler handler = onSecurityLogoutConf;
                _ITServerEvents_OnSecurityLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSecurityLogoutConfEventHandler newValue = (_ITServerEvents_OnSecurityLogoutConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSecurityLogoutConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSecurityLogoutConfEventHandler handler = onSecurityLogoutConf;
                _ITServerEvents_OnSecurityLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSecurityLogoutConfEventHandler newValue = (_ITServerEvents_OnSecurityLogoutConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSecurityLogoutConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSelectiveListeningHoldConf, backed by onSelectiveListeningHoldConf.
        /// </summary>
        public event _ITServerEvents_OnSelectiveListeningHoldConfEventHandler OnSelectiveListeningHoldConf
        {
            add
            {
                // handler holds the last value seen in the field, not a subscriber. The subscriber
                // arrives as value.
                _ITServerEvents_OnSelectiveListeningHoldConfEventHandler handler = onSelectiveListeningHoldConf;
                _ITServerEvents_OnSelectiveListeningHoldConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSelectiveListeningHoldConfEventHandler newValue = (_ITServerEvents_OnSelectiveListeningHoldConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSelectiveListeningHoldConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSelectiveListeningHoldConfEventHandler handler = onSelectiveListeningHoldConf;
                _ITServerEvents_OnSelectiveListeningHoldConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSelectiveListeningHoldConfEventHandler newValue = (_ITServerEvents_OnSelectiveListeningHoldConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSelectiveListeningHoldConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSelectiveListeningReconnectConf, backed by onSelectiveListeningReconnectConf.
        /// </summary>
        public event _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler OnSelectiveListeningReconnectConf
        {
            add
            {
                // This first read is a plain read. If it is already stale, the first
                // CompareExchange fails and supplies the current value, so a stale read costs one
                // extra pass rather than a lost update.
                _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler handler = onSelectiveListeningReconnectConf;
                _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler newValue = (_ITServerEvents_OnSelectiveListeningReconnectConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSelectiveListeningReconnectConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler handler = onSelectiveListeningReconnectConf;
                _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler newValue = (_ITServerEvents_OnSelectiveListeningReconnectConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSelectiveListeningReconnectConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSendDTMFConf, backed by onSendDTMFConf.
        /// </summary>
        public event _ITServerEvents_OnSendDTMFConfEventHandler OnSendDTMFConf
        {
            add
            {
                // When a raise invokes this list, a handler that throws stops the handlers after
                // it from running. The order Combine builds here decides which handlers those are.
                _ITServerEvents_OnSendDTMFConfEventHandler handler = onSendDTMFConf;
                _ITServerEvents_OnSendDTMFConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSendDTMFConfEventHandler newValue = (_ITServerEvents_OnSendDTMFConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSendDTMFConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSendDTMFConfEventHandler handler = onSendDTMFConf;
                _ITServerEvents_OnSendDTMFConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSendDTMFConfEventHandler newValue = (_ITServerEvents_OnSendDTMFConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSendDTMFConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnServerFailed, backed by onServerFailed.
        /// </summary>
        public event _ITServerEvents_OnServerFailedEventHandler OnServerFailed
        {
            add
            {
                // No handler is invoked in these accessors. They only maintain the list that is
                // read when OnServerFailed is raised.
                _ITServerEvents_OnServerFailedEventHandler handler = onServerFailed;
                _ITServerEvents_OnServerFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnServerFailedEventHandler newValue = (_ITServerEvents_OnServerFailedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onServerFailed, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnServerFailedEventHandler handler = onServerFailed;
                _ITServerEvents_OnServerFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove accepts any delegate of this handler type, and value need not be the
                    // same instance that was added, only an equal one.
                    _ITServerEvents_OnServerFailedEventHandler newValue = (_ITServerEvents_OnServerFailedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onServerFailed, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSessionFailed, backed by onSessionFailed.
        /// </summary>
        public event _ITServerEvents_OnSessionFailedEventHandler OnSessionFailed
        {
            add
            {
                _ITServerEvents_OnSessionFailedEventHandler handler = onSessionFailed;
                _ITServerEvents_OnSessionFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSessionFailedEventHandler newValue = (_ITServerEvents_OnSessionFailedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSessionFailed, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSessionFailedEventHandler handler = onSessionFailed;
                _ITServerEvents_OnSessionFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove matches from the end of the list. A, B, A, B minus (A, B) gives A, B,
                    // because the later pair is the one taken out.
                    _ITServerEvents_OnSessionFailedEventHandler newValue = (_ITServerEvents_OnSessionFailedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSessionFailed, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSetActiveServerConf, backed by onSetActiveServerConf.
        /// </summary>
        public event _ITServerEvents_OnSetActiveServerConfEventHandler OnSetActiveServerConf
        {
            add
            {
                // The loop has no retry limit. It ends as soon as one pass finds the field still
                // holding that pass's snapshot.
                _ITServerEvents_OnSetActiveServerConfEventHandler handler = onSetActiveServerConf;
                _ITServerEvents_OnSetActiveServerConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSetActiveServerConfEventHandler newValue = (_ITServerEvents_OnSetActiveServerConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSetActiveServerConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSetActiveServerConfEventHandler handler = onSetActiveServerConf;
                _ITServerEvents_OnSetActiveServerConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Combine and Remove each return either a new delegate or one of their
                    // arguments. Neither changes the lists passed to them.
                    _ITServerEvents_OnSetActiveServerConfEventHandler newValue = (_ITServerEvents_OnSetActiveServerConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSetActiveServerConf, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Atomic subscribe and unsubscribe for OnSetAdviceOfChargeConf, backed by onSetAdviceOfChargeConf. Each event
        /// owns its own field, so a swap on one never retries because of activity on another.
        /// </summary>
        public event _ITServerEvents_OnSetAdviceOfChargeConfEventHandler OnSetAdviceOfChargeConf
        {
            add
            {
                _ITServerEvents_OnSetAdviceOfChargeConfEventHandler handler = onSetAdviceOfChargeConf;
                _ITServerEvents_OnSetAdviceOfChargeConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Example: with handlers A and B stored in onSetAdviceOfChargeConf, adding C yields a new list A,
                    // B, C. The old A, B list stays intact for any thread already invoking it.
                    _ITServerEvents_OnSetAdviceOfChargeConfEventHandler newValue = (_ITServerEvents_OnSetAdviceOfChargeConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSetAdviceOfChargeConf, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSetAdviceOfChargeConfEventHandler handler = onSetAdviceOfChargeConf;
                _ITServerEvents_OnSetAdviceOfChargeConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Example: with A, value, C stored, the result is A, C. A second removal of
                    // value then returns A, C as it is.
                    _ITServerEvents_OnSetAdviceOfChargeConfEventHandler newValue = (_ITServerEvents_OnSetAdviceOfChargeConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onSetAdviceOfChargeConf, newValue, testValue);
                } while (handler != testValue);
            }
        }
    }
}
