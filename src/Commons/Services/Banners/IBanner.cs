/*
 * A promo banner: name, popup data, weight, and maximum and shown counts. Evaluate tests it
 * against promo data, and it has show and click hooks.
 */
namespace Commons.Services.Banners
{
    public interface IBanner
    {
        string Name { get; set; }
        string PopupName { get; set; }
        string SwitchId { get; }
        PopupData BannerPopupData { get; set; }
        int Weight { get; set; }
        int MaxTimes { get; set; }
        int ShownTimes { get; set; }
        bool Evaluate(IPromoData data);
        void OnShow();
        void OnClick();
        void Show();
    }
}
