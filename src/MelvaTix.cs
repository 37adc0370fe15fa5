/*
 * Declares the enumerations and delegate types for a Steam and Steam Workshop layer: friend,
 * lobby, user-state and result codes; Workshop list, query, sort, statistic and item-state
 * options; and callback and event signatures. Every enum member has an explicit number, so a value
 * keeps its meaning when cast to or from an integer, whatever the declaration order. Several enums
 * are [Flags] sets whose members combine with bitwise OR. None of these types holds state or calls
 * another.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 108

public enum FriendRelationship
{
    /// <summary>
    /// Max is one above the highest other member, so the check 0 &lt;= v &lt; Max accepts every
    /// real relationship.
    /// </summary>
    Max = 8,
    Suggested = 7,
    IgnoredFriend = 6,
    Ignored = 5,
    RequestInitiator = 4,
    Friend = 3,
    RequestRecipient = 2,
    Blocked = 1,
    None = 0
}

public enum ItemUpdateStatus
{
    CommittingChanges = 5,
    UploadingPreviewFile = 4,
    UploadingContent = 3,
    PreparingContent = 2,
    PreparingConfig = 1,
    Invalid = 0
}

public enum P2PDataSendType
{
    ReliableWithBuffering = 3,
    Reliable = 2,
    UnreliableNoDelay = 1,
    Unreliable = 0
}

public enum RemoteStoragePublishedFileVisibility
{
    FriendsOnly = 1,
    Public = 0,
    Private = 2
}

public enum SteamLobbyComparison
{
    NotEqual = 3,
    EqualToOrGreaterThan = 2,
    GreaterThan = 1,
    Equal = 0,
    /// <summary>
    /// Only this enum uses negative values. Each "less" comparison mirrors a "greater" one with the
    /// sign flipped, so a cast to int gives -1 for LessThan and -2 for EqualOrLessThan.
    /// </summary>
    LessThan = -1,
    EqualOrLessThan = -2
}

public enum SteamLobbyJoinResult
{
    YouBlockedMember = 11,
    MemberBlockedYou = 10,
    CommunityBan = 9,
    ClanDisabled = 8,
    Limited = 7,
    Banned = 6,
    Error = 5,
    Full = 4,
    NotAllowed = 3,
    DoesntExist = 2,
    Success = 1
}

public enum SteamLobbyType
{
    Invisible = 3,
    Public = 2,
    FriendsOnly = 1,
    Private = 0
}

/// <summary>
/// Each member is a distinct power of two and there is no zero member. Entered plus Left gives 3,
/// and a value of 0 formats as "0" rather than a name.
/// </summary>
[Flags]
public enum SteamLobbyUserStatusFlags
{
    Banned = 16,
    Kicked = 8,
    Disconnected = 4,
    Entered = 1,
    Left = 2
}

/// <summary>
/// Numbering starts at 1 and skips 4, so neither 0 nor 4 has a name. In particular,
/// default(SteamResult) is neither OK nor Fail.
/// </summary>
public enum SteamResult
{
    Ignored = 41,
    Blocked = 40,
    Banned = 17,
    Busy = 10,
    PhoneActivityLimitExceeded = 97,
    AccountActivityLimitExceeded = 96,
    AccountLimitExceeded = 95,
    SmsCodeFailed = 94,
    TimeNotSynced = 93,
    NoMobileDevice = 92,
    NotModified = 91,
    AccountAssociatedToMultiplePartners = 90,
    TwoFactorActivationCodeMismatch = 89,
    TwoFactorCodeMismatch = 88,
    AccountLoginDeniedThrottle = 87,
    ItemDeleted = 86,
    AccountLoginDeniedNeedTwoFactor = 85,
    RateLimitExceeded = 84,
    RegionLocked = 83,
    RestrictedDevice = 82,
    InvalidCEGSubmission = 81,
    Disabled = 80,
    UnexpectedError = 79,
    ValueOutOfRange = 78,
    RequirePasswordReEntry = 77,
    BadResponse = 76,
    NoMatchingURL = 75,
    AccountLogonDeniedVerifiedEmailRequired = 74,
    AccountLockedDown = 73,
    IPLoginRestrictionFailed = 72,
    ExpiredLoginAuthCode = 71,
    FacebookQueryError = 70,
    ParentalControlRestricted = 69,
    IPTInitError = 68,
    HardwareNotCapableOfIPT = 67,
    AccountLogonDeniedNoMail = 66,
    InvalidLoginAuthCode = 65,
    CannotUseOldPassword = 64,
    AccountLogonDenied = 63,
    SameAsPreviousValue = 62,
    IllegalPassword = 61,
    RemoteFileConflict = 60,
    ExternalAccountAlreadyLinked = 59,
    PSNTicketInvalid = 58,
    ExternalAccountUnlinked = 57,
    PasswordUnset = 56,
    RemoteCallFailed = 55,
    DiskFull = 54,
    DataCorruption = 53,
    Cancelled = 52,
    Suspended = 51,
    AlreadyLoggedInElsewhere = 50,
    PasswordRequiredToKickSession = 49,
    TryAnotherCM = 48,
    ContentVersion = 47,
    AdministratorOK = 46,
    AccountNotFeatured = 45,
    ServiceReadOnly = 44,
    AccountDisabled = 43,
    NoMatch = 42,
    ShoppingCartNotFound = 39,
    RemoteDisconnect = 38,
    IOFailure = 37,
    HandshakeFailed = 36,
    ConnectFailed = 35,
    LogonSessionReplaced = 34,
    LockingFailed = 33,
    PersistFailed = 32,
    IPNotFound = 31,
    AlreadyOwned = 30,
    DuplicateRequest = 29,
    AlreadyRedeemed = 28,
    Expired = 27,
    Revoked = 26,
    LimitExceeded = 25,
    InsufficientPrivilege = 24,
    EncryptionFailure = 23,
    Pending = 22,
    NotLoggedOn = 21,
    ServiceUnavailable = 20,
    InvalidSteamID = 19,
    AccountNotFound = 18,
    Timeout = 16,
    AccessDenied = 15,
    DuplicateName = 14,
    InvalidEmail = 13,
    InvalidName = 12,
    InvalidState = 11,
    FileNotFound = 9,
    InvalidParam = 8,
    InvalidProtocolVer = 7,
    LoggedInElsewhere = 6,
    InvalidPassword = 5,
    NoConnection = 3,
    Fail = 2,
    OK = 1
}

public enum SteamUserState
{
    /// <summary>
    /// Max is one above LookingToPlay, so it bounds the range of real states.
    /// </summary>
    Max = 7,
    LookingToPlay = 6,
    LookingToTrade = 5,
    Snooze = 4,
    Away = 3,
    Busy = 2,
    Online = 1,
    Offline = 0
}

/// <summary>
/// The underlying type is uint, so values can be compared with unsigned bit fields without a sign
/// change. For example, Subscribed | Installed is 5.
/// </summary>
[Flags]
public enum WorkshopItemState : uint
{
    None = 0u,
    DownloadPending = 32u,
    Downloading = 16u,
    NeedsUpdate = 8u,
    Installed = 4u,
    LegacyItem = 2u,
    Subscribed = 1u
}

public enum WorkshopList
{
    Followed = 8,
    UsedOrPlayed = 7,
    Favorited = 5,
    WillVoteLater = 4,
    VotedDown = 3,
    VotedUp = 2,
    VotedOn = 1,
    Published = 0,
    /// <summary>
    /// Subscribed is declared last but numbered 6, so it sits between Favorited and UsedOrPlayed by
    /// value.
    /// </summary>
    Subscribed = 6
}

/// <summary>
/// The bool parameter is marshaled as a single byte (U1) instead of the default four-byte form. The
/// pointer parameter makes the delegate usable only from unsafe code.
/// </summary>
internal unsafe delegate void WorkshopQueryCallbackDelegate(SteamUGCQueryCompleted_t* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

[Flags]
public enum WorkshopQueryData
{
    Statistics = 32,
    Metadata = 2,
    LongDescription = 16,
    AdditionalPreviews = 8,
    Children = 4,
    PreviewURL = 1,
    /// <summary>
    /// Details is 0, so HasFlag(Details) is true for every value, and combining it with other flags
    /// changes nothing.
    /// </summary>
    Details = 0,
    /// <summary>
    /// TotalOnly is -1, which has all bits set, so HasFlag of any member is true for it. Test for
    /// it with == instead.
    /// </summary>
    TotalOnly = -1
}

public enum WorkshopQueryFilterOrder
{
    RankedByTotalUniqueSubscriptions = 12,
    RankedByTextSearch = 11,
    RankedByVotesUp = 10,
    RankedByTotalVotesAsc = 9,
    NotYetRated = 8,
    CreatedByFollowedUsersRankedByPublicationDate = 7,
    RankedByNumTimesReported = 6,
    CreatedByFriendsRankedByPublicationDate = 5,
    FavoritedByFriendsRankedByPublicationDate = 4,
    RankedByTrend = 3,
    AcceptedForGameRankedByAcceptanceDate = 2,
    RankedByPublicationDate = 1,
    RankedByVote = 0
}

public delegate void WorkshopQueryFinished(object sender);

public delegate void WorkshopQueryResultFetched(object sender, WorkshopQueryResult result);

public enum WorkshopResultStatistic
{
    /// <summary>
    /// Total is one above the last statistic, so it works as a count or a loop bound for 0 to 7.
    /// </summary>
    Total = 8,
    ReportScore = 7,
    NumUniqueWebsiteViews = 6,
    NumUniqueFollowers = 5,
    NumUniqueFavorites = 4,
    NumUniqueSubscriptions = 3,
    NumFollowers = 2,
    NumFavorites = 1,
    NumSubscriptions = 0
}

public enum WorkshopSortOrder
{
    ForModeration = 6,
    VoteScoreDesc = 5,
    SubscriptionDateDesc = 4,
    LastUpdatedDesc = 3,
    TitleAsc = 2,
    CreationOrderAsc = 1,
    CreationOrderDesc = 0
}

public enum WorkshopType
{
    ControllerBindings = 11,
    UsableInGame = 10,
    IntegratedGuides = 9,
    WebGuides = 8,
    AllGuides = 7,
    Screenshots = 6,
    Videos = 5,
    Artwork = 4,
    Items_ReadyToUse = 2,
    Items_Mtx = 1,
    /// <summary>
    /// Collections is declared out of numeric order. Together the members cover 0 to 11 with no
    /// gaps.
    /// </summary>
    Collections = 3,
    Items = 0
}
