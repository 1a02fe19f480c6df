/*
 * Holds a set of string flags and raises Changed and SyncChanged events. Single flags are set,
 * removed or tested, each answering with a bool.
 */
using System;
using System.Collections.Generic;
namespace Commons.Services.Backend
{
    public interface IFlagService
    {
        event Action<object, EventArgs> Changed;
        event Action<object, EventArgs> SyncChanged;

        void SetFlags(HashSet<string> flags);

        bool Set(string flag);

        bool Remove(string flag);

        ICollection<string> GetFlags();

        bool Contains(string flag);
    }
}
