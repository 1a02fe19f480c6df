using System;
using System.Collections.Generic;
using System.Linq;
using Commons.Daos.Locks;
using Commons.Models.Locks;
using Commons.Models.OperationsContext;
using Commons.Models.Settings;
using Commons.Models.TradeValues;
using Commons.Services.TradeValues;

namespace Commons.Services.Locks
{
	/// <summary>
	/// Checks locks with one checker per condition type (the condition's Type is the key of
	/// Checkers). A lock is open when it is null, was unlocked early for the current user, or
	/// every one of its conditions passes.
	/// </summary>
	public class LockService : ILockService
	{
		public IDictionary<string, IUnlockConditionChecker> Checkers { protected get; set; }

		public IEarlyUnlockDao EarlyUnlockDao { protected get; set; }

		public ITradeService TradeService { protected get; set; }

		public bool CheckLock(Lock lockObject)
		{
			return CheckLock(lockObject, new BasicOperationContext());
		}

		public bool CheckLock(Lock lockObject, IOperationContext context)
		{
			if (lockObject == null)
			{
				return true;
			}
			if (lockObject.Id >= 0 && EarlyUnlockDao.GetAll().Contains(lockObject.Id))
			{
				return true;
			}
			return CheckConditions(lockObject.UnlockConditions, context);
		}

		/// <summary>
		/// Whether every condition passes. A condition type with no checker throws, so a settings
		/// file that names one fails loudly instead of opening or closing the lock by chance.
		/// </summary>
		public bool CheckConditions(IEnumerable<IUnlockCondition> conditions, IOperationContext context)
		{
			foreach (IUnlockCondition condition in conditions)
			{
				IUnlockConditionChecker checker;
				if (!Checkers.TryGetValue(condition.Type, out checker))
				{
					throw new NotSupportedException("No checker for unlock condition " + condition.Type);
				}
				if (!checker.CheckCondition(condition, context))
				{
					return false;
				}
			}
			return true;
		}

		public void ValidateLock(Lock lockObject, object obj, object action)
		{
			ValidateLock(lockObject, obj, action, new BasicOperationContext());
		}

		/// <summary>
		/// Throws InvalidOperationException naming the object, the action and the lock when the
		/// lock is closed.
		/// </summary>
		public void ValidateLock(Lock lockObject, object obj, object action, IOperationContext context)
		{
			if (!CheckLock(lockObject, context))
			{
				throw new InvalidOperationException(string.Format("{0} {1} is locked by lock {2}", obj, action, lockObject.Id));
			}
		}

		public ICollection<int> GetEarlyUnlocks()
		{
			return EarlyUnlockDao.GetAll();
		}

		/// <summary>
		/// Takes the lock's price for the buy method through TradeService, then opens the lock for
		/// the current user. Refused, taking nothing, when the lock has no such buy method or the
		/// player cannot pay it.
		/// </summary>
		public void BuyUnlock(int lockId, string buyMethod, BasicOperationContext context)
		{
			Lock lockObject = GetLock(lockId);
			ITradeValue price;
			if (lockObject == null || !lockObject.BuyPrices.TryGetValue(buyMethod, out price))
			{
				throw new NotSupportedException("Lock " + lockId + " has no buy method " + buyMethod);
			}
			if (!TradeService.GetCostsStatus(price, context).All(status => status.Affordable))
			{
				throw new InvalidOperationException("Lock " + lockId + ": cannot pay " + buyMethod);
			}
			TradeService.ProcessCost(price, context);
			Unlock(lockId);
		}

		/// <summary>
		/// Opens the lock for the current user whatever its conditions say.
		/// </summary>
		public void Unlock(int lockId)
		{
			if (!EarlyUnlockDao.GetAll().Contains(lockId))
			{
				EarlyUnlockDao.Insert(lockId);
			}
		}

		/// <summary>
		/// The lock with this id in the loaded settings, or null.
		/// </summary>
		public Lock GetLock(int lockId)
		{
			return SettingsModel.Instance.GetSettings<LockSettings>().GetLock(lockId);
		}
	}
}
