/*
 * Implements the add and remove accessors for a group of TServerSIP events, each keeping its
 * subscribers in its own delegate field of the matching AXS_INPROCLib handler type. Every accessor
 * uses the same lock-free cycle: it reads the field, builds a new combined or reduced delegate
 * from that snapshot, and publishes it with Interlocked.CompareExchange. It retries whenever the
 * field changed in between. Delegates are immutable, so each attempt builds a new object, and the
 * field only ever holds a complete invocation list or null. Accessors of different events touch
 * different fields and never interact.
 */
using System;
using System.Collections.Generic;

namespace VoiceLibrary
{
    public partial class TServerSIP: AXS_INPROCLib.TServer, AXS_INPROCLib.ITServer, AXS_INPROCLib._ITServerEvents_Event
    {


        #region Implement _ITServerEvents_Event

        /// <summary>
        /// Subscriptions to OnNetworkReached live in onNetworkReachedHandler, which is null while
        /// nobody is subscribed. Both accessors replace the field with a new delegate instead of
        /// editing it, because a multicast delegate's invocation list cannot change once built.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler OnNetworkReached
        {
            // Subscribing the same handler twice stores it twice, so it runs twice per invocation
            // and needs two removals. For example, adding H to [G] gives [G, H], and adding H
            // again gives [G, H, H].
            add
            {
                // The field is read once before the loop. After that, each retry takes its
                // snapshot from the value CompareExchange just observed, so no second plain read
                // is needed.
                AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler handler = this.onNetworkReachedHandler;
                AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Delegate.Combine returns Delegate, hence the cast back. Combine(null, value)
                    // is value itself and Combine(testValue, null) is testValue, so subscribing
                    // null leaves the list as it was.
                    AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler)Delegate.Combine(testValue, value);
                    // CompareExchange writes newValue only if the field still equals testValue. It
                    // always returns what it found. For example, two threads add A and B to an
                    // empty list at once. Both snapshot null, and the first exchange stores A. The
                    // second exchange finds A, not null, so it fails, returns A, and that thread
                    // loops and stores Combine(A, B). Without the loop, B would be silently lost.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onNetworkReachedHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Remove undoes one earlier add. If value was never added, Delegate.Remove gives back
            // testValue unchanged. The exchange then stores the same reference, and without
            // contention the loop ends after one pass with nothing changed.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler handler = this.onNetworkReachedHandler;
                AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list.
                    // With [A, B, A], removing A leaves [A, B], so the earliest subscription
                    // survives.
                    AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onNetworkReachedHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnPickupCallConf keeps its subscribers in onPickupCallConfHandler. Contention on another
        /// event's field never forces a retry here, since each exchange targets only its own field.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler OnPickupCallConf
        {
            // No lock is held while Combine runs, and a thread that loses the race only rebuilds
            // its delegate. A failed exchange means the field was changed after the snapshot, so
            // some write did land and work as a whole keeps progressing.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler handler = this.onPickupCallConfHandler;
                AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Combine appends value after the existing entries, so handlers run in the
                    // order they were subscribed. Adding P to [Q] yields [Q, P], and Q is called
                    // first.
                    AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPickupCallConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Removing from an empty event does nothing: Delegate.Remove(null, value) returns
            // null, and the exchange writes null over null.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler handler = this.onPickupCallConfHandler;
                AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Removing a combined delegate works only when its whole list appears as a
                    // contiguous run. Removing [B, C] from [A, B, C] leaves [A], but removing [A,
                    // C] from it changes nothing.
                    AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPickupCallConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onRegisterRouteConfHandler. A reader that copied the field before an add or
        /// remove keeps its old delegate object, so a concurrent change takes effect only from the
        /// next read of the field.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler OnRegisterRouteConf
        {
            // Single-thread trace: the field holds [R1], so testValue is [R1] and newValue is [R1,
            // R2]. The exchange returns [R1], which equals testValue, and the loop exits with [R1,
            // R2] stored.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler handler = this.onRegisterRouteConfHandler;
                AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler)Delegate.Combine(testValue, value);
                    // The generic CompareExchange compares the field with testValue by reference
                    // and writes newValue in one atomic step, so no other write can slip between
                    // the check and the store.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRegisterRouteConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Mirrors add step for step but builds newValue with Delegate.Remove. An add and a
            // remove racing on the same field are put in sequence by the retry loop, so neither
            // overwrites the other.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler handler = this.onRegisterRouteConfHandler;
                AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // newValue is computed from testValue, not from a fresh read of the field. It
                    // is valid only if the field still holds testValue, which is exactly what the
                    // exchange checks before storing it.
                    AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRegisterRouteConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnRouteAbort follows the same layout, with onRouteAbortHandler as its only state. The
        /// accessors read or write no other member.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler OnRouteAbort
        {
            // Retry trace: the snapshot is [X], but another thread stores [X, Y] before the
            // exchange. CompareExchange returns [X, Y], the check fails, testValue becomes [X, Y],
            // and the next pass stores [X, Y, Z].
            add
            {
                AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler handler = this.onRouteAbortHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler)Delegate.Combine(testValue, value);
                    // When the exchange fails, the newValue just built is dropped; no other thread
                    // ever saw it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteAbortHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // A handler added twice needs two calls to remove it. After one call, [S, S] becomes
            // [S], and S still runs once per invocation.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler handler = this.onRouteAbortHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Delegate.Remove matches entries by target and method. A different delegate
                    // instance wrapping the same method on the same object therefore still removes
                    // the matching entry.
                    AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteAbortHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onRouteEndHandler. OnRouteEnd and OnRouteEndConf have separate fields, so
        /// subscribing to one never adds a handler to the other.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler OnRouteEnd
        {
            // Adding a handler to an event that has none stores value directly, because
            // Combine(null, value) returns value itself.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler handler = this.onRouteEndHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler testValue;
                do
                {
                    testValue = handler;
                    // The cast cannot fail: Combine of two delegates of the same type returns that
                    // type, and testValue and value share this event's handler type.
                    AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteEndHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // When the field is null, the loop still runs once. Remove returns null, the exchange
            // compares null with null and succeeds, and the loop exits.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler handler = this.onRouteEndHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove never alters testValue. It builds a shorter invocation list in a new
                    // object, or returns testValue itself when nothing matched.
                    AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteEndHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Subscribers are held in onRouteEndConfHandler. As in the other events, add and remove
        /// change it only through the exchange, never by plain assignment.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler OnRouteEndConf
        {
            // Several threads may subscribe at once. Each adds exactly one entry, and the final
            // list holds every handler, ordered by which exchange won first.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler handler = this.onRouteEndConfHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Built fresh on every pass because the snapshot may have changed since the
                    // previous attempt. Reusing an older newValue would drop whatever the winning
                    // thread added.
                    AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteEndConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Unsubscribing while another thread subscribes cannot undo that subscription, because
            // whichever exchange loses recomputes its change against the other's result.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler handler = this.onRouteEndConfHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // When value is the only remaining handler, newValue becomes null. The field
                    // returns to the no-subscriber state, and callers must check it for null
                    // before invoking.
                    AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler)Delegate.Remove(testValue, value);
                    // A failed exchange here returns the list another thread just stored, and
                    // Remove is retried against it, so a handler added in the meantime stays in
                    // the list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteEndConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnRouteRequest stores its subscribers in onRouteRequestHandler with the same lock-free
        /// add and remove.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler OnRouteRequest
        {
            // Each successful call lengthens the list by the length of value's own invocation
            // list. Combining a two-entry delegate [A, B] into [C] yields [C, A, B].
            add
            {
                AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler handler = this.onRouteRequestHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler testValue;
                do
                {
                    testValue = handler;
                    // testValue and newValue are locals, so a delay between Combine and the
                    // exchange does no damage. The exchange simply fails if the field moved, and
                    // the work is redone.
                    AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler)Delegate.Combine(testValue, value);
                    // The exchange result is written back into handler for the while test. If the
                    // swap succeeded, that result equals testValue and the loop ends after one
                    // pass.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteRequestHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Returns normally whether or not value was found, so the caller gets no signal that
            // the handler was absent.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler handler = this.onRouteRequestHandler;
                AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler testValue;
                do
                {
                    testValue = handler;
                    // For [A, B, C] with value B, Remove returns [A, C]. The exchange stores it
                    // only if the field still holds that same [A, B, C] object.
                    AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onRouteRequestHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onSecurityLoginConfHandler. While the field is null, both accessors treat it
        /// as an empty list.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler OnSecurityLoginConf
        {
            // The do-while runs its body at least once, so even an uncontended call performs one
            // Combine and one exchange.
            add
            {
                // The initial read is not synchronized with writers. A stale value costs only one
                // extra pass, because the exchange rejects it.
                AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler handler = this.onSecurityLoginConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler)Delegate.Combine(testValue, value);
                    // Only the successful exchange makes value visible to raisers. Every earlier
                    // newValue built in a failed pass is discarded, and nothing is half-published.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSecurityLoginConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Interlocked.CompareExchange acts as a full memory barrier, so a thread that later
            // reads the field sees the complete new invocation list, not a partly built one.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler handler = this.onSecurityLoginConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // A null value removes nothing, because Delegate.Remove(testValue, null)
                    // returns testValue.
                    AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSecurityLoginConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnSecurityLogoutConf keeps its subscribers in onSecurityLogoutConfHandler, independent
        /// of the login confirmation event's field.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler OnSecurityLogoutConf
        {
            // Trace with three threads adding U, V and W to an empty list: one exchange wins per
            // round, so the last winner retries at most twice. The field ends holding all three in
            // winning order.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler handler = this.onSecurityLogoutConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler)Delegate.Combine(testValue, value);
                    // The returned value is what the field held just before this call. On success
                    // it equals testValue; on failure it is the competing list, which becomes the
                    // next snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSecurityLogoutConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // The accessor can be called from any thread. All coordination goes through the atomic
            // exchange, so no thread affinity is assumed.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler handler = this.onSecurityLogoutConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove keeps the order of the remaining entries: [A, B, C] minus A is [B,
                    // C].
                    AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSecurityLogoutConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onSelectiveListeningHoldConfHandler, with the same read, build and exchange
        /// cycle as the other events in the region.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler OnSelectiveListeningHoldConf
        {
            // Combine allocates a new delegate on each pass, so heavy contention costs extra
            // allocations rather than blocking.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler handler = this.onSelectiveListeningHoldConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler)Delegate.Combine(testValue, value);
                    // Exchanging against the snapshot instead of assigning newValue outright keeps
                    // a concurrent unsubscribe from being overwritten by this subscribe.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectiveListeningHoldConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Removal cost grows with the list length, since Remove scans testValue's invocation
            // list for the last match.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler handler = this.onSelectiveListeningHoldConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Example: with field [H1, H2] and value H2, newValue is H1 alone, a
                    // single-entry delegate.
                    AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectiveListeningHoldConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Subscribers for OnSelectiveListeningReconnectConf are held in
        /// onSelectiveListeningReconnectConfHandler, separate from the hold confirmation field.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler OnSelectiveListeningReconnectConf
        {
            // The loop ends only after a pass whose exchange found the field still equal to its
            // snapshot. value is then stored exactly once.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler handler = this.onSelectiveListeningReconnectConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectiveListeningReconnectConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Add and remove each retry against the latest list, so a subscribe and an unsubscribe
            // of different handlers racing on this field both take effect, in either order.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler handler = this.onSelectiveListeningReconnectConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove searches the snapshot in testValue. A handler added by another thread
                    // after the snapshot is not seen until the next pass.
                    AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectiveListeningReconnectConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnSendDTMFConf uses onSendDTMFConfHandler as its state, changed in this region only by
        /// these two accessors.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler OnSendDTMFConf
        {
            // With no other thread touching the field, this takes exactly one pass: read, combine,
            // exchange, compare, exit.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler handler = this.onSendDTMFConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSendDTMFConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // The delegate object a reader may be invoking is never modified, so unsubscribing
            // from inside a running handler affects only later reads of the field.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler handler = this.onSendDTMFConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSendDTMFConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Subscribers are stored in onSetActiveServerConfHandler. No subscribers is represented by
        /// null rather than by an empty delegate.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler OnSetActiveServerConf
        {
            // Several handlers can be added in one call by passing a multicast value. Its entries
            // are appended together, keeping their own order.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler handler = this.onSetActiveServerConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetActiveServerConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler handler = this.onSetActiveServerConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove matches both method and target object, so a handler bound to another
                    // instance of the same class stays subscribed.
                    AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetActiveServerConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// onSetAdviceOfChargeConfHandler holds this event's invocation list, and every change to
        /// it goes through the compare-and-swap in these accessors.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler OnSetAdviceOfChargeConf
        {
            // If a subscriber adds and then removes the same handler with no other activity, the
            // field ends with the same entries it started with.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler handler = this.onSetAdviceOfChargeConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAdviceOfChargeConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler handler = this.onSetAdviceOfChargeConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Given [A, B] and value [B, A], nothing is removed, because [B, A] does not
                    // appear as a run in that order.
                    AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAdviceOfChargeConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onSetAgentStateConfHandler. It is separate from OnSetAgentStatePendingConf's
        /// field, so handlers for the two do not mix.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler OnSetAgentStateConf
        {
            // These accessors never call any handler; they only rearrange references. A handler
            // that throws when invoked therefore has no effect on subscribing.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler handler = this.onSetAgentStateConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAgentStateConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // If a remove of H races an add of H on an empty field, the result matches one order
            // or the other. Add first ends null; remove first ends [H].
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler handler = this.onSetAgentStateConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAgentStateConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnSetAgentStatePendingConf is stored in onSetAgentStatePendingConfHandler, with the same
        /// lock-free add and remove.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler OnSetAgentStatePendingConf
        {
            // Any number of other changes may occur between the read and the exchange. Only the
            // final comparison decides whether this pass's work is kept.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler handler = this.onSetAgentStatePendingConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAgentStatePendingConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler handler = this.onSetAgentStatePendingConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetAgentStatePendingConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Subscribers for OnSetBillRateConf are kept in onSetBillRateConfHandler, and both
        /// accessors leave every other field untouched.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler OnSetBillRateConf
        {
            // Adding a handler already present elsewhere in the list is allowed. [V, W] plus V
            // gives [V, W, V], so V runs both before and after W.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler handler = this.onSetBillRateConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetBillRateConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Following that example, one removal of V from [V, W, V] drops the trailing V and
            // leaves [V, W].
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler handler = this.onSetBillRateConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetBillRateConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// onSetForwardingConfHandler holds the subscribers, and a null field means the event
        /// currently has none.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler OnSetForwardingConf
        {
            // The pattern uses no lock object, so subscribing never blocks, even while another
            // thread is inside this accessor.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler handler = this.onSetForwardingConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetForwardingConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler handler = this.onSetForwardingConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Remove looks for value's whole invocation list nearest the end. For [F, G,
                    // F, G] and value [F, G], the result is [F, G].
                    AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetForwardingConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// Backed by onSetMessageWaitingLampConfHandler and updated only by compare-and-swap, like
        /// the other events in the region.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler OnSetMessageWaitingLampConf
        {
            // Every path out of the loop follows a successful exchange; the accessor has no early
            // return.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler handler = this.onSetMessageWaitingLampConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetMessageWaitingLampConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // The stored reference is whatever Remove built from the latest snapshot. Failed
            // attempts leave no trace in the field.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler handler = this.onSetMessageWaitingLampConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetMessageWaitingLampConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        /// <summary>
        /// OnSetSendAllCallsConf stores its subscribers in onSetSendAllCallsConfHandler, using the
        /// same add and remove pattern.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler OnSetSendAllCallsConf
        {
            // As with every add here, value lands at the end of the list and is seen by readers of
            // the field as soon as the exchange succeeds.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler handler = this.onSetSendAllCallsConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetSendAllCallsConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
            // Unsubscribing affects only later reads of onSetSendAllCallsConfHandler. A copy a
            // reader already took still contains the removed handler.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler handler = this.onSetSendAllCallsConfHandler;
                AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler newValue = (AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSetSendAllCallsConfHandler, newValue, testValue);
                } while (handler != testValue);
            }
        }

        #endregion


    }
}
