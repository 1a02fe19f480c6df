/*
 * Declares storage for a single promotion with no key: Get reads it and Set replaces it.
 */
using Commons.Models.Promotions;

namespace Calnorex.Commons.Daos.Billing {
    public interface IPromotionDao {
        Promotion Get();
        void Set(Promotion promotion);
    }
}
