/*
 * Collects values from named dimension providers into a map from numeric dimension index to value,
 * and passes change notifications on. Init must run after Providers and AuthenticationService are
 * assigned. It subscribes to authentication completion and to each provider's Changed event, and
 * raises this object's Changed for a successful authentication or for any provider change. Dispose
 * removes those same handlers.
 */
using System;
using System.Collections.Generic;

using Commons.Services.Social;

namespace Commons.Models.Actions
{
	public class GADimensionsProvider : IDisposable, IGADimensionsProvider
	{
		internal const string UNKNOWN = "unknown";

		public Dictionary<string, IGADimensionProvider> Providers;

		public IAuthenticationService AuthenticationService;

		public event GADimensionChangeDelegate Changed;

		public void Init()
		{
			AuthenticationService.AuthenticationDone += OnAuthenticationDone;

			foreach(var registeredProvider in Providers.Values)
			{
				registeredProvider.Changed += OnProviderChanged;
			}
		}
	
		/// <summary>
		/// A failed authentication raises nothing.
		/// </summary>
		private void OnAuthenticationDone(object sender, Events.AuthenticationEventArgs e)
		{
			if(Changed != null && e.Success)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		private void OnProviderChanged(object sender, EventArgs args)
		{
			if(Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		public Dictionary<int, string> Provide()
		{
			Dictionary<int, string> output = new Dictionary<int, string>();

			foreach(var registeredProvider in Providers)
			{
				IGADimensionProvider gaProvider = registeredProvider.Value;
				int registeredKey = 0;
			
				// A key that does not parse as an integer is skipped, while a key such as "3"
				// fills index 3. If two keys parse to the same integer, such as "3" and "03", Add
				// throws.
				if(int.TryParse(registeredProvider.Key, out registeredKey))
				{
					output.Add(registeredKey, gaProvider.Provide());
				}
			}

			return output;
		}

		public void Dispose ()
		{
			// Providers must hold the same instances it held at Init, or subscriptions stay
			// attached.
			AuthenticationService.AuthenticationDone -= OnAuthenticationDone;

			foreach(var registeredProvider in Providers.Values)
			{
				registeredProvider.Changed -= OnProviderChanged;
			}
		}
	
	}
}
