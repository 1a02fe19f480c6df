/*
 * Parsed subscription: handler method name, resolved args type, and a publisher list created empty
 * up front.
 */
using System;
using System.Collections.Generic;

namespace Commons.Injector {

    public class SubscriptionDefinition
    {
        public string handler;

        public List<PublisherDefinition> publishers = new List<PublisherDefinition>();

        public Type argsType;

    }
}
