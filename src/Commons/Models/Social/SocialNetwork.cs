/*
 * Models a fixed set of social networks. Each is built once as a static field and recorded by its
 * integer code in a shared register, so a stored code can be turned back into the same instance
 * through GetByCode.
 */
using System.Collections.Generic;

namespace Commons.Models.Social {
    public class SocialNetwork {

        /** Protected Properties **/

        protected static Dictionary<int, SocialNetwork> register = new Dictionary<int, SocialNetwork>();

        /** Constructor **/

        protected SocialNetwork(int code, string name) {
            this.Code = code;
            this.Name = name;

            // The register is declared above the static instances, and field initializers run in
            // that order, so it already exists here. Add throws on a repeated code, so each code
            // is registered once.
            register.Add(code, this);
        }

        /** Registered SocialNetworks **/

        public static SocialNetwork Anonymous = new SocialNetwork (code: 1, name: "Anonymous");
        public static SocialNetwork Facebook = new SocialNetwork (code: 2, name: "Facebook");
        public static SocialNetwork GooglePlus = new SocialNetwork (code: 3, name: "GooglePlus");
        public static SocialNetwork GameCenter = new SocialNetwork (code: 4, name: "GameCenter");

        /** Public properties **/

        public int Code { get; private set; }
        public string Name { get; private set; }

        /** Public methods **/

        public static SocialNetwork GetByCode(int code) {
            // An unregistered code throws KeyNotFoundException.
            return register[code];
        }

        public override string ToString ()
        {
            return Name;
        }

    }
}
