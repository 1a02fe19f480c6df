/*
 * Drives the billing stack end to end through the booted context. Each test reads the user's stats
 * and arms GoogleIAB, FacebookAndroid or AdColony with the answer they give next. It then buys
 * through BillingFacade or AdVideoManager and pumps frames with Boot.RunUntil until the async
 * result settles. Outcomes are judged by stat deltas, by the transaction journal kept by the
 * billing service and by counts of store consume events. All tests share one signed-in user,
 * stats, journal and popup manager, so each one measures before and after instead of absolute
 * values, and puts back any promotion, switch or platform it sets in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Commons.Backend;
using Commons.Daos;
using Commons.Daos.Pmts;
using Commons.Daos.Social;
using Commons.Preferences;
using Commons.Game.Facades;
using Commons.Models.Billing;
using Commons.Models.Billing.Products;
using Commons.Models.Pmts;
using Commons.Models.Promotions;
using Commons.Models.Settings;
using Commons.Models.Stats;
using Commons.Services.Billing;
using Commons.Services.Billing.Pin;
using Commons.Services.Social;
using Commons.Models.XPromos;
using Commons.Services.Stats;
using Commons.Services.Switches;
using Commons.Services.XPromos;
using Commons.Services.Users;
using Commons.Utils;
using MoPub;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// L1-L8: products, store purchases through the Google IAB stand-in and the stand-in payments
	/// server, PIN codes, Facebook payments, rewarded videos, native ads, the x-promo popup and the
	/// payment journal, through the booted context.
	/// </summary>
	[Collection("engine")]
	public class BillingTests
	{
		/// <summary>
		/// Tests of other parts set GamePrefs.UserId to users of their own; this puts back a user
		/// that has signed in.
		/// </summary>
		static IBillingService Billing
		{
			get
			{
				// When the id in GamePrefs.UserId has no user, the first stored credentials id is
				// taken instead. Persistence caches are then cleared so later reads load data for
				// that id.
				if (Boot.Get<IUserService>("userService").GetUser() == null)
				{
					// First throws when no credentials are stored, so a signed-in session must
					// exist before any billing test runs.
					GamePrefs.UserId = Boot.Get<ICredentialsDao>("credentialsDao").GetAll().Keys.First();
					Boot.Get<IPersistenceManager>("persistenceManager").ClearCaches();
				}
				return Boot.Get<IBillingService>("billingService");
			}
		}
		static BillingFacade Facade { get { return Boot.Get<BillingFacade>("billingFacade"); } }

		/// <summary>
		/// Fails the test if the result never gets data or an error. It returns the same instance
		/// so calls can chain, as in Wait(...).Error.
		/// </summary>
		static AsyncResult<T> Wait<T>(AsyncResult<T> result)
		{
			Assert.True(Boot.RunUntil(() => !result.HasPendingResult));
			return result;
		}

		static int Stat(StatUnit unit)
		{
			// Read fresh on every call, so tests compare values taken before and after a purchase.
			return Boot.Get<IUserStatsService>("userStatsService").GetStats().GetStat<IStat>(unit).Value;
		}

		/// <summary>Signs purchase data as the store does and the payments server checks it.</summary>
		static string Sign(string data)
		{
			// The HMAC-SHA256 key is the UTF-8 bytes of GameSettings.SecureBillingKey and the
			// digest is Base64 text. Passed as a delegate to ArmPurchase, it signs whatever
			// purchase data the store builds.
			byte[] key = Encoding.UTF8.GetBytes(GameSettings.SecureBillingKey);
			return Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(data)));
		}

		static BillingProduct Product(string id)
		{
			// Fails with the service's error text if the id is not in the catalogue.
			AsyncResult<BillingProduct> product = Wait(Billing.GetProductById(id));
			Assert.True(product.HasData, product.Error);
			return product.Data;
		}

		/// <summary>Reloads the catalogue: the store then reports its owned (paid, unconsumed) purchases.</summary>
		static void ReloadProducts(string promotion)
		{
			// A promotion ending one day from now is active for the reload; null removes it and
			// brings back base amounts.
			Billing.Promotion = promotion == null ? null : new Promotion(promotion, DateTime.UtcNow.AddDays(1));
			Assert.True(Wait(Billing.GetProducts()).HasData);
		}

		[Fact]
		public void ProductsComeWithServerPricesStorePricesAndThePromotion()
		{
			Assert.NotNull(Billing);
			// Only coins_100 gets a store price; credits_10 keeps the server price shown below as
			// USD 2.99. The asserts show 1490000 arriving as PriceInCents 149.0, so the value is
			// divided by 10000.
			GoogleIAB.ArmSku("coins_100", "1,49 €", "EUR", 1490000);
			try
			{
				// The spring promotion raises coins_100 from 100 to 150 and marks it IsPromotion.
				ReloadProducts("spring");
				var products = Billing.GetProducts().Data;
				// The catalogue order is fixed, and the indexes 0 and 1 below rely on it.
				Assert.Equal(new[] { "coins_100", "credits_10", "credits_50" }, products.Select(p => p.Id).ToArray());
				BillingProduct coins = products[0], credits = products[1];
				Assert.True(coins.IsPromotion);
				Assert.Equal(150, coins.Amount);
				Assert.Equal(149.0, coins.PriceInCents);
				Assert.Equal("1,49 €", coins.FormattedPriceToShow);
				Assert.Equal("USD 2.99", credits.FormattedPriceToShow);
				Assert.Equal(PaymentMethod.GooglePlay.Name, credits.PayMethod);
			}
			finally
			{
				// Reloading without a promotion stops later tests from seeing 150 coins; the
				// assert after the block checks that 100 is back.
				ReloadProducts(null);
			}
			Assert.Equal(100, Billing.GetProducts().Data[0].Amount);
		}

		[Fact]
		public void PaidPurchaseIsVerifiedGrantedJournaledAndConsumed()
		{
			BillingProduct product = Product("credits_10");
			int credits = Stat(StatUnit.Credits);
			long txCount = Boot.Get<IUserService>("userService").GetUser().TxCount;
			int consumed = 0;
			// Counts consume callbacks to prove that a granted purchase is consumed exactly once.
			// The handler is removed in finally so it cannot count other tests' consumes.
			Action<GooglePurchase> onConsumed = p => consumed++;
			GoogleIABManager.consumePurchaseSucceededEvent += onConsumed;
			try
			{
				// The next purchase gets order id GPA.L2-1 and data signed by Sign, which the
				// payments server accepts.
				GoogleIAB.ArmPurchase("GPA.L2-1", Sign);
				AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
				Assert.True(order.HasData, order.Error);
				Assert.Equal("GPA.L2-1", order.Data.OrderId);
			}
			finally
			{
				GoogleIABManager.consumePurchaseSucceededEvent -= onConsumed;
			}
			// credits_10 adds 10 credits and one to the user's TxCount.
			Assert.Equal(credits + 10, Stat(StatUnit.Credits));
			Assert.Equal(txCount + 1, Boot.Get<IUserService>("userService").GetUser().TxCount);
			Assert.Equal(1, consumed);
			// The journal key is order id, product and method. The three timestamps show the
			// charge, the server-verified payment and the store consume.
			PmtsTransaction transaction = Billing.FindTransaction("GPA.L2-1", "credits_10", PaymentMethod.GooglePlay);
			Assert.NotNull(transaction.ChargedOn);
			Assert.NotNull(transaction.PayedOn);
			Assert.NotNull(transaction.ConsumedOn);
		}

		[Fact]
		public void UnpaidPurchaseEndsInAnErrorAndGrantsNothing()
		{
			BillingProduct product = Product("coins_100");
			int coins = Stat(StatUnit.Coins);
			// Nothing is armed, so the store answers unpaid; the error says so and coins stay the
			// same.
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
			Assert.True(order.HasError);
			Assert.Contains("unpaid", order.Error);
			Assert.Equal(coins, Stat(StatUnit.Coins));
		}

		[Fact]
		public void ForgedStoreSignatureIsRefusedByTheServerAndNotConsumed()
		{
			BillingProduct product = Product("coins_100");
			int coins = Stat(StatUnit.Coins);
			// A fixed signature string that Sign did not produce, so the server check fails.
			GoogleIAB.ArmPurchase("GPA.L2-forged", "Zm9yZ2Vk");
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
			Assert.True(order.HasError);
			// The server's refusal shows up as 401 in the order error.
			Assert.Contains("401", order.Error);
			Assert.Equal(coins, Stat(StatUnit.Coins));
			PmtsTransaction transaction = Billing.FindTransaction("GPA.L2-forged", "coins_100", PaymentMethod.GooglePlay);
			// The row exists from the charge but was never marked payed or consumed.
			Assert.Null(transaction.PayedOn);
			Assert.Null(transaction.ConsumedOn);
			// The refused purchase stays owned in the store. Consuming it here keeps later
			// coins_100 purchases from finding it owned.
			GoogleIAB.consumeProduct("coins_100");
		}

		[Fact]
		public void PendingOrdersAreFinishedOnceAndAGrantedOneIsOnlyConsumed()
		{
			BillingProduct product = Product("coins_100");
			// Paid and granted earlier, but the store still holds it.
			var granted = new PmtsTransaction("GPA.L2-granted", "coins_100", PaymentMethod.GooglePlay) { ChargedOn = DateTime.UtcNow, PayedOn = DateTime.UtcNow };
			// Journaling the order as charged and payed before the store reports it makes the
			// reload treat it as already granted.
			Billing.CreateTransaction(granted);
			GoogleIAB.ArmPurchase("GPA.L2-granted", Sign);
			// Buys directly on the store, not through the facade, so the purchase is left owned
			// for the next catalogue load to find.
			GoogleIAB.purchaseProduct("coins_100", "{}");
			// Paid, never granted.
			GoogleIAB.ArmPurchase("GPA.L2-pending", Sign);
			GoogleIAB.purchaseProduct("credits_50", "{}");
			int coins = Stat(StatUnit.Coins), credits = Stat(StatUnit.Credits);
			int consumed = 0;
			Action<GooglePurchase> onConsumed = p => consumed++;
			GoogleIABManager.consumePurchaseSucceededEvent += onConsumed;
			try
			{
				// The reload reports both owned purchases and both get consumed, so two consume
				// events mark the end.
				ReloadProducts("pending");
				Assert.True(Boot.RunUntil(() => consumed == 2));
			}
			finally
			{
				GoogleIABManager.consumePurchaseSucceededEvent -= onConsumed;
				ReloadProducts(null);
			}
			// The already granted order gives no coins again and is only consumed; the pending
			// credits_50 order grants 50.
			Assert.Equal(coins, Stat(StatUnit.Coins));
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
			Assert.NotNull(Billing.FindTransaction("GPA.L2-granted", "coins_100", PaymentMethod.GooglePlay).ConsumedOn);
			Assert.NotNull(Billing.FindTransaction("GPA.L2-pending", "credits_50", PaymentMethod.GooglePlay).PayedOn);
		}

		[Fact]
		public void PinCodeIsRedeemedThroughTheServer()
		{
			Assert.NotNull(Billing);
			int credits = Stat(StatUnit.Credits);
			// A PIN product is redeemed by the server, not a store. Code PIN-CREDITS-50 comes back
			// as product PIN-credits_50 worth 50 credits.
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-CREDITS-50")));
			Assert.True(order.HasData, order.Error);
			Assert.Equal("PIN-credits_50", order.Data.Product.Id);
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
			// A used code is refused as the server refuses it, not granted again.
			Assert.Contains("409", Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-CREDITS-50"))).Error);
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
		}

		[Fact]
		public void PinWithABadSignatureIsAnError()
		{
			Assert.NotNull(Billing);
			int credits = Stat(StatUnit.Credits);
			// The server's answer for this code fails the signature check, giving "Invalid data
			// signed" and no credits.
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-FORGED")));
			Assert.True(order.HasError);
			Assert.Contains("Invalid data signed", order.Error);
			Assert.Equal(credits, Stat(StatUnit.Credits));
		}

		[Fact]
		public void FacebookPaymentGoesThroughThePayDialog()
		{
			// Built locally with PayMethod set to PaymentMethod.Facebook, so the facade sends it
			// to the pay dialog instead of the store.
			var product = new BillingProduct("coins_100") { ProductType = BillingProduct.COINS, Amount = 100, PayMethod = PaymentMethod.Facebook.Name };
			Assert.NotNull(Billing);
			int coins = Stat(StatUnit.Coins);
			// With no payment armed, the dialog ends unpaid and grants nothing.
			AsyncResult<BillingOrder> unpaid = Wait(Facade.BuyProduct(product));
			Assert.Contains("unpaid", unpaid.Error);
			Assert.Equal(coins, Stat(StatUnit.Coins));
			// Payment id 4711 becomes the order id and the journal key.
			FacebookAndroid.ArmPayment(4711);
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
			Assert.True(order.HasData, order.Error);
			Assert.Equal("4711", order.Data.OrderId);
			Assert.Equal(coins + 100, Stat(StatUnit.Coins));
			Assert.NotNull(Billing.FindTransaction("4711", "coins_100", PaymentMethod.Facebook).PayedOn);
		}

		[Fact]
		public void RewardedVideoIsFoundInTheSecondZoneAndPaysOnce()
		{
			var videos = Boot.Get<AdVideoManager>("adVideoManager");
			// Before any zone is armed there is no video to offer.
			Assert.Contains("No adVideo", Wait(videos.GetAvailableProduct()).Error);
			// Only the second zone is armed, with 25 coins, so the lookup must pass over the empty
			// first zone.
			AdColony.ArmVideo("vz-farm-2", "coins", 25);
			AsyncResult<BillingProduct> product = Wait(videos.GetAvailableProduct());
			Assert.True(product.HasData, product.Error);
			Assert.Equal("vz-farm-2", ((AdColonyProduct)product.Data).Zone);
			// The reward amount is reported as PriceInCents.
			Assert.Equal(25.0, product.Data.PriceInCents);
			int coins = Stat(StatUnit.Coins);
			AsyncResult<BillingOrder> order = Wait(videos.BuyProduct(product.Data));
			Assert.True(order.HasData, order.Error);
			Assert.Equal(coins + 25, Stat(StatUnit.Coins));
			// Buying the same watched video again is an error and pays nothing more.
			Assert.True(Wait(videos.BuyProduct(product.Data)).HasError);
			Assert.Equal(coins + 25, Stat(StatUnit.Coins));
			// A video watched with no purchase waiting comes as a pending order and still pays.
			AdColony.ArmVideo("vz-farm-1", "credits", 2);
			int credits = Stat(StatUnit.Credits);
			// The video is shown without a buy call, so the reward arrives through the
			// pending-order path; the test waits on the credit stat.
			AdColony.ShowV4VC(false, "vz-farm-1");
			Assert.True(Boot.RunUntil(() => Stat(StatUnit.Credits) == credits + 2));
		}

		[Fact]
		public void AdColonyIdIsTheSignedInUsers()
		{
			// A fresh context, then a real sign-in through the connector and the authentication
			// service.
			Boot.Context();
			long before = GamePrefs.UserId;
			var credentials = Wait(Boot.Get<ITelrilorConnector>("telrilorConnector").Authenticate()).Data;
			Assert.True(Wait(Boot.Get<IAuthenticationService>("authenticationService").AuthenticateWithCredentials(credentials)).HasData);
			// The custom id is checked only after both the user id has changed and GameLoader.Done
			// is set.
			Assert.True(Boot.RunUntil(() => GamePrefs.UserId != before && GameLoader.Done));
			Assert.Equal("FARM_ANDROID_" + GamePrefs.UserId, AdColony.GetCustomID());
		}

		[Fact]
		public void NativeAdLoadFailsOffAndroidAndOnAndroidArrivesAsItsNewsPopup()
		{
			var facade = Boot.Get<MoPubFacade>("moPubFacade");
			var popups = Boot.Get<PopupManager>("popupManager");
			popups.ForceCloseAll();
			// The platform does not read Android yet, so the native loader answers with an error.
			Assert.True(Boot.Get<MoPubNative>("moPubNative").Load(GameSettings.MoPubAdUnit).HasError);
			var switches = Boot.Get<SwitchService>("switchService");
			// The ads switch and the Android platform are both set for the native ad path. Both
			// are restored in finally.
			switches.Set("ads.mopub", true);
			RuntimePlatform platform = Application.platform;
			Application.platform = RuntimePlatform.Android;
			try
			{
				// A new MoPubNative made while the platform reads Android replaces the facade's
				// one.
				facade.MoPubNative = new MoPubNative();
				Assert.False(facade.ShowNativeAd());
				// Builds the JSON that onNativeLoad receives. The image URL points at a folder on
				// the game server, so a wrong folder gives a missing image.
				Func<string, string, string> ad = (title, folder) => "{\"title\":\"" + title + "\",\"text\":\"Visit the farm\",\"mainimage\":\"" + Boot.ServerUrl + "\\/" + folder + "\\/egg.png\"," +
					"\"ctatext\":\"Play\",\"clk\":\"market://details?id=eggs\",\"imptracker\":[],\"clktracker\":\"\"}";
				var events = GameObject.Find("MoPubEventManager");
				// The first ad's image is not found, so that ad is dropped and the next load brings the second.
				events.SendMessage("onNativeLoad", ad("Stale eggs", "nowhere"));
				bool shown = false;
				// Each pass tries to show an ad and, until one is shown, feeds another load whose
				// image exists; shown latches once true.
				Assert.True(Boot.RunUntil(() => { if (!(shown = shown || facade.ShowNativeAd())) events.SendMessage("onNativeLoad", ad("Fresh eggs", "ads")); return shown; }));
			}
			finally
			{
				Application.platform = platform;
				switches.UnSet("ads.mopub");
			}
			// One tick is needed before currentPopup holds the NewsPopup.
			PlayerLoop.Tick();
			var popup = Assert.IsType<NewsPopup>(popups.currentPopup);
			Assert.Equal("Fresh eggs", popup.gameObject.GetItemByName<UILabel>("title").text);
			Assert.Equal("Visit the farm", popup.gameObject.GetItemByName<UILabel>("body").text);
			Assert.Equal("Play", popup.ActionButton.GetItemByName<UILabel>("button.caption").text);
			// The downloaded image is kept in Textures and also set on the image widget.
			Assert.Same(popup.Textures["image"], popup.gameObject.GetItemByName<UITexture>("image").mainTexture);
			Assert.NotNull(popup.Textures["image"]);
			var log = new System.IO.StringWriter();
			var console = Console.Out;
			// The URL opening is seen only as a console line, so output is captured and
			// Console.Out is restored even if the click throws.
			Console.SetOut(log);
			try { popup.ActionButton.SendMessage("OnClick"); }
			finally { Console.SetOut(console); }
			Assert.Contains("Application.OpenURL: market://details?id=eggs", log.ToString());
			popups.ForceCloseAll();
		}

		/// <summary>The cross-promo popup made from its prefab through popupManager and shown; its rows.</summary>
		static List<GameObject> ShowXPromoRows(PopupManager popups)
		{
			// Closing everything and ticking first leaves no other popup in front of the new one.
			popups.ForceCloseAll();
			PlayerLoop.Tick();
			var popup = popups.CreatePopup<XPromoRewardsPopUp>(XPromoRewardsPopUp.PopupPrefabName);
			popups.ShowPopup(popup);
			PlayerLoop.Tick();
			// Each child of goalsLayer is one reward row, in display order.
			return popup.goalsLayer.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
		}

		[Fact]
		public void XPromoPopupListsTheRewardsAndClaimsThem()
		{
			var popups = Boot.Get<PopupManager>("popupManager");
			var rows = ShowXPromoRows(popups);
			// Two rewards are offered: the first is claimable, the second locked with its send
			// button disabled.
			Assert.Equal(2, rows.Count);
			Assert.Equal("Reach level 1 in Fruit Ninja", rows[0].GetComponent<LocaleFiller>().label.text);
			Assert.Equal("xpromoFruitNinjaIcon2", rows[1].GetItemByName<UISprite>("iconHolder/icon").spriteName);
			Assert.True(rows[0].GetItemByName<UIButtonDisbale>("btnSend").isEnabled);
			Assert.False(rows[1].GetItemByName<UIButtonDisbale>("btnSend").isEnabled);
			GameObject send = rows[0].GetGameObjectByName("btnSend");
			Assert.False(send.GetGameObjectByName("checkIcon").activeSelf);
			// Clicking send on the claimable row shows its check icon and marks the first XPromoIn
			// claimed, leaving the second unclaimed.
			send.SendMessage("OnClick");
			Assert.True(send.GetGameObjectByName("checkIcon").activeSelf);
			List<XPromoIn> xPromos = Boot.Get<XPromoService>("xPromoService").GetXPromoInAvailables();
			Assert.True(xPromos[0].WasClaimed);
			Assert.False(xPromos[1].WasClaimed);
			popups.ForceCloseAll();
		}

		[Fact]
		public void ALockedXPromoRowClaimsNothingWhenClicked()
		{
			var popups = Boot.Get<PopupManager>("popupManager");
			GameObject locked = ShowXPromoRows(popups)[1];
			// The second row shows its lock icon, and clicking its send button claims nothing.
			Assert.True(locked.GetGameObjectByName("lockIcon").activeSelf);
			locked.GetGameObjectByName("btnSend").SendMessage("OnClick");
			Assert.False(Boot.Get<XPromoService>("xPromoService").GetXPromoInAvailables()[1].WasClaimed);
			popups.ForceCloseAll();
		}

		[Fact]
		public void PaymentJournalRowsSurviveANewDao()
		{
			var daoSupport = Boot.Get<DaoSupport>("daoSupport");
			// The DAO is made directly over the shared DaoSupport. The fresh DAOs made later prove
			// rows are read back from storage, not from instance state.
			var dao = new PmtsTransactionDao { DaoSupport = daoSupport };
			Assert.Null(dao.Find("L8-1", "coins_100", PaymentMethod.GooglePlay));
			var transaction = new PmtsTransaction("L8-1", "coins_100", PaymentMethod.GooglePlay) { ChargedOn = DateTime.UtcNow };
			dao.Insert(transaction);
			// A fixed UTC time, so the value read back can be compared exactly.
			transaction.PayedOn = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
			dao.Update(transaction);
			PmtsTransaction read = new PmtsTransactionDao { DaoSupport = daoSupport }.Find("L8-1", "coins_100", PaymentMethod.GooglePlay);
			Assert.Equal(transaction.PayedOn, read.PayedOn);
			Assert.Null(read.ConsumedOn);
			// The payment method is part of the key, so the same order and product under Pin finds
			// nothing.
			Assert.Null(new PmtsTransactionDao { DaoSupport = daoSupport }.Find("L8-1", "coins_100", PaymentMethod.Pin));
			var cache = new CachePmtsTransactionDao();
			// The cache DAO returns the very instance it was given, not a copy read back.
			cache.Insert(transaction);
			Assert.Same(transaction, cache.Find("L8-1", "coins_100", PaymentMethod.GooglePlay));
		}
	}
}
