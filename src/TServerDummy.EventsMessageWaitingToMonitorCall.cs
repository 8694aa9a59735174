/*
 * Keeps the subscriber lists for a group of confirmation and call events on TServerDummy, with
 * handler types taken from AXS_INPROCLib and the events declared alongside the
 * _ITServerEvents_Event and ITServer interfaces the class implements. Every event here has
 * hand-written add and remove accessors that follow one lock-free pattern. Each accessor reads the
 * event's private backing delegate field, builds a new delegate with Delegate.Combine or
 * Delegate.Remove, and publishes it with Interlocked.CompareExchange, retrying when another thread
 * has changed the list in between. No lock is taken, so concurrent subscribe and unsubscribe calls
 * never block each other. Nothing in this part raises the events.
 */
using AXS_INPROCLib;
using System;

namespace VoiceLibrary
{
    public partial class TServerDummy : TServer, _ITServerEvents_Event, ITServer
    {
        /// <summary>
        /// Subscribers are held in the onGetMessageWaitingLampStatusConf field as one immutable
        /// multicast delegate. The accessors never change that delegate in place; they swap in a
        /// new one, so code already holding the old reference keeps a consistent list.
        /// </summary>
        public event _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler OnGetMessageWaitingLampStatusConf
        {
            // Appends value to the end of the invocation list, so handlers run in the order they
            // were added. Adding the same handler twice stores it twice, and invoking the list
            // then calls it twice.
            add
            {
                _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler comparand;
                do
                {
                    // Reads the current list once per attempt. It is null when there are no
                    // subscribers, and Delegate.Combine(null, value) then returns value itself.
                    snapshot = onGetMessageWaitingLampStatusConf;
                    // When value is null, Combine returns snapshot unchanged, so the exchange
                    // writes the same reference back and one pass ends with nothing changed.
                    _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler newValue = (_ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    // Stores newValue only if the field still holds the exact reference read this
                    // pass, and returns what the field held. Example: thread one reads A and
                    // builds A+B while thread two publishes A+C. The exchange then fails and
                    // returns A+C, and the next pass rebuilds from A+C to publish A+C+B, keeping
                    // both handlers.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetMessageWaitingLampStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Delegate.Remove drops the last occurrence of value, so a handler added twice needs
            // two removals. Removing a handler that was never added returns the list unchanged,
            // and removing the only handler leaves null.
            remove
            {
                _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler comparand;
                do
                {
                    // Each retry starts from a fresh read, because rebuilding from a stale
                    // snapshot would discard changes another thread has just published.
                    snapshot = onGetMessageWaitingLampStatusConf;
                    // Remove(null, value) returns null, so unsubscribing when there are no
                    // subscribers simply writes null back.
                    _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler newValue = (_ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    // CompareExchange tests by reference, so a different delegate object in the
                    // field makes this exchange fail even if its handlers look alike.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetMessageWaitingLampStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Uses the same lock-free pattern as the event above, backed by onGetPBXTimeConf. A
        /// subscription made while another thread removes a handler is not lost, because the losing
        /// exchange re-reads and rebuilds.
        /// </summary>
        public event _ITServerEvents_OnGetPBXTimeConfEventHandler OnGetPBXTimeConf
        {
            // Combine creates a new delegate rather than altering snapshot. A failed pass can
            // therefore discard newValue and build again without undoing anything.
            add
            {
                _ITServerEvents_OnGetPBXTimeConfEventHandler snapshot;
                _ITServerEvents_OnGetPBXTimeConfEventHandler comparand;
                do
                {
                    // snapshot serves twice per pass. It first holds the value read here and is
                    // then overwritten by the exchange's return value, while comparand keeps the
                    // read value for the test that ends the loop.
                    snapshot = onGetPBXTimeConf;
                    _ITServerEvents_OnGetPBXTimeConfEventHandler newValue = (_ITServerEvents_OnGetPBXTimeConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    // On success the returned value is comparand itself and the loop exits. On
                    // failure it is the newer list that another thread published.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetPBXTimeConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removal matches by target and method. A new delegate built from the same instance
            // method on the same object therefore removes the earlier subscription.
            remove
            {
                _ITServerEvents_OnGetPBXTimeConfEventHandler snapshot;
                _ITServerEvents_OnGetPBXTimeConfEventHandler comparand;
                do
                {
                    snapshot = onGetPBXTimeConf;
                    // Removing an entry from the middle keeps the order of the rest. For example,
                    // taking B out of A+B+C gives A+C.
                    _ITServerEvents_OnGetPBXTimeConfEventHandler newValue = (_ITServerEvents_OnGetPBXTimeConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetPBXTimeConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Subscriptions for this event live in onGetPBXVersionConf, separate from every other
        /// event's field. Contention on one event never causes retries on another.
        /// </summary>
        public event _ITServerEvents_OnGetPBXVersionConfEventHandler OnGetPBXVersionConf
        {
            // With no contention the loop runs once: read, combine, exchange, and the returned
            // value equals comparand.
            add
            {
                _ITServerEvents_OnGetPBXVersionConfEventHandler snapshot;
                _ITServerEvents_OnGetPBXVersionConfEventHandler comparand;
                do
                {
                    snapshot = onGetPBXVersionConf;
                    _ITServerEvents_OnGetPBXVersionConfEventHandler newValue = (_ITServerEvents_OnGetPBXVersionConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    // The exchange is one atomic read-compare-write, so no thread ever sees a
                    // half-updated field.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetPBXVersionConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Unsubscribing an absent handler gets the same list reference back from Remove, and
            // the exchange rewrites that same reference.
            remove
            {
                _ITServerEvents_OnGetPBXVersionConfEventHandler snapshot;
                _ITServerEvents_OnGetPBXVersionConfEventHandler comparand;
                do
                {
                    snapshot = onGetPBXVersionConf;
                    // Worked example: with list A+B+A and value A, Remove takes out the last A and
                    // yields A+B.
                    _ITServerEvents_OnGetPBXVersionConfEventHandler newValue = (_ITServerEvents_OnGetPBXVersionConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetPBXVersionConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Backed by onGetQueueStatusConf, whose single multicast delegate is null whenever nobody
        /// is subscribed.
        /// </summary>
        public event _ITServerEvents_OnGetQueueStatusConfEventHandler OnGetQueueStatusConf
        {
            // A handler passed in may itself be multicast, such as X+Y. Combine appends both
            // entries, and a later remove of the same X+Y takes them out as a unit.
            add
            {
                _ITServerEvents_OnGetQueueStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetQueueStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetQueueStatusConf;
                    _ITServerEvents_OnGetQueueStatusConfEventHandler newValue = (_ITServerEvents_OnGetQueueStatusConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetQueueStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removing a pair subscribed as X+Y succeeds only when X and Y still sit next to each
            // other, in that order, in the current list. Otherwise Remove returns the list
            // unchanged.
            remove
            {
                _ITServerEvents_OnGetQueueStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetQueueStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetQueueStatusConf;
                    _ITServerEvents_OnGetQueueStatusConfEventHandler newValue = (_ITServerEvents_OnGetQueueStatusConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    // If a concurrent add lands first, this exchange fails and the removal is
                    // redone against the longer list, so the new subscriber stays in place.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetQueueStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Follows the same compare-and-swap pattern over the onGetSendAllCallsStatusConf field.
        /// </summary>
        public event _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler OnGetSendAllCallsStatusConf
        {
            // A subscription made here only replaces the field. Any invocation already running on
            // the earlier delegate object does not see the new handler.
            add
            {
                _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetSendAllCallsStatusConf;
                    _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler newValue = (_ITServerEvents_OnGetSendAllCallsStatusConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetSendAllCallsStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // A handler removed here can still run once more through any caller that already holds
            // the earlier delegate object.
            remove
            {
                _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetSendAllCallsStatusConf;
                    _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler newValue = (_ITServerEvents_OnGetSendAllCallsStatusConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetSendAllCallsStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onGetStationStateConf. The field must be a real field rather
        /// than a property, because CompareExchange needs a ref to its storage.
        /// </summary>
        public event _ITServerEvents_OnGetStationStateConfEventHandler OnGetStationStateConf
        {
            // There is no retry limit. Each failed pass means another thread published a change
            // first, so some caller always makes progress.
            add
            {
                _ITServerEvents_OnGetStationStateConfEventHandler snapshot;
                _ITServerEvents_OnGetStationStateConfEventHandler comparand;
                do
                {
                    snapshot = onGetStationStateConf;
                    // Both operands share the handler type, so Combine returns a delegate of that
                    // type and the cast succeeds.
                    _ITServerEvents_OnGetStationStateConfEventHandler newValue = (_ITServerEvents_OnGetStationStateConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetStationStateConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removal mirrors the add loop, with Delegate.Remove in place of Combine.
            remove
            {
                _ITServerEvents_OnGetStationStateConfEventHandler snapshot;
                _ITServerEvents_OnGetStationStateConfEventHandler comparand;
                do
                {
                    snapshot = onGetStationStateConf;
                    // The field is read without any lock or volatile access. A stale read only
                    // makes the exchange fail and forces another pass.
                    _ITServerEvents_OnGetStationStateConfEventHandler newValue = (_ITServerEvents_OnGetStationStateConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetStationStateConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onGetTrunkStatusConf.
        /// </summary>
        public event _ITServerEvents_OnGetTrunkStatusConfEventHandler OnGetTrunkStatusConf
        {
            // Every successful add allocates a fresh delegate whose invocation list is one entry
            // longer than the one it replaces.
            add
            {
                _ITServerEvents_OnGetTrunkStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetTrunkStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetTrunkStatusConf;
                    _ITServerEvents_OnGetTrunkStatusConfEventHandler newValue = (_ITServerEvents_OnGetTrunkStatusConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    // The generic CompareExchange accepts only reference types, which delegate
                    // types are, and compares the field by reference.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetTrunkStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removing returns a new, shorter delegate, or null when the last handler goes.
            remove
            {
                _ITServerEvents_OnGetTrunkStatusConfEventHandler snapshot;
                _ITServerEvents_OnGetTrunkStatusConfEventHandler comparand;
                do
                {
                    snapshot = onGetTrunkStatusConf;
                    _ITServerEvents_OnGetTrunkStatusConfEventHandler newValue = (_ITServerEvents_OnGetTrunkStatusConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetTrunkStatusConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onGetUCIDConf.
        /// </summary>
        public event _ITServerEvents_OnGetUCIDConfEventHandler OnGetUCIDConf
        {
            // Subscribing a null handler leaves the list unchanged.
            add
            {
                _ITServerEvents_OnGetUCIDConfEventHandler snapshot;
                _ITServerEvents_OnGetUCIDConfEventHandler comparand;
                do
                {
                    snapshot = onGetUCIDConf;
                    _ITServerEvents_OnGetUCIDConfEventHandler newValue = (_ITServerEvents_OnGetUCIDConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetUCIDConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Passing null to remove returns the list unchanged, and the exchange writes it back
            // as is.
            remove
            {
                _ITServerEvents_OnGetUCIDConfEventHandler snapshot;
                _ITServerEvents_OnGetUCIDConfEventHandler comparand;
                do
                {
                    snapshot = onGetUCIDConf;
                    _ITServerEvents_OnGetUCIDConfEventHandler newValue = (_ITServerEvents_OnGetUCIDConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onGetUCIDConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onHold. Unlike most events here, its handler type has no Conf
        /// suffix, but the accessors are identical.
        /// </summary>
        public event _ITServerEvents_OnHoldEventHandler OnHold
        {
            // Subscribers are appended after existing ones, so the first subscriber stays first.
            add
            {
                _ITServerEvents_OnHoldEventHandler snapshot;
                _ITServerEvents_OnHoldEventHandler comparand;
                do
                {
                    snapshot = onHold;
                    _ITServerEvents_OnHoldEventHandler newValue = (_ITServerEvents_OnHoldEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHold, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // When the same handler appears several times, only the most recently added copy is
            // taken out by one call.
            remove
            {
                _ITServerEvents_OnHoldEventHandler snapshot;
                _ITServerEvents_OnHoldEventHandler comparand;
                do
                {
                    snapshot = onHold;
                    _ITServerEvents_OnHoldEventHandler newValue = (_ITServerEvents_OnHoldEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHold, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onHoldAndConnectConf.
        /// </summary>
        public event _ITServerEvents_OnHoldAndConnectConfEventHandler OnHoldAndConnectConf
        {
            // Two threads adding different handlers at once both end up in the list. The order
            // between them depends on whose exchange succeeded first.
            add
            {
                _ITServerEvents_OnHoldAndConnectConfEventHandler snapshot;
                _ITServerEvents_OnHoldAndConnectConfEventHandler comparand;
                do
                {
                    snapshot = onHoldAndConnectConf;
                    _ITServerEvents_OnHoldAndConnectConfEventHandler newValue = (_ITServerEvents_OnHoldAndConnectConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldAndConnectConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // An add and a remove racing on this field are applied one after the other, never
            // merged from the same stale snapshot.
            remove
            {
                _ITServerEvents_OnHoldAndConnectConfEventHandler snapshot;
                _ITServerEvents_OnHoldAndConnectConfEventHandler comparand;
                do
                {
                    snapshot = onHoldAndConnectConf;
                    _ITServerEvents_OnHoldAndConnectConfEventHandler newValue = (_ITServerEvents_OnHoldAndConnectConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldAndConnectConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onHoldConf.
        /// </summary>
        public event _ITServerEvents_OnHoldConfEventHandler OnHoldConf
        {
            // The value read into snapshot is never modified; only the new delegate built from it
            // is published.
            add
            {
                _ITServerEvents_OnHoldConfEventHandler snapshot;
                _ITServerEvents_OnHoldConfEventHandler comparand;
                do
                {
                    snapshot = onHoldConf;
                    _ITServerEvents_OnHoldConfEventHandler newValue = (_ITServerEvents_OnHoldConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removal leaves the other subscribers and their relative order untouched.
            remove
            {
                _ITServerEvents_OnHoldConfEventHandler snapshot;
                _ITServerEvents_OnHoldConfEventHandler comparand;
                do
                {
                    snapshot = onHoldConf;
                    _ITServerEvents_OnHoldConfEventHandler newValue = (_ITServerEvents_OnHoldConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onHoldReconnect.
        /// </summary>
        public event _ITServerEvents_OnHoldReconnectEventHandler OnHoldReconnect
        {
            // A successful add makes the handler visible to the next reader of onHoldReconnect.
            add
            {
                _ITServerEvents_OnHoldReconnectEventHandler snapshot;
                _ITServerEvents_OnHoldReconnectEventHandler comparand;
                do
                {
                    snapshot = onHoldReconnect;
                    _ITServerEvents_OnHoldReconnectEventHandler newValue = (_ITServerEvents_OnHoldReconnectEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldReconnect, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // A handler that was never subscribed is ignored rather than reported.
            remove
            {
                _ITServerEvents_OnHoldReconnectEventHandler snapshot;
                _ITServerEvents_OnHoldReconnectEventHandler comparand;
                do
                {
                    snapshot = onHoldReconnect;
                    _ITServerEvents_OnHoldReconnectEventHandler newValue = (_ITServerEvents_OnHoldReconnectEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldReconnect, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onHoldReconnectConf.
        /// </summary>
        public event _ITServerEvents_OnHoldReconnectConfEventHandler OnHoldReconnectConf
        {
            // Adding to an empty list leaves the field holding exactly the passed delegate.
            add
            {
                _ITServerEvents_OnHoldReconnectConfEventHandler snapshot;
                _ITServerEvents_OnHoldReconnectConfEventHandler comparand;
                do
                {
                    snapshot = onHoldReconnectConf;
                    _ITServerEvents_OnHoldReconnectConfEventHandler newValue = (_ITServerEvents_OnHoldReconnectConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldReconnectConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removing the sole subscriber sets onHoldReconnectConf back to null.
            remove
            {
                _ITServerEvents_OnHoldReconnectConfEventHandler snapshot;
                _ITServerEvents_OnHoldReconnectConfEventHandler comparand;
                do
                {
                    snapshot = onHoldReconnectConf;
                    _ITServerEvents_OnHoldReconnectConfEventHandler newValue = (_ITServerEvents_OnHoldReconnectConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onHoldReconnectConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onIncomingCall.
        /// </summary>
        public event _ITServerEvents_OnIncomingCallEventHandler OnIncomingCall
        {
            // A handler added twice is called twice when the list is invoked, once for each copy.
            add
            {
                _ITServerEvents_OnIncomingCallEventHandler snapshot;
                _ITServerEvents_OnIncomingCallEventHandler comparand;
                do
                {
                    snapshot = onIncomingCall;
                    _ITServerEvents_OnIncomingCallEventHandler newValue = (_ITServerEvents_OnIncomingCallEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onIncomingCall, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Two concurrent removals of different handlers both take effect, because the losing
            // thread redoes its removal on the list the winner published.
            remove
            {
                _ITServerEvents_OnIncomingCallEventHandler snapshot;
                _ITServerEvents_OnIncomingCallEventHandler comparand;
                do
                {
                    snapshot = onIncomingCall;
                    _ITServerEvents_OnIncomingCallEventHandler newValue = (_ITServerEvents_OnIncomingCallEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onIncomingCall, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMakeAgentCallConf.
        /// </summary>
        public event _ITServerEvents_OnMakeAgentCallConfEventHandler OnMakeAgentCallConf
        {
            // Combine appends the new handler after the existing ones.
            add
            {
                _ITServerEvents_OnMakeAgentCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeAgentCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeAgentCallConf;
                    _ITServerEvents_OnMakeAgentCallConfEventHandler newValue = (_ITServerEvents_OnMakeAgentCallConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeAgentCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Remove takes out the last matching entry, and the exchange publishes the shortened
            // list.
            remove
            {
                _ITServerEvents_OnMakeAgentCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeAgentCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeAgentCallConf;
                    _ITServerEvents_OnMakeAgentCallConfEventHandler newValue = (_ITServerEvents_OnMakeAgentCallConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeAgentCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMakeCallConf.
        /// </summary>
        public event _ITServerEvents_OnMakeCallConfEventHandler OnMakeCallConf
        {
            // Each pass reads, builds and exchanges, and a failed exchange starts a new pass.
            add
            {
                _ITServerEvents_OnMakeCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeCallConf;
                    _ITServerEvents_OnMakeCallConfEventHandler newValue = (_ITServerEvents_OnMakeCallConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // An empty result becomes null, so "no subscribers" is always stored as null rather
            // than as an empty delegate.
            remove
            {
                _ITServerEvents_OnMakeCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeCallConf;
                    _ITServerEvents_OnMakeCallConfEventHandler newValue = (_ITServerEvents_OnMakeCallConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMakeCallWithDataConf.
        /// </summary>
        public event _ITServerEvents_OnMakeCallWithDataConfEventHandler OnMakeCallWithDataConf
        {
            // Adding X+Y grows the list by two entries, appended in that order.
            add
            {
                _ITServerEvents_OnMakeCallWithDataConfEventHandler snapshot;
                _ITServerEvents_OnMakeCallWithDataConfEventHandler comparand;
                do
                {
                    snapshot = onMakeCallWithDataConf;
                    _ITServerEvents_OnMakeCallWithDataConfEventHandler newValue = (_ITServerEvents_OnMakeCallWithDataConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeCallWithDataConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removing X+Y takes out the last place where X is directly followed by Y.
            remove
            {
                _ITServerEvents_OnMakeCallWithDataConfEventHandler snapshot;
                _ITServerEvents_OnMakeCallWithDataConfEventHandler comparand;
                do
                {
                    snapshot = onMakeCallWithDataConf;
                    _ITServerEvents_OnMakeCallWithDataConfEventHandler newValue = (_ITServerEvents_OnMakeCallWithDataConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeCallWithDataConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMakePredictiveCallConf.
        /// </summary>
        public event _ITServerEvents_OnMakePredictiveCallConfEventHandler OnMakePredictiveCallConf
        {
            // Under contention each retry rebuilds from the value the failed exchange returned.
            add
            {
                _ITServerEvents_OnMakePredictiveCallConfEventHandler snapshot;
                _ITServerEvents_OnMakePredictiveCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakePredictiveCallConf;
                    _ITServerEvents_OnMakePredictiveCallConfEventHandler newValue = (_ITServerEvents_OnMakePredictiveCallConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakePredictiveCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // Removing an absent handler costs one pass and changes nothing.
            remove
            {
                _ITServerEvents_OnMakePredictiveCallConfEventHandler snapshot;
                _ITServerEvents_OnMakePredictiveCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakePredictiveCallConf;
                    _ITServerEvents_OnMakePredictiveCallConfEventHandler newValue = (_ITServerEvents_OnMakePredictiveCallConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakePredictiveCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMakeSupervisorCallConf.
        /// </summary>
        public event _ITServerEvents_OnMakeSupervisorCallConfEventHandler OnMakeSupervisorCallConf
        {
            // Adding allocates a new delegate, so the cost grows with the number of subscribers
            // already present.
            add
            {
                _ITServerEvents_OnMakeSupervisorCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeSupervisorCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeSupervisorCallConf;
                    _ITServerEvents_OnMakeSupervisorCallConfEventHandler newValue = (_ITServerEvents_OnMakeSupervisorCallConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeSupervisorCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // A concurrent add that wins the race stays in the list; this removal is applied on
            // top of it.
            remove
            {
                _ITServerEvents_OnMakeSupervisorCallConfEventHandler snapshot;
                _ITServerEvents_OnMakeSupervisorCallConfEventHandler comparand;
                do
                {
                    snapshot = onMakeSupervisorCallConf;
                    _ITServerEvents_OnMakeSupervisorCallConfEventHandler newValue = (_ITServerEvents_OnMakeSupervisorCallConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMakeSupervisorCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
        /// <summary>
        /// Same pattern, backed by onMonitorCallConf.
        /// </summary>
        public event _ITServerEvents_OnMonitorCallConfEventHandler OnMonitorCallConf
        {
            // Subscribing from several threads at once keeps every handler, because each exchange
            // only succeeds against the list it was built from.
            add
            {
                _ITServerEvents_OnMonitorCallConfEventHandler snapshot;
                _ITServerEvents_OnMonitorCallConfEventHandler comparand;
                do
                {
                    snapshot = onMonitorCallConf;
                    _ITServerEvents_OnMonitorCallConfEventHandler newValue = (_ITServerEvents_OnMonitorCallConfEventHandler)Delegate.Combine(snapshot, value);
                    comparand = snapshot;
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMonitorCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
            // After removal, any handlers that remain keep their original order.
            remove
            {
                _ITServerEvents_OnMonitorCallConfEventHandler snapshot;
                _ITServerEvents_OnMonitorCallConfEventHandler comparand;
                do
                {
                    snapshot = onMonitorCallConf;
                    _ITServerEvents_OnMonitorCallConfEventHandler newValue = (_ITServerEvents_OnMonitorCallConfEventHandler)Delegate.Remove(snapshot, value);
                    comparand = snapshot;
                    // A failed exchange returns the newer list, and the next pass rebuilds the
                    // removal from it.
                    snapshot = System.Threading.Interlocked.CompareExchange(ref onMonitorCallConf, newValue, comparand);
                }
                while (snapshot != comparand);
            }
        }
    }
}
