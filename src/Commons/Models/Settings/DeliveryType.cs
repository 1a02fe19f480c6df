/*
 * Delivery options DELIVERY_SHOP and PLANE, valued 0 and 1.
 */
namespace Commons.Models.Settings {
    public enum DeliveryType {
        DELIVERY_SHOP,
        PLANE,
    }
}
