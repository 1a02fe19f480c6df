/// <summary>
/// Declares game-wide enums for ad video zone kinds, nine-way alignment, dialog button kinds,
/// friend-invite modes and list filters, and market truck states and tasks. It also covers popup
/// lifecycle stages and social merge confirmation views.
/// </summary>
public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2,
}

/// <summary>
/// Values run row by row in a 3x3 grid, so value / 3 gives the row and value % 3 the column;
/// MiddleRight = 5 gives row 1, column 2.
/// </summary>
public enum Aligns
{
    UpperLeft = 0,
    UpperCenter = 1,
    UpperRight = 2,
    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    LowerLeft = 6,
    LowerCenter = 7,
    LowerRight = 8,
}

public enum GUIButtonType
{
    OK = 0,
    Cancel = 1,
    Update = 2,
}

public enum InviteFriendsActionType
{
    DEFAULT = 0,
    CALLBACK = 1,
}

public enum InviteFriendsListType
{
    ALL = 0,
    WITH_APP = 1,
    WITHOUT_APP = 2,
}

public enum MarketTruckState
{
    StateHiding = 0,
    StateGoingTo1 = 1,
    StateGoingTo2 = 2,
    StateGoingTo3 = 3,
}

/// <summary>
/// Values rise with each lifecycle stage, from Initiated = 0 to Closed = 6.
/// </summary>
public enum PopupStatus
{
    Initiated = 0,
    Showing = 1,
    Showed = 2,
    Hiding = 3,
    Hidden = 4,
    Closing = 5,
    Closed = 6,
}

public enum SocialMergeConfirmationPopupView
{
    VALIDATE_FB_ACCOUNT = 0,
    CONFIRM_USER_SELECTED = 1,
}

public enum TaskType
{
    Enter1 = 0,
    Enter2 = 1,
    Enter3 = 2,
    Hide = 3,
    Go32 = 4,
    Go21 = 5,
    Leave = 6,
    OpenMarket = 7,
    CloseMarket = 8,
    Wait1 = 9,
    Wait2 = 10,
    Idle = 11,
    IdleClose = 12,
    Set1 = 13,
    Set2 = 14,
    Set3 = 15,
}
