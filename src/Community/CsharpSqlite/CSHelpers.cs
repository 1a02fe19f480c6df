using System;
using System.Diagnostics;
using System.Security.Cryptography;
using UnityEngine;
using Debug = UnityEngine.Debug;

#if WINDOWS_PHONE
#endif

internal class oi {

}
#region Delegates
public  delegate void FlagDelegate( bool val ); 
public  delegate void CancellableEventHandler( object sender, CancellableEventArgs e );
public  delegate void CheckButtonEventHandler( object sender, CheckButtonEventArgs e );
public  delegate void DragEventHandler( object sender, DragEventArgs e );
public  delegate void DraggingEventHandler( object sender, DraggingEventArgs e );
public  delegate void FloatEventHandler( object sender, FloatEventArgs e );
public  delegate void GUIButtonEventHandler( object sender, GUIButtonEventArgs e );
public  delegate void InteractEventHandler( object sender, InteractEventArgs e );
public  delegate void ItemDefEventHandler( object sender, ItemDefEventArgs e );
public  delegate void ItemEventHandler( object sender, ItemEventArgs e );
public  delegate void ItemSelectedHandler( object sender, ItemSelectedEventArgs e );
public  delegate void PlaceEventHandler( object sender, PlaceEventArgs e );
public  delegate void PopupEventHandler( object sender, BasicEventArgs e );
public  delegate void PressEventHandler( object sender, PressEventArgs e );
public  delegate void PressItemEventHandler( object sender, PressItemEventArgs e );
public  delegate void SoundEventHandler( object sender, Commons.Managers.Sounds.Sound e );
public  delegate void VehicleEventHandler( object sender, VehicleEventArgs e );
public  delegate void ZoomEventHandler( object sender, ZoomEventArgs e );
#endregion

namespace Community.CsharpSqlite
{
    internal static class HelperMethods
    {
        public static Boolean IsRunningMediumTrust()
        {
            #if WINDOWS_PHONE
            return false;
            #else
            return false;
            #endif
        } 
    }
}
