/*
 * Coordinates neighbor help on items, from asking through accepting or canceling, and raises
 * events when help is received or canceled; help items are read and updated by integer item id.
 */
using Commons.Events;
using Commons.Models.Helps;
using Commons.Models.Items;
using System;
using System.Runtime.CompilerServices;
using Commons.Models.OperationsContext;

namespace Commons.Services.Helps
{
	public interface IHelpService
	{
		event EventHandler<ReceiveHelpEventArgs> HelpReceived;

		event EventHandler<CancelHelpEventArgs> HelpCanceled;

		HelpItem GetHelpItem(int itemId);

		void UpdateHelpItem(HelpItem helpItem);

		bool IsWaitingNeighborHelp();

		int HelpItemsCount();

		/// <summary>
		/// Takes an explicit time, so callers can check eligibility for a chosen moment before
		/// asking.
		/// </summary>
		bool CanAskNeighborHelp(int itemId, DateTime time);

		void AskNeighborHelp(int itemId, DateTime time, IOperationContext context);

		void HelpNeighbor(Item item, string action, IOperationContext context);

		void AcceptNeighborHelp(int itemId, string action, BasicOperationContext context);

		void CancelNeighborHelp(int itemId);
	}
}
