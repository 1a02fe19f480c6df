/*
 * Backend messaging: sends messages, reports the sequence number and whether data is synchronized,
 * counts deferred and online messages, and runs an action when idle.
 */
using Commons.Backend.Messages;
using Commons.Utils;

namespace Commons.Services.Backend
{
    public interface IBackendService
    {
        int GetSequence();

        bool IsSynchronized();

        bool Synchronize(JSONObject serverData);

        void DiscardMessages();

        void Send(IMessage message);

        int DeferredMessagesCount();

        int OnlineMessagesCount();

        void CallWhenIdle(System.Action action);
    }
}
