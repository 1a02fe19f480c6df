/*
 * Declares contracts shared across the Commons namespaces. These are an event handler delegate,
 * animation and atlas-corner enums, an asset consumer interface, payment connector and order
 * interfaces, a script command interface and message interfaces. None holds state or logic.
 * IDeferredMessage adds serialization, a random value and a checksum to the timestamped,
 * JSON-convertible IMessage, and IMessageRegistry maps these messages to and from ushort codes.
 */
namespace Commons.Actors
{
    public delegate void DefaultEventHandler( object sender, System.EventArgs e );
}

namespace Commons.Animations
{
    public enum AnimationType
    {
        idle = 0,
        walk = 1,
        potion = 2,
        attack = 3,
        dead = 4,
        getHit = 5,
        getHitToIdle = 6,
    }
}

namespace Commons.Assets
{
    public interface IAssetsConsumer
    {
        /// <summary>
        /// Takes the AssetsManager in both calls, so a consumer locks and unlocks against the
        /// manager that is passed in.
        /// </summary>
        void LockAssets( AssetsManager assetsManager );
        void UnlockAssets( AssetsManager assetsManager );
    }
}

namespace Commons.Atlases
{
    public enum AtlasNodeOrientation
    {
        TopLeft = 0,
        TopRight = 1,
        BottomLeft = 2,
        BottomRight = 3,
    }
}

namespace Commons.Backend
{
    public interface IPaymentsConnector
    {
        /// <summary>
        /// Each connector call returns an AsyncResult wrapper instead of the value itself, and
        /// secure is true when the caller omits it.
        /// </summary>
        Commons.Utils.AsyncResult<PmtsProduct> GetProductById( string productId, bool secure = true );
        Commons.Utils.AsyncResult<System.Collections.Generic.IList<PmtsProduct>> GetProducts( Commons.Models.Billing.PaymentMethod paymentMethod, string country, long telrilorId, Commons.Models.Promotions.Promotion promotion, bool secure = true );
        /// <summary>
        /// The Google Play and Apple overloads yield a PmtsOrder, while the pin overload yields a
        /// PmtsPinOrder. Only the Apple overload also needs the BillingProduct.
        /// </summary>
        Commons.Utils.AsyncResult<PmtsOrder> NotifyPayments( Commons.Models.Billing.GooglePlayOrder order, bool secure = true );
        Commons.Utils.AsyncResult<PmtsOrder> NotifyPayments( Commons.Models.Billing.AppleStoreOrder order, Commons.Services.Billing.BillingProduct product, bool secure = true );
        Commons.Utils.AsyncResult<PmtsPinOrder> NotifyPayments( Commons.Models.Billing.CalnorexPinOrder order, bool secure = true );
    }

    public interface IPmtsOrder
    {
        int StatusCode { get; }
        string OrderId { get; }
        string ProductId { get; }
        Commons.Models.Billing.PaymentMethod PayMethod { get; }
    }
}

namespace Commons.Backend.JSCommands
{
    public interface IJSCommand
    {
        /// <summary>
        /// Data is write-only, so a caller must set it before Execute; the interface gives no other
        /// way to pass input.
        /// </summary>
        System.Collections.IDictionary Data { set; }
        void Execute();
    }
}

namespace Commons.Backend.Messages
{
    public delegate void ConnectionErrorCallback();

    public interface IDeferredMessage : IMessage, ISerializable
    {
        int LastRandom { get; set; }
        long Checksum { get; set; }
    }

    public interface IMessage
    {
        long Timestamp { get; set; }
        Commons.Utils.JSONObject ToJSON();
    }

    public interface IMessageRegistry
    {
        /// <summary>
        /// GetCode and NewDeferredMessage work in opposite directions: message to code, and code to
        /// a new message instance.
        /// </summary>
        ushort GetCode( IDeferredMessage message );
        IDeferredMessage NewDeferredMessage( ushort code );
    }
}
