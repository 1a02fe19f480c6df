using UnityEngine;


/// <summary>
/// SDK Orientation of Ads.
/// </summary>	
public enum VungleAdOrientation 
{ 
	AutoRotate, /// <summary>
				/// Ads will always auto rotate regardless of of video aspect ratio.
				/// </summary>
	MatchVideo /// <summary>
				/// Video aspect should be respected, player will rotate to match the video's orientation, usually portrait for promotional videos.
				/// </summary>
};

/// <summary>
/// Gender rendered by the SDK.
/// </summary>	
public enum VungleGender 
{ 
	/// <summary>
	/// Because None is -1, Male is 0 and Female is 1, so default(VungleGender) is Male, not None.
	/// </summary>
	None=-1 /// <summary>
			/// Unset, undefined.
			/// </summary>
	, Male /// <summary>
		   /// Male.
		   /// </summary>
	, Female /// <summary>
			 /// Female.
			 /// </summary>
}
