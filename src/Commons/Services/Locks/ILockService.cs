/*
 * Locks: checks a lock with or without an operation context, and validates a lock against an
 * object and an action. It also lists early unlocks, buys or directly performs an unlock by id,
 * and looks a lock up by id.
 */
using System.Collections.Generic;
using Commons.Models.Locks;
using Commons.Models.OperationsContext;
namespace Commons.Services.Locks
{
    public interface ILockService
    {
        bool CheckLock(Lock lockObject);

        bool CheckLock(Lock lockObject, IOperationContext context);

        void ValidateLock(Lock lockObject, object obj, object action);

        void ValidateLock(Lock lockObject, object obj, object action, IOperationContext context);

        ICollection<int> GetEarlyUnlocks();

        void BuyUnlock(int lockId, string buyMethod, BasicOperationContext context);

        void Unlock(int lockId);

        Lock GetLock(int lockId);
    }
}
