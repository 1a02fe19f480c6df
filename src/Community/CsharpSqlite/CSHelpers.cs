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
public  delegate void GUIButtonEventHandler( object sender, GUIButtonEventArgs e );
public  delegate void InteractEventHandler( object sender, InteractEventArgs e );
public  delegate void PopupEventHandler( object sender, BasicEventArgs e );
public  delegate void SoundEventHandler( object sender, Commons.Managers.Sounds.Sound e );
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
