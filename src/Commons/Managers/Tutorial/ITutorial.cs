/*
 * Defines a tutorial that initializes, reports whether it can show or is completed, and raises
 * change events.
 */
using Commons.Events;
using System;
using System.Runtime.CompilerServices;

namespace Commons.Managers.Tutorial
{
	public interface ITutorial
	{
		event EventHandler<TutorialEventArgs> OnTutorialChanged;

		bool CanShow();

		bool IsCompleted();

		void Init();
	}
}
