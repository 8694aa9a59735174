#pragma warning disable 1711
using System;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Linq.Expressions;
using System.Threading;
using System.Resources;
using Microsoft.Win32;
namespace VoiceLibrary
{
    public partial class TServerSIP : AXS_INPROCLib.TServer, AXS_INPROCLib.ITServer, AXS_INPROCLib._ITServerEvents_Event
    {
        /// <summary>
        /// Subscriptions to OnAnswerConf are kept in onAnswerConfHandler. Both accessors replace
        /// that field as a whole instead of changing it in place, so a caller that copied the field
        /// before a change keeps invoking the old list unchanged.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler OnAnswerConf
        {
            // Appends value to the end of the invocation list, so handlers run in the order they
            // were added. Adding the same handler twice puts it in the list twice.
            add
            {
                // Holds the snapshot that this attempt is based on. It is refreshed on every pass
                // of the loop.
                AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler oEventHandler;
                // Loops until one compare-and-swap succeeds. There is no retry limit, but each
                // failed pass means another thread's change went through, so the threads as a
                // whole keep making progress.
                do
                {
                    // The field is read once per attempt, so the combine and the later comparison
                    // both use the same reference even if another thread writes the field in
                    // between.
                    oEventHandler = onAnswerConfHandler;
                    // Delegate.Combine returns value itself when the snapshot is null, returns the
                    // snapshot when value is null, and otherwise builds a new delegate. The cast
                    // is needed because Combine returns the base Delegate type.
                    AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // CompareExchange stores the new delegate only if the field still equals the
                    // snapshot, and it returns what the field held. The casts to object make this
                    // a reference check, because == on delegates compares invocation lists by
                    // value. Example: thread A reads null, thread B installs H1, then A's exchange
                    // returns H1 rather than null, so A loops and builds H1 plus its own handler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onAnswerConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            // Mirrors add, except that it takes value out of the list instead of appending it.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler oEventHandler;
                do
                {
                    // Re-read on each attempt, as in add, so that Remove works on the list the
                    // swap will compare against.
                    oEventHandler = onAnswerConfHandler;
                    // Delegate.Remove drops the last occurrence of value from the list. If value
                    // is null or not subscribed, the snapshot comes back unchanged. Removing the
                    // only handler yields null.
                    AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // When Remove changed nothing, the exchange writes the same reference back and
                    // still returns, so unsubscribing an unknown handler does nothing and raises
                    // no error.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onAnswerConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnChargeAdvice uses onChargeAdviceHandler. Only the delegate type and the field differ
        /// from the other events here, so a change to the update scheme has to be repeated in every
        /// accessor of this class.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler OnChargeAdvice
        {
            // A handler added twice gets two entries, so it must also be removed twice before it
            // stops receiving this event.
            add
            {
                AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler oEventHandler;
                do
                {
                    // After this read the loop passes the field only by ref to CompareExchange. If
                    // Combine used the field instead of the local, a write made between the
                    // combine and the swap could be lost.
                    oEventHandler = onChargeAdviceHandler;
                    AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler)Delegate.Combine(oEventHandler, value);
                    // A successful swap leaves the accessor at once. A failed one falls through to
                    // while (true) and starts over with a fresh read.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onChargeAdviceHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            // When value is itself a multicast delegate, Remove takes it out only if its whole
            // list appears as a contiguous run in the current list. Otherwise the list is left
            // unchanged.
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler oEventHandler;
                do
                {
                    oEventHandler = onChargeAdviceHandler;
                    AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler)Delegate.Remove(oEventHandler, value);
                    // Same reference test as in add: the reduced list is published only if no
                    // other subscriber committed since the snapshot.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onChargeAdviceHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnCompleteCallConf keeps its handlers in onCompleteCallConfHandler. No lock object is
        /// taken, so subscribing or unsubscribing does not block on other threads.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler OnCompleteCallConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler oEventHandler;
                do
                {
                    // Example: with H1 subscribed, adding H2 reads H1 here, Combine builds a new
                    // list H1,H2, and the field is swapped from H1 to that list.
                    oEventHandler = onCompleteCallConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Reference comparison is required here. Two distinct delegates with equal
                    // invocation lists would compare equal under == even though the field had been
                    // replaced.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onCompleteCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onCompleteCallConfHandler;
                    // Example: with H1,H2,H1 in the field, removing H1 leaves H1,H2, because the
                    // last match is the one dropped.
                    AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler)Delegate.Remove(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onCompleteCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnConferenceBlindConf uses onConferenceBlindConfHandler. When an add and a remove race
        /// on this event, the swap puts them in order: whichever commits second rebuilds its list
        /// from the first one's result.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler OnConferenceBlindConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceBlindConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // If another subscriber committed between the read and this call, the returned
                    // reference differs from the snapshot and nothing is written.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceBlindConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceBlindConfHandler;
                    // Example: with only H1 present, removing H1 makes Remove return null, so the
                    // field is reset to null and the event has no subscribers.
                    AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler)Delegate.Remove(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceBlindConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnConferenceCancelConf stores its handlers in onConferenceCancelConfHandler and follows
        /// the same compare-and-swap scheme as the events above.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler OnConferenceCancelConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceCancelConfHandler;
                    // Adding a null value leaves the list as it was, although the exchange still
                    // runs once and writes the same reference back.
                    AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler)Delegate.Combine(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceCancelConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceCancelConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Retries only while other threads keep changing
                    // onConferenceCancelConfHandler. An uncontended remove finishes in one pass.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceCancelConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnConferenceCompleteConf is kept in onConferenceCompleteConfHandler, with its own loops,
        /// so contention on this event does not slow subscription to any other event in the class.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler OnConferenceCompleteConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceCompleteConfHandler;
                    // The new delegate is a separate object. The snapshot still held by any reader
                    // is left untouched, whether or not the swap succeeds.
                    AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler)Delegate.Combine(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceCompleteConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceCompleteConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // A failed exchange discards the reduced delegate built for this attempt, and
                    // the next pass builds a new one from the fresh snapshot.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceCompleteConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnConferenceInitConf keeps its handlers in onConferenceInitConfHandler. Subscribers are
        /// added and removed with the same lock-free pattern.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler OnConferenceInitConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceInitConfHandler;
                    // Combining with a null snapshot returns value directly, so the first
                    // subscriber's delegate object itself becomes the field's content.
                    AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler)Delegate.Combine(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceInitConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onConferenceInitConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Removing from an empty event is harmless: Remove of null returns null, and
                    // swapping null for null succeeds at once.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onConferenceInitConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnDeflectCallConf stores its handlers in onDeflectCallConfHandler and uses the same
        /// retry loop as the other events.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler OnDeflectCallConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDeflectCallConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Returns only after its own combined list has been stored, so once add
                    // completes, the handler is present in the field.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDeflectCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDeflectCallConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Returns only after its reduced list, or the unchanged one, has been stored
                    // in onDeflectCallConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDeflectCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnDisconnectCallConf is backed by onDisconnectCallConfHandler. Its accessors match the
        /// rest of the class line for line.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler OnDisconnectCallConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDisconnectCallConfHandler;
                    // Example: snapshot H1,H2 with value H3 gives the new list H1,H2,H3. The
                    // snapshot's own list stays H1,H2.
                    AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler)Delegate.Combine(oEventHandler, value);
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDisconnectCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDisconnectCallConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // The same reference check as in add protects against losing a handler that
                    // another thread added while this removal was being built.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDisconnectCallConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnDisconnectStationConf uses onDisconnectStationConfHandler, with separate add and
        /// remove loops over that field.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler OnDisconnectStationConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDisconnectStationConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Success here means no other thread touched onDisconnectStationConfHandler
                    // between the read and the exchange.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDisconnectStationConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDisconnectStationConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // When the swap fails, the loop rereads the field, so a handler that another
                    // thread has just added is kept in the rebuilt list.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDisconnectStationConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnDropAndConnectConf is stored in onDropAndConnectConfHandler, and its accessors combine
        /// and remove delegates the same way as the other events.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler OnDropAndConnectConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDropAndConnectConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // The stored value is the exact object returned by Combine, so later removals
                    // compare against that list.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDropAndConnectConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onDropAndConnectConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // As elsewhere, the loop exits on the first exchange whose returned reference
                    // matches the snapshot.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onDropAndConnectConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// The name has no Conf suffix, unlike most events here, but onFailedHandler and its
        /// accessors work the same way.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnFailedEventHandler OnFailed
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnFailedEventHandler oEventHandler;
                do
                {
                    oEventHandler = onFailedHandler;
                    AXS_INPROCLib._ITServerEvents_OnFailedEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnFailedEventHandler)Delegate.Combine(oEventHandler, value);
                    // Adds the handler to onFailedHandler with the same read, combine and swap
                    // sequence.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onFailedHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnFailedEventHandler oEventHandler;
                do
                {
                    oEventHandler = onFailedHandler;
                    AXS_INPROCLib._ITServerEvents_OnFailedEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnFailedEventHandler)Delegate.Remove(oEventHandler, value);
                    // Unsubscribing a handler that was never added leaves onFailedHandler
                    // unchanged.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onFailedHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnFailureConf is a separate event from OnFailed, with its own field
        /// onFailureConfHandler, so subscribing to one does not subscribe to the other.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler OnFailureConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onFailureConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Publishes the combined list to onFailureConfHandler only if the snapshot is
                    // still current.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onFailureConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onFailureConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Publishes the reduced list to onFailureConfHandler under the same condition.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onFailureConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetAgentStateConf keeps its subscribers in onGetAgentStateConfHandler.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler OnGetAgentStateConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetAgentStateConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // The add loop for this event ends here on a successful swap.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetAgentStateConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetAgentStateConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // The remove loop for this event ends here on a successful swap.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetAgentStateConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetAgentStatePendingConf has its own field, onGetAgentStatePendingConfHandler,
        /// separate from OnGetAgentStateConf, so handlers must be added to each event separately.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler OnGetAgentStatePendingConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetAgentStatePendingConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // The same compare-and-swap commit is used, applied to
                    // onGetAgentStatePendingConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetAgentStatePendingConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetAgentStatePendingConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Removal commits under the same condition on
                    // onGetAgentStatePendingConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetAgentStatePendingConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetCallClassifierConf keeps its subscribers in onGetCallClassifierConfHandler.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler OnGetCallClassifierConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetCallClassifierConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Commits the new list or, if the field changed, retries.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetCallClassifierConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetCallClassifierConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Commits the reduced list or, if the field changed, retries.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetCallClassifierConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetCallMonitorConf keeps its subscribers in onGetCallMonitorConfHandler.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler OnGetCallMonitorConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetCallMonitorConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Commits the combined list to onGetCallMonitorConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetCallMonitorConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetCallMonitorConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Commits the reduced list to onGetCallMonitorConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetCallMonitorConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetDeviceInfoConf keeps its subscribers in onGetDeviceInfoConfHandler.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler OnGetDeviceInfoConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDeviceInfoConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Commits the combined list to onGetDeviceInfoConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDeviceInfoConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDeviceInfoConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Commits the reduced list to onGetDeviceInfoConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDeviceInfoConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetDeviceNameConf keeps its subscribers in onGetDeviceNameConfHandler.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler OnGetDeviceNameConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDeviceNameConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Commits the combined list to onGetDeviceNameConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDeviceNameConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDeviceNameConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Commits the reduced list to onGetDeviceNameConfHandler.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDeviceNameConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
        /// <summary>
        /// OnGetDirectoryConf keeps its subscribers in onGetDirectoryConfHandler and uses the same
        /// compare-and-swap accessors as the nineteen events before it.
        /// </summary>
        public event AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler OnGetDirectoryConf
        {
            add
            {
                AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDirectoryConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler)Delegate.Combine(oEventHandler, value);
                    // Commits the combined list to onGetDirectoryConfHandler, or loops to retry if
                    // another thread changed it first.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDirectoryConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
            remove
            {
                AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler oEventHandler;
                do
                {
                    oEventHandler = onGetDirectoryConfHandler;
                    AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler oNewEventHandler =
                        (AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler)Delegate.Remove(oEventHandler, value);
                    // Commits the reduced list to onGetDirectoryConfHandler, or loops to retry if
                    // another thread changed it first.
                    if ((object)oEventHandler == (object)System.Threading.Interlocked.CompareExchange(ref onGetDirectoryConfHandler, oNewEventHandler, oEventHandler)) return;
                } while (true);

            }
        }
    }
}
