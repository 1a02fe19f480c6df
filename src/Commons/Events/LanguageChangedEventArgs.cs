/*
 * Event data holding the language before and after a change. The constructor takes the new value
 * first.
 */
using System;
using Commons.Locale;

namespace Commons.Events
{
	public class LanguageChangedEventArgs: EventArgs
	{
		public LanguageChangedEventArgs(LangEnum newValue, LangEnum oldValue)
		{
			NewValue = newValue;
			OldValue = oldValue;
		}

		public LangEnum OldValue { get; protected set; }

		public LangEnum NewValue { get; protected set; }
	}
}
