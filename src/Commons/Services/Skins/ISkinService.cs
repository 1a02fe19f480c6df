/*
 * Skins: returns the current and default skins, sets a new skin, tests for the default, lists
 * available skins, reports whether changing is allowed, and exposes a SkinChanged event.
 */
using System;
using System.Collections.Generic;

using Commons.Events;
using Commons.Utils;

namespace Commons.Services.Skins
{
    public interface ISkinService
    {
        event EventHandler<SkinChangedEventArgs> SkinChanged;
        
        Skin GetSkin();

        Skin GetDefaultSkin();

        void SetSkin(Skin newSkin);

        bool IsDefault();

        IEnumerable<Skin> Available();

        bool CanChange();
    }  
}
