/*
 * Checks UI behaviour in the booted scene by ticking the player loop by hand. It covers the popup
 * queue, crop and land-clearing tooltips, reward effects flying to HUD counters, item icons,
 * sounds and ambient sounds, tutorial steps, the curtain and several tweens. Frames turns a
 * duration into ticks at the current Time.deltaTime, and Popups closes anything left open so each
 * test starts with an empty queue. Destroyed objects are checked with == null, which Unity
 * overloads to report destruction while the C# reference stays non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons.Cam;
using Commons.Controllers;
using Commons.Game.Facades;
using Commons.Managers;
using Commons.Managers.Sounds;
using Commons.Managers.Tutorial;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;
using Commons.Models.Items;
using Commons.Models.Settings;
using Commons.ScreenEffects.Scripts;
using Commons.Services.Events;
using Commons.Services.Grids;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>U1-U9: popups, tooltips, rewards, icons, sounds, tutorial steps, curtain and tweens in the booted scene.</summary>
	[Collection("engine")]
	public class UiTests
	{
		static void Frames(float seconds)
		{
			// Rounds up. At 1/30 s per tick, 0.5 s is 15 ticks, and a fractional span such as 31.5
			// s is still covered fully.
			for (int i = 0, n = (int)Math.Ceiling(seconds / Time.deltaTime); i < n; i++) PlayerLoop.Tick();
		}

		static PopupManager Popups()
		{
			var popups = Boot.Get<PopupManager>("popupManager");
			// The tick lets the forced close take effect before the test uses the manager.
			popups.ForceCloseAll();
			PlayerLoop.Tick();
			return popups;
		}

		[Fact]
		public void U1_PopupsShowInOrderOneAtATimeAndBlockTheScreen()
		{
			var popups = Popups();
			var events = new List<string>();
			Action<string, Dictionary<string, object>> track = (source, values) => events.Add(source + ":" + values["Action"]);
			Boot.Get<EventService>("eventService").Tracked += track;
			var screen = Boot.Get<ScreenController>("screenController");
			var shown = new List<Popup>();
			int opened = 0;
			PopupEventHandler onShown = (s, e) => shown.Add((Popup)s);
			PopupEventHandler onOpened = (s, e) => opened++;
			popups.onPopupShown += onShown;
			popups.onPopupShowingComplete += onOpened;
			// Three popups are created inactive and queued. Only the first becomes current, the
			// screen controller is disabled, and the background shows.
			var p = Enumerable.Range(0, 3).Select(i => popups.CreatePopup("rainMakerUnlockPopup", new PopupData())).ToArray();
			Assert.All(p, x => Assert.False(x.gameObject.activeSelf));
			foreach (var x in p) popups.ShowPopup(x);
			PlayerLoop.Tick();
			Assert.Same(p[0], popups.currentPopup);
			Assert.False(screen.enabled);
			Assert.True(popups.holder.backgroundObject.activeSelf);
			// After 0.5 s the opening has finished: the popup has reached PopupSize and
			// showing-complete has fired once.
			Frames(0.5f);
			Assert.Equal(1, opened);
			Assert.Equal(PopupManager.PopupSize, p[0].transform.localScale);
			Assert.Single(shown);
			for (int i = 0; i < 3; i++)
			{
				Assert.Same(p[i], popups.currentPopup);
				// Close re-enables the screen at once. Half a second later the popup object is
				// destroyed, and the next queued one is current.
				p[i].Close();
				Assert.True(screen.enabled);
				Frames(0.5f);
				Assert.True(p[i] == null);
			}
			Assert.Equal(p, shown);
			Assert.Null(popups.currentPopup);
			// Each popup tracks an open event and then a close event, in queue order.
			Assert.Equal(new[] { "open", "close", "open", "close", "open", "close" }.Select(a => "popup:" + a), events);
			Boot.Get<EventService>("eventService").Tracked -= track;
			popups.onPopupShown -= onShown;
			popups.onPopupShowingComplete -= onOpened;
		}

		[Fact]
		public void U1_ForceCloseOfAQueuedPopupRemovesItFromTheQueue()
		{
			var popups = Popups();
			var a = popups.CreatePopup("rainMakerUnlockPopup");
			var b = popups.CreatePopup("rainMakerUnlockPopup");
			popups.ShowPopup(a);
			popups.ShowPopup(b);
			// ForceClose closes the current popup and returns true. The queued b then becomes
			// current on the next tick.
			Assert.True(popups.ForceClose());
			PlayerLoop.Tick();
			Assert.True(a == null);
			Assert.Same(b, popups.currentPopup);
			popups.ForceCloseAll();
			PlayerLoop.Tick();
			Assert.False(popups.IsShowingPopup);
		}

		[Fact]
		public void U1_WaitTimeHoldsTheQueueAndACancelledCloseKeepsThePopup()
		{
			var popups = Popups();
			var a = popups.CreatePopup("rainMakerUnlockPopup");
			// A 0.5 s wait holds the queue: at 0.3 s nothing is current, and by 0.6 s the popup
			// is.
			popups.SetShowPopupWaitTime(0.5f);
			popups.ShowPopup(a);
			Frames(0.3f);
			Assert.Null(popups.currentPopup);
			Frames(0.3f);
			Assert.Same(a, popups.currentPopup);
			// Setting Cancel in Closing keeps the popup current after Close. ForceCloseAll still
			// destroys it.
			CancellableEventHandler cancel = (s, e) => e.Cancel = true;
			a.Closing += cancel;
			a.Close();
			Frames(0.5f);
			Assert.Same(a, popups.currentPopup);
			a.Closing -= cancel;
			popups.ForceCloseAll();
			PlayerLoop.Tick();
			Assert.True(a == null);
		}

		static T Tooltip<T>() where T : Component
		{
			// The prefab is looked up by the component type's name under Prefabs/Tooltips, so each
			// tooltip type needs a prefab with that name.
			return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Tooltips/" + typeof(T).Name))).GetComponent<T>();
		}

		[Fact]
		public void U2_CropTooltipCountsDownAndClosesOnRequest()
		{
			Boot.Context();
			var tip = Tooltip<CropTooltip>();
			// 90 s are left of 120, shown as "1m 30s". After 31.5 s, 58.5 s remain, shown as
			// "59s", and the bar sits at 61.5/120 ≈ 0.51. The cost shows 5 and the icon scale is
			// 0.6.
			tip.Init(90f, 120f, new ItemTradeValueInfo { atlasName = "market", iconName = "corn", type = "Crop", name = "Corn" }, 5, "ignored");
			Assert.Equal("crop.name.corn", tip.title.text);
			Assert.Equal("5", tip.accelerateCost.text);
			Assert.NotNull(tip.icon.atlas);
			Assert.Equal(0.6f, tip.icon.transform.localScale.x, 3);
			// With auto close off, a mouse move leaves the tooltip in place. Pressing accelerate
			// raises OnAccelerate once and destroys the tooltip.
			tip.SetAutoClose(false);
			PlayerLoop.Tick();
			Assert.Equal("1m 30s", tip.time.text);
			Frames(31.5f);
			Assert.Equal("59s", tip.time.text);
			Assert.InRange(tip.progressBar.sliderValue, 0.5f, 0.53f);
			Input.mousePosition += new Vector3(5, 0, 0);
			PlayerLoop.Tick();
			Assert.False(tip == null);
			int accelerated = 0;
			tip.OnAccelerate += (s, e) => accelerated++;
			tip.accelerateButton.SendMessage("OnClick");
			PlayerLoop.Tick();
			Assert.Equal(1, accelerated);
			Assert.True(tip == null);

			var shown = Tooltip<CropTooltip>();
			// A second tooltip, built with the overload that takes no cost, is destroyed once a
			// popup is shown.
			shown.Init(10f, 10f, new ItemTradeValueInfo { atlasName = "market", iconName = "corn", type = "Crop", name = "Corn" }, "market");
			var popups = Popups();
			popups.ShowPopup(popups.CreatePopup("rainMakerUnlockPopup"));
			PlayerLoop.Tick();
			PlayerLoop.Tick();
			Assert.True(shown == null);
			popups.ForceCloseAll();
		}

		[Fact]
		public void U3_LandClearingTooltipSurvivesAResumeWithoutPauseAndSubtractsThePause()
		{
			Boot.Context();
			int errors = PlayerLoop.Exceptions.Count;
			var tip = Tooltip<LandClearingTooltip>();
			// 30 s are left of 60. A resume without a pause before it must add no player-loop
			// exception. A 10 s pause is then counted as elapsed, so the text reads "20s" and the
			// bar (60-20)/60 ≈ 0.667, and the tooltip is gone within 5.5 s more.
			tip.Init(30, 60f, "rock", "clear.rock", 3, "market");
			Assert.Equal("rockIcon", tip.icon.spriteName);
			Assert.Equal("clear.rock", tip.title.text);
			PlayerLoop.ApplicationPause(false);
			Assert.Equal(errors, PlayerLoop.Exceptions.Count);
			PlayerLoop.ApplicationPause(true);
			Time.realtimeSinceStartup += 10f;
			PlayerLoop.ApplicationPause(false);
			PlayerLoop.Tick();
			Assert.Equal("20s", tip.time.text);
			Assert.Equal(0.667f, tip.progressBar.sliderValue, 2);
			Frames(5.5f);
			Assert.True(tip == null);

			var pressed = Tooltip<LandClearingTooltip>();
			pressed.Init(30, 60f, "rock", "clear.rock", 3, "market");
			int accelerated = 0;
			pressed.OnAccelerate += (s, e) => accelerated++;
			// Here the button is found by its child name rather than through a field.
			pressed.transform.FindChild("accelerateButton").SendMessage("OnClick");
			PlayerLoop.Tick();
			Assert.Equal(1, accelerated);
			Assert.True(pressed == null);
		}

		[Fact]
		public void U2_U3_TooltipsDestroyedWithTheirParentLeaveTheSharedControllers()
		{
			Boot.Context();
			var parent = new GameObject("tooltips");
			var crop = Tooltip<CropTooltip>();
			var land = Tooltip<LandClearingTooltip>();
			crop.Init(10f, 10f, new ItemTradeValueInfo { atlasName = "market", iconName = "corn", type = "Crop", name = "Corn" }, "market");
			land.Init(30, 60f, "rock", "clear.rock", 3, "market");
			// Both tooltips sit under one parent and are destroyed with it. Afterwards
			// PopupManager's onPopupShown invocation list, read by reflection, must hold no
			// handler whose target is either tooltip.
			crop.transform.parent = land.transform.parent = parent.transform;
			UnityEngine.Object.Destroy(parent);
			PlayerLoop.Tick();
			var shown = (Delegate)typeof(PopupManager).GetField("onPopupShown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Boot.Get<PopupManager>("popupManager"));
			// ?? covers a delegate field that is null when no handler is left.
			Assert.DoesNotContain(shown?.GetInvocationList() ?? new Delegate[0], d => ReferenceEquals(d.Target, crop) || ReferenceEquals(d.Target, land));
		}

		[Fact]
		public void U4_RewardsFlyFromWhereTheyWereEarnedToTheirOwnHudCountersAndSound()
		{
			Boot.Context();
			var hud = Boot.Get<HudController>("hudController");
			var ui = Boot.Get<Camera>("nguiCamera");
			var sounds = Boot.Get<SoundManager>("soundManager");
			// Counters are spread 200 px apart, so each effect's end point shows which counter it
			// reached.
			hud.xp.transform.localPosition = new Vector3(-500, 300, 0);
			hud.coins.transform.localPosition = new Vector3(-300, 300, 0);
			hud.credits.transform.localPosition = new Vector3(-100, 300, 0);
			var earned = new Vector3(3, -2, 0);
			Vector3 origin = Boot.Get<CameraManager>("cameraManager").main.ScreenPosition(earned);
			// Coins come first, then XP and credits, so the effects read 7, 3 and 2, and all must
			// start at the rounded screen position of the earn point.
			RewardEffect.DisplayCoinsRewards(7, earned);
			RewardEffect.DisplayRewards(new StatsTradeValueInfo { XP = 3, Credits = 2 }, earned);
			var effects = LayerManager.instance.layerTooltips.GetComponentsInChildren<RewardEffect>();
			Assert.Equal(new[] { "7", "3", "2" }, effects.Select(r => r.message.text));
			foreach (var start in effects.Select(r => ui.WorldToScreenPoint(r.transform.position)))
			{
				Assert.Equal(Mathf.Round(origin.x), start.x, 2);
				Assert.Equal(Mathf.Round(origin.y), start.y, 2);
			}
			var heard = new HashSet<int>();
			// Forty ticks let the effects land. Sounds heard in the meantime are collected by
			// definition id.
			for (int f = 0; f < 40; f++)
			{
				PlayerLoop.Tick();
				heard.UnionWith(sounds.GetComponentsInChildren<Sound>().Select(s => s.Definition.Id));
			}
			// Each ends on its counter, at the 180 px offset RewardEffect adds, and keeps its depth.
			var counters = new[] { hud.coins, hud.xp, hud.credits };
			for (int i = 0; i < 3; i++)
			{
				Vector3 end = ui.WorldToScreenPoint(effects[i].transform.position), counter = ui.WorldToScreenPoint(counters[i].transform.position);
				Assert.Equal(counter.x + 180, end.x, 2);
				Assert.Equal(counter.y, end.y, 2);
				Assert.Equal(-100f, effects[i].transform.localPosition.z);
				Assert.False(effects[i].gameObject.activeSelf);
			}
			// Only ids below 600 are compared. This leaves out the ambient ids 601 and 602 used in
			// the ambient test, which may play during the ticks.
			Assert.Equal(new[] { 501, 502 }, heard.Where(id => id < 600).OrderBy(id => id));
		}

		/// <summary>
		/// Counts Activate calls so that icon clicks can be observed.
		/// </summary>
		class Item : ItemController
		{
			public int activated;
			protected override void Activate() { activated++; }
		}

		[Fact]
		public void U5_IconsFollowTheirItemAndReportClicks()
		{
			Boot.Context();
			var item = new GameObject("barn").AddComponent<Item>();
			var ready = ReadyIcon.CreateIcon(item, item.transform, 2f);
			var single = SingleInteractiveIcon.CreateIcon(item, "water", item.transform, 1f, 3);
			var cameras = Boot.Get<CameraManager>("cameraManager");
			Camera world = Boot.Get<Camera>("unityCamera"), ui = Boot.Get<Camera>("nguiCamera");
			Assert.Equal("x3", single.counter.text);
			// The single icon starts transparent and shows its count as x3. After 0.5 s it has
			// faded in, and both icons follow the moved item in UI space, with the ready icon
			// scaled to 1.3.
			Assert.Equal(0f, single.icon.alpha);
			item.transform.position = new Vector3(4, 1, 0);
			Frames(0.5f);
			Assert.Equal(cameras.WorldToUI(new Vector3(4, 2, 0), world, ui).x, ready.transform.position.x, 3);
			Assert.Equal(cameras.WorldToUI(new Vector3(4, 2.5f, 0), world, ui).y, single.transform.position.y, 3);
			Assert.Equal(1f, single.icon.alpha);
			Assert.Equal(1.3f, ready.transform.localScale.x, 3);
			// Both clicks call the item's Activate. The single icon then destroys itself, while
			// the ready icon stays until it is destroyed here.
			ready.SendMessage("OnClick");
			single.SendMessage("OnClick");
			PlayerLoop.Tick();
			Assert.Equal(2, item.activated);
			Assert.True(single == null);
			Assert.False(ready == null);
			UnityEngine.Object.Destroy(ready.gameObject);
			UnityEngine.Object.Destroy(item.gameObject);
		}

		static Sound NewSound(int? repeat, float clipLength)
		{
			var go = new GameObject("sound");
			// A negative length means no clip, which gives a sound with nothing to play.
			go.AddComponent<AudioSource>().clip = clipLength < 0 ? null : new AudioClip { length = clipLength };
			var sound = go.AddComponent<Sound>();
			sound.Definition = new SoundDefinition { Id = 1, Name = "s", Repeat = repeat };
			return sound;
		}

		[Fact]
		public void U6_SoundRepeatsThenCompletesOnceAndStopHaltsTheLoop()
		{
			Boot.Context();
			// Repeat 2 with a 1 s clip: the source loops, it is still playing at 2.5 s, it has
			// completed by 3.5 s, and OnComplete fires only once even after more frames.
			var sound = NewSound(2, 1f);
			int completed = 0;
			sound.OnComplete += s => completed++;
			sound.Play();
			Assert.True(sound.GetComponent<AudioSource>().loop);
			Frames(2.5f);
			Assert.True(sound.IsPlaying());
			Frames(1f);
			Assert.True(sound.IsCompleted());
			Frames(3f);
			Assert.Equal(1, completed);

			var stopped = NewSound(5, 1f);
			stopped.OnComplete += s => completed++;
			stopped.Play();
			Frames(1.5f);
			// Stop halts the looping source midway, and this sound never raises OnComplete.
			stopped.Stop();
			Frames(8f);
			Assert.True(stopped.IsStopped());
			Assert.False(stopped.GetComponent<AudioSource>().isPlaying);

			// A sound with no clip still completes. That brings the count to 2, which shows the
			// stopped sound never counted.
			var silent = NewSound(1, -1f);
			silent.OnComplete += s => completed++;
			silent.Play();
			Frames(2f);
			Assert.Equal(2, completed);
		}

		[Fact]
		public void U6_SoundManagerPlaysSettingsSoundsAndDropsThemWhenDone()
		{
			var sounds = Boot.Get<SoundManager>("soundManager");
			// Id 603 comes from settings with a 0.5 s delay and volume 0.6. An unknown id gives
			// null, and the played sound is destroyed within 1.5 s.
			var sound = sounds.PlayNow(603);
			Assert.Equal(0.5f, sound.Definition.Delay);
			Assert.Equal(0.6f, sound.GetComponent<AudioSource>().volume);
			// Its delay parts the passes, so the source does not loop on its own.
			Assert.False(sound.GetComponent<AudioSource>().loop);
			Assert.Null(sounds.PlayNow(999));
			Frames(1.5f);
			Assert.True(sound == null);
		}

		[Fact]
		public void U6_AmbientSoundsPickAnimalsInProportionToThosePlaced()
		{
			var grids = Boot.Get<GridService>("gridService");
			var sounds = Boot.Get<SoundManager>("soundManager");
			Assert.NotNull(Boot.Get<AmbientSounds>("ambientSounds"));
			var items = SettingsModel.Instance.GetSettings<ItemSettings>();
			// Three items of definition 101 and two of 102 are placed on adjacent tiles. The
			// static random source is replaced with a seeded one so the draws repeat on every run.
			var animals = Enumerable.Range(0, 5).Select(i => new Commons.Models.Items.Item(9100 + i, items.GetItemDefinition(i < 3 ? 101 : 102), new TilePosition(30 + i, 38), null)).ToList();
			animals.ForEach(grids.PlaceItem);
			typeof(AmbientSounds).GetField("random", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, new System.Random(7));
			var heard = new HashSet<Sound>();
			// At 15 s per tick over 400 ticks, about 200 ambient sounds are heard. The share of id
			// 601 must fall within 0.52 to 0.68, a range that brackets 3/5.
			Time.deltaTime = 15f;
			try
			{
				for (int i = 0; i < 400; i++)
				{
					PlayerLoop.Tick();
					heard.UnionWith(sounds.GetComponentsInChildren<Sound>());
				}
			}
			finally
			{
				// Resets deltaTime to 1/30 s and removes the placed animals from the grid.
				Time.deltaTime = 1f / 30;
				animals.ForEach(a => grids.RemoveItem(a.Id));
			}
			int cows = heard.Count(h => h.Definition.Id == 601), pigs = heard.Count(h => h.Definition.Id == 602);
			Assert.InRange(cows + pigs, 195, 200);
			Assert.InRange(cows / (float)(cows + pigs), 0.52f, 0.68f);
		}

		[Fact]
		public void U7_TutorialLocksTheMarketAndWaitsForTheRainMakerPopup()
		{
			var popups = Popups();
			var market = Boot.Get<MarketController>("marketController");
			var tutorial = Boot.Get<TutorialManager>("tutorialManager");
			// Step 1 locks the market at once, so Open fails. Step 2 shows the popup on the next
			// tick and keeps the tutorial playing until the popup closes. Step 3 then unlocks the
			// market.
			var steps = new TutorialStep[] { new SetMarketLockStep(1, true), new ShowRainmakerUnlockPopupStep(2), new SetMarketLockStep(3, false) };
			tutorial.Play(steps);
			Assert.True(steps[0].IsEnded);
			Assert.False(market.Open());
			PlayerLoop.Tick();
			var popup = Assert.IsType<RainMakerUnlockPopup>(popups.currentPopup);
			Assert.Equal(7006, popup.UnlockData.PromoData.Code);
			Assert.True(tutorial.isPlayingTutorial);
			popup.Close();
			Frames(0.5f);
			Assert.True(steps[1].IsEnded && steps[2].IsEnded);
			Assert.False(tutorial.isPlayingTutorial);
			Assert.True(market.Open());
			market.Close(false);
		}

		[Fact]
		public void U8_CurtainRaisesItsEventsAsItsRatioRuns()
		{
			Boot.Context();
			var curtain = new GameObject("curtain").AddComponent<BlackCircleCurtain>();
			int opened = 0, closed = 0;
			curtain.OnDoneOpening += (s, e) => opened++;
			curtain.OnDoneClosing += (s, e) => closed++;
			// Ratio runs from 0 to 1 over the given seconds: about half after 0.5 s, exactly 1
			// after 1.1 s, when OnDoneOpening fires once and the component disables itself.
			// Close(0.5f) then runs the ratio back to 0 and raises OnDoneClosing once.
			curtain.Open(1f);
			Frames(0.5f);
			Assert.InRange(curtain.ratio, 0.4f, 0.6f);
			Frames(0.6f);
			Assert.Equal(1f, curtain.ratio);
			Assert.Equal(1, opened);
			Assert.False(curtain.enabled);
			curtain.Close(0.5f);
			Frames(0.6f);
			Assert.Equal(0f, curtain.ratio);
			Assert.Equal(1, closed);
			UnityEngine.Object.Destroy(curtain.gameObject);
		}

		[Fact]
		public void U9_TweensReachTheirEndValuesAndRaiseTheirEvents()
		{
			Boot.Context();
			var go = new GameObject("tween");
			go.transform.localScale = new Vector3(2, 2, 2);
			var scale = go.AddComponent<ScaleTween>();
			// The tween multiplies the starting scale, so 2 × 1.5 gives 3 once its 0.5 s have run.
			scale.scale = 1.5f;
			scale.totalTime = 0.5f;
			int finished = 0;
			scale.OnFinish += (s, e) => finished++;
			Frames(0.6f);
			Assert.Equal(new Vector3(3, 3, 3), go.transform.localScale);
			Assert.True(finished > 0);

			var parent = new GameObject("seeds");
			var seed = new GameObject("seed");
			seed.transform.parent = parent.transform;
			new GameObject("Billboard").transform.parent = seed.transform;
			seed.transform.position = new Vector3(0, 2, 0);
			// Given a Billboard child, the effect adds an auto-stopping effect under the parent on
			// the first tick. The seed is destroyed within 0.5 s, and the particles have stopped
			// 2.5 s later.
			seed.AddComponent<SeedingEffect>();
			PlayerLoop.Tick();
			Assert.NotNull(parent.GetComponentInChildren<CFX3_AutoStopLoopedEffect>());
			Frames(0.5f);
			Assert.True(seed == null);
			var fx = parent.GetComponentInChildren<ParticleSystem>();
			Frames(2.5f);
			Assert.False(fx.isPlaying);

			var jump = new GameObject("jumper");
			jump.transform.localPosition = new Vector3(5, 0, 1);
			var notification = jump.AddComponent<NotificationTween>();
			notification.startEnabled = true;
			// The notification tween moves its object only along y. It leaves x at 5 and does not
			// change the ignored transform's position.
			notification.ignored = new GameObject("label").transform;
			notification.ignored.localPosition = new Vector3(2, 3, 0);
			Frames(0.3f);
			Assert.Equal(5f, jump.transform.localPosition.x);
			Assert.Equal(new Vector3(2, 3, 0), notification.ignored.localPosition);
			Assert.True(jump.transform.localPosition.y > 0);

			var plot = new GameObject("plot").AddComponent<PlotController>();
			var plotJump = plot.gameObject.AddComponent<PlotJumpTween>();
			plotJump.plot = plot;
			PlayerLoop.Tick();
			// LaunchJump does nothing while the plot's crop is not ready. With CropReady set, it
			// enables the tween.
			plotJump.LaunchJump();
			Assert.False(plotJump.enabled);
			plot.CropReady = true;
			plotJump.LaunchJump();
			Assert.True(plotJump.enabled);
			// Destroys every object the test created, and the last tick lets the destruction take
			// effect.
			foreach (var o in new[] { go, parent, jump, plot.gameObject }) UnityEngine.Object.Destroy(o);
			PlayerLoop.Tick();
		}
	}
}
