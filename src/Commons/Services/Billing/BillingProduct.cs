using System;

using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Utils;

namespace Commons.Services.Billing
{
    /// <summary>
    /// Represent a product from the web service, to create stat trade value and some information about our product to show it in payments UI
    /// </summary>
    public class BillingProduct
    {
        public const string COINS = "coins";
        public const string CREDITS = "credits";
        public const string PRODUCT = "prod";

        public BillingProduct(string id)
            : this() // Force constructor chaining, to initialize all members
        {
            this.Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BillingProduct"/> class.
        /// </summary>
        public BillingProduct()
        {
            // Calling this from the id constructor guarantees ExchangeUSD is never left at 0 for
            // divisions.
            this.ExchangeUSD = 1f; //Also serves to protect deserialized products from division by zero errors, as it sets a value when the product is created
        }

        public string Name { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Determines what is this product, Card, Tokens or etc..
        /// </summary>
        /// <value>The type of the product.</value>
        public string ProductType { get; set; }

        public bool IsPromotion { get; set; }

        public int Amount { get; set; }

        public int OrigAmount { get; set; }

        public double PriceInCents { get; set; }

        public double OrigPriceInCents { get; set; }

        public string Currency { get; set; }

        public float ExchangeUSD { get; set; }

        public string CurrencyIcon { get; set; }

        /// <summary>
        /// Icon/card name
        /// </summary>
        public string IconName { get; set; }

        public string AtlasName { get; set; }

        public string PayMethod { get; set; }

        /// <summary>
        /// Price formatted for payment method, for example FormattedPriceWithOriginal = 5,33€ using part of PriceInCents = 5.33; Currency = EUR; CurrencyIcon = €
        /// </summary>
        public string FormattedPriceToShow { get; set; }

        /// <summary>
        /// Price same as in PriceInCents for payment method, calculated in converter UpdateProductPriceToShow
        /// </summary>
        public string PriceToShow { get; set; }

        /// <summary>
        /// CurrencyType same as in Currency for payment method, calculated in converter UpdateProductPriceToShow
        /// </summary>
        public string CurrencyCodeToShow { get; set; }
        public string CurrencySymbolToShow { get; set; }

        /// <summary>
        /// Gets or sets the trade value directly or use this member to create it depending on ProductType
        /// </summary>
        /// <value>The trade value.</value>
        public ITradeValue TradeValue
        {
            get
            {
                // A generated trade value is not cached, so each read creates a new instance until
                // one is set explicitly.
                if (this._tradeValue == null)
                {
                    return CreateTradeValue();
                }
                else
                {
                    return this._tradeValue;
                }
            }
            set
            {
                this._tradeValue = value;
            }
        }

        private ITradeValue _tradeValue;

        private ITradeValue CreateTradeValue()
        {
            if (COINS.Equals(this.ProductType))
            {
                return new UserStatTradeValue(StatUnit.Coins, this.Amount);
            }
            else if (CREDITS.Equals(this.ProductType))
            {
                return new UserStatTradeValue(StatUnit.Credits, this.Amount);
            }
            else if (PRODUCT.Equals(this.ProductType))
            {
                // For "prod" products the id is parsed by '_' parts, e.g. "x_12_door" gives grid
                // item 12 and action item "door".
                return new ItemInteractTradeValue(GetActionItem(this.Id), 1, 100, new int[] { GetGridItem(this.Id) });
            }
            else
            {
                // Unknown product types have no trade value unless one is assigned.
                return null;
            }
        }

        private string GetActionItem(string id)
        {
            string[] parts = id.Split('_');
            if (parts.Length > 2)
            {
                return parts[2];
            }
            else
            {
                return string.Empty;
            }
        }

        private int GetGridItem(string id)
        {
            string[] parts = id.Split('_');
            if (parts.Length > 1)
            {
                // Throws FormatException if the second part is not an integer.
                return int.Parse(parts[1]);
            }
            else
            {
                // Ids without '_' give grid item 0.
                return 0;
            }
        }

        public override string ToString()
        {
            return string.Format("[BillingProduct: Name={0}, Id={1}, ProductType={2}, IsPromotion={3}, Amount={4}, OrigAmount={5}, PriceInCents={6}, OrigPriceInCents={7}, Currency={8}, CurrencyIcon={9}, IconName={10}, AtlasName={11}, PayMethod={12}, TradeValue={13}, Price={14}, Formatted={15}]", Name, Id, ProductType, IsPromotion, Amount, OrigAmount, PriceInCents, OrigPriceInCents, Currency, CurrencyIcon, IconName, AtlasName, PayMethod, TradeValue, this.PriceToShow, this.FormattedPriceToShow);
        }
    }
}
