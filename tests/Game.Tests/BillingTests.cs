using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Commons.Daos;
using Commons.Daos.Pmts;
using Commons.Game.Facades;
using Commons.Models.Billing;
using Commons.Models.Pmts;
using Commons.Models.Promotions;
using Commons.Models.Settings;
using Commons.Models.Stats;
using Commons.Services.Billing;
using Commons.Services.Billing.Pin;
using Commons.Services.Stats;
using Commons.Services.Users;
using Commons.Utils;
using Prime31;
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
		static IBillingService Billing { get { return Boot.Get<IBillingService>("billingService"); } }
		static BillingFacade Facade { get { return Boot.Get<BillingFacade>("billingFacade"); } }

		static AsyncResult<T> Wait<T>(AsyncResult<T> result)
		{
			Assert.True(Boot.RunUntil(() => !result.HasPendingResult));
			return result;
		}

		static int Stat(StatUnit unit)
		{
			return Boot.Get<IUserStatsService>("userStatsService").GetStats().GetStat<IStat>(unit).Value;
		}

		/// <summary>Signs purchase data as the store does and the payments server checks it.</summary>
		static string Sign(string data)
		{
			byte[] key = Encoding.UTF8.GetBytes(GameSettings.SecureBillingKey);
			return Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(data)));
		}

		static BillingProduct Product(string id)
		{
			Boot.Context();
			AsyncResult<BillingProduct> product = Wait(Billing.GetProductById(id));
			Assert.True(product.HasData, product.Error);
			return product.Data;
		}

		/// <summary>Reloads the catalogue: the store then reports its owned (paid, unconsumed) purchases.</summary>
		static void ReloadProducts(string promotion)
		{
			Billing.Promotion = promotion == null ? null : new Promotion(promotion, DateTime.UtcNow.AddDays(1));
			Assert.True(Wait(Billing.GetProducts()).HasData);
		}

		[Fact]
		public void ProductsComeWithServerPricesStorePricesAndThePromotion()
		{
			Boot.Context();
			GoogleIAB.ArmSku("coins_100", "1,49 €", "EUR", 1490000);
			try
			{
				ReloadProducts("spring");
				var products = Billing.GetProducts().Data;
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
			Action<GooglePurchase> onConsumed = p => consumed++;
			GoogleIABManager.consumePurchaseSucceededEvent += onConsumed;
			try
			{
				GoogleIAB.ArmPurchase("GPA.L2-1", Sign);
				AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
				Assert.True(order.HasData, order.Error);
				Assert.Equal("GPA.L2-1", order.Data.OrderId);
			}
			finally
			{
				GoogleIABManager.consumePurchaseSucceededEvent -= onConsumed;
			}
			Assert.Equal(credits + 10, Stat(StatUnit.Credits));
			Assert.Equal(txCount + 1, Boot.Get<IUserService>("userService").GetUser().TxCount);
			Assert.Equal(1, consumed);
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
			GoogleIAB.ArmPurchase("GPA.L2-forged", "Zm9yZ2Vk");
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(product));
			Assert.True(order.HasError);
			Assert.Contains("401", order.Error);
			Assert.Equal(coins, Stat(StatUnit.Coins));
			PmtsTransaction transaction = Billing.FindTransaction("GPA.L2-forged", "coins_100", PaymentMethod.GooglePlay);
			Assert.Null(transaction.PayedOn);
			Assert.Null(transaction.ConsumedOn);
			GoogleIAB.consumeProduct("coins_100");
		}

		[Fact]
		public void PendingOrdersAreFinishedOnceAndAGrantedOneIsOnlyConsumed()
		{
			BillingProduct product = Product("coins_100");
			// Paid and granted earlier, but the store still holds it.
			var granted = new PmtsTransaction("GPA.L2-granted", "coins_100", PaymentMethod.GooglePlay) { ChargedOn = DateTime.UtcNow, PayedOn = DateTime.UtcNow };
			Billing.CreateTransaction(granted);
			GoogleIAB.ArmPurchase("GPA.L2-granted", Sign);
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
				ReloadProducts("pending");
				Assert.True(Boot.RunUntil(() => consumed == 2));
			}
			finally
			{
				GoogleIABManager.consumePurchaseSucceededEvent -= onConsumed;
				ReloadProducts(null);
			}
			Assert.Equal(coins, Stat(StatUnit.Coins));
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
			Assert.NotNull(Billing.FindTransaction("GPA.L2-granted", "coins_100", PaymentMethod.GooglePlay).ConsumedOn);
			Assert.NotNull(Billing.FindTransaction("GPA.L2-pending", "credits_50", PaymentMethod.GooglePlay).PayedOn);
		}

		[Fact]
		public void PinCodeIsRedeemedThroughTheServer()
		{
			Boot.Context();
			int credits = Stat(StatUnit.Credits);
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-CREDITS-50")));
			Assert.True(order.HasData, order.Error);
			Assert.Equal("PIN-credits_50", order.Data.Product.Id);
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
			// The journal holds the code as paid: it is not granted again.
			Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-CREDITS-50")));
			Assert.Equal(credits + 50, Stat(StatUnit.Credits));
		}

		[Fact]
		public void PinWithABadSignatureIsAnError()
		{
			Boot.Context();
			int credits = Stat(StatUnit.Credits);
			AsyncResult<BillingOrder> order = Wait(Facade.BuyProduct(new CalnorexPinBillingProduct("PIN-FORGED")));
			Assert.True(order.HasError);
			Assert.Contains("Invalid data signed", order.Error);
			Assert.Equal(credits, Stat(StatUnit.Credits));
		}

		[Fact]
		public void PaymentJournalRowsSurviveANewDao()
		{
			var daoSupport = Boot.Get<DaoSupport>("daoSupport");
			var dao = new PmtsTransactionDao { DaoSupport = daoSupport };
			Assert.Null(dao.Find("L8-1", "coins_100", PaymentMethod.GooglePlay));
			var transaction = new PmtsTransaction("L8-1", "coins_100", PaymentMethod.GooglePlay) { ChargedOn = DateTime.UtcNow };
			dao.Insert(transaction);
			transaction.PayedOn = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
			dao.Update(transaction);
			PmtsTransaction read = new PmtsTransactionDao { DaoSupport = daoSupport }.Find("L8-1", "coins_100", PaymentMethod.GooglePlay);
			Assert.Equal(transaction.PayedOn, read.PayedOn);
			Assert.Null(read.ConsumedOn);
			Assert.Null(new PmtsTransactionDao { DaoSupport = daoSupport }.Find("L8-1", "coins_100", PaymentMethod.Pin));
			var cache = new CachePmtsTransactionDao();
			cache.Insert(transaction);
			Assert.Same(transaction, cache.Find("L8-1", "coins_100", PaymentMethod.GooglePlay));
		}
	}
}
