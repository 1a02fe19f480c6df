/*
 * Shows a popup promo for a placement and exposes banner lists keyed by string.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Commons.Services.Banners
{
    public interface IBannersService
    {
        bool ShowPopupPromo(string placement, IPromoData data);

        Dictionary<string, List<IBanner>> Promos { get; }
    }
}
