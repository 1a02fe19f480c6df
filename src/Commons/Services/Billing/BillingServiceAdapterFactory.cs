/*
 * Static creation points for billing store adapters, one method per platform or channel, each
 * returning a new instance. CreateIos and CreateNull both return a NullStoreAdapter, whose buy and
 * notify calls always come back with an error. The remaining methods map one-to-one to the Google
 * Play, AdColony, desktop, Facebook and CalnorexPinAdapter implementations.
 */
using Commons.Services.Billing.Adcolony;
using Commons.Services.Billing.Android;
using Commons.Services.Billing.Desktop;
using Commons.Services.Billing.Facebook;
using Commons.Services.Billing.Pin;

namespace Commons.Services.Billing
{ 
    public class BillingServiceAdapterFactory
    {
        public static IBillingServiceAdapter CreateIos()
        {
            return new NullStoreAdapter();
        }

        public static IBillingServiceAdapter CreateAndroid()
        {
            return new GooglePlayAdapter();
        }

        public static IBillingServiceAdapter CreateAdColony()
        {
            return new AdColonyAdapter();
        }

        public static IBillingServiceAdapter CreateNull()
        {
            return new NullStoreAdapter();
        }

        public static IBillingServiceAdapter CreateDesktop()
        {
            return new DesktopStoreAdapter();
        }

        public static IBillingServiceAdapter CreateFacebook()
        {
            return new FacebookStoreAdapter();
        }

        public static IBillingServiceAdapter CreatePin()
        {
            return new  CalnorexPinAdapter();
        }
    }
}
