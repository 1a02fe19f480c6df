/*
 * Carries what a popup needs to show a market truck seller: identity, level, relationship, lock
 * state, truck slots and social bar entry. One constructor takes every value directly; the other
 * fills only the social user and its id.
 */
using System;
using System.Collections.Generic;
using Commons.Models.Users;
using Commons.Services.MarketTruck;
using UnityEngine;

public class MarketTruckNeighborPopupData : PopupData
{
    public long sellerId;
    public DateTime? dwellTime;
    public long sellerLevel;
    public long userId;
    public bool locked;
    public UserRelationship relationShip;
    public SocialBarFriend friendBar;
    public TelrilorSocialUser telrilorSocialUser;

    /// <summary>
    /// The id argument goes to sellerId, separate from sellerTelrilorId; telrilorSocialUser stays
    /// null here.
    /// </summary>
    public MarketTruckNeighborPopupData(long id, DateTime? dwellTime, long sellerTelrilorId, long sellerLevel, long userId
        , UserRelationship relationShip, IList<MarketTruckSlot> truckSlots, SocialBarFriend friendBar, bool locked = false)
    {
        this.sellerId = id;
        this.dwellTime = dwellTime;
        this.sellerLevel = sellerLevel;
        this.locked = locked;
        this.userId = userId;
        this.relationShip = relationShip;
        SellerTelrilorId = sellerTelrilorId;
        // The caller's list reference is kept as is, so later changes to that list appear through
        // TruckSlots.
        TruckSlots = truckSlots;
        this.friendBar = friendBar;
    }

    /// <summary>
    /// Fills only telrilorSocialUser and SellerTelrilorId; TruckSlots, friendBar and dwellTime stay null and
    /// locked stays false.
    /// </summary>
    public MarketTruckNeighborPopupData(TelrilorSocialUser telrilorSocialUser)
    {
        // A null telrilorSocialUser throws here when TelrilorId is read.
        this.telrilorSocialUser = telrilorSocialUser;
        SellerTelrilorId = telrilorSocialUser.TelrilorId;
    }

    /// <summary>
    /// With protected setters, only this class or a subclass can change these after construction.
    /// </summary>
    public long SellerTelrilorId { get; protected set; }
    public IList<MarketTruckSlot> TruckSlots { get; protected set; }
}
