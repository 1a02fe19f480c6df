/*
 * Describes a rewarded video network that is initialised, loads videos by tag, reports whether a
 * tag is ready, shows a tagged video through an asynchronous bool result and raises OnChanged.
 */
using Commons.Events;
using System;
using System.Collections.Generic;

using Calnorex.Commons.Utils.Threading;
using Commons.Utils;
using UnityEngine.Advertisements;

namespace Commons.Services.IncentivizedVideos
{
	public interface IIncentivizedVideoNetwork
	{
		event EventHandler<HeyzapEventArgs> OnChanged;

		void Init();

		bool IsEnabled();

		AsyncResult<bool> Show(string videoTag);

		bool HasVideoLoaded(string videoTag);

		void LoadAll(List<string> videoTags);
		void Load(string videoTag);
	}
}
