/*
 * Holds a closed set of payment channels as static instances. Each constructor call adds its
 * instance to a shared dictionary keyed by Name, so GetByName can find it later. The shorter
 * constructors chain to the four-argument one, which defaults Method to Name and Platform to
 * "MOB".
 */
using System.Collections.Generic;

namespace Commons.Models.Billing
{
    public class PaymentMethod
    {
        /// <summary>
        /// This field must stay above the static instances, because static initializers run in
        /// order and the constructors call Add on it.
        /// </summary>
        protected static Dictionary<string,PaymentMethod> register = new Dictionary<string, PaymentMethod>();

        public static PaymentMethod GooglePlay = new PaymentMethod("ANDROID_MARKET", true);
        public static PaymentMethod ITunes = new PaymentMethod("IOS_MARKET", true);
        public static PaymentMethod Pin = new PaymentMethod("MOBILE_PIN", true);
        public static PaymentMethod Fortumo = new PaymentMethod("FORTUMO", true);
        public static PaymentMethod AdColony = new PaymentMethod("AD_COLONY", false);
        public static PaymentMethod Null = new PaymentMethod("NULL", false);
        public static PaymentMethod Desktop = new PaymentMethod("DESKTOP", "ANDROID_MARKET", true);
        public static PaymentMethod Facebook = new PaymentMethod("FACEBOOK", "ONLINE_FACEBOOK", true, "FBK"); 

        public static PaymentMethod Default = GooglePlay;

        public string Name
        {
            get;
            private set;
        }

        public string Method
        {
            get;
            private set;
        }

        public string Platform
        {
            get;
            private set;
        }

        public bool IsPaying { get; private set; }

        protected PaymentMethod(string name, bool isPaying) : this(name, name, isPaying)
        {
        }

        protected PaymentMethod(string name, string method, bool isPaying) : this(name, method, isPaying, "MOB")
        {
        }

        protected PaymentMethod(string name, string method, bool isPaying, string platform)
        {
            Name = name;
            Method = method;
            IsPaying = isPaying;
            Platform = platform;
            // Dictionary.Add throws on a duplicate key, so no two instances can share a Name.
            register.Add(name, this);
        }

        public static PaymentMethod GetByName(string name)
        {
            // An unknown name returns null, but a null name throws from ContainsKey.
            return register.ContainsKey(name) ? register[name] : null;
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
