/*
 * Describes a command that carries a settable execution time and a message of type T.
 */
using Commons.Backend.Messages;
using System;

namespace Commons.Commands
{
	public interface ICommand<T> where T : IMessage
	{
		DateTime ExecutionTime
		{
			get;
			set;
		}

		T GetMessage();
	}
}
