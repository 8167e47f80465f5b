/*
 * Describes a timed discount offer whose start time is kept in PlayerData under the offer id
 * rather than in this object. TargetTime adds OfferHours to that start, and the offer can be
 * bought while local time is before it. The product id used for purchase gets a suffix supplied by
 * PlayerData.
 */
using UnityEngine;
using System;

public class DiscountOfferTemplate {

    private string _Id;
    public string Id {
        get { return _Id; }
    }

    private int _OfferHours;
    public int OfferHours {
        get { return _OfferHours; }
    }

    private int[] _Tracks;
    public int[] Tracks {
        get { return _Tracks;}
    }

    public string Key {
        get {
            return "_discount_" + Id;
        }
    }

    private string _ProductId;
    public string ProductId {
        get { return _ProductId; }
    }

    private DateTime _LastOfferTime;
    public DateTime TargetTime {
        get {
            // Reads the stored start on each access, so setting LastOfferTime also moves
            // TargetTime. A start of 10:00 with 24 hours gives 10:00 the next day.
            return LastOfferTime.AddHours(_OfferHours);
        }
    }

    public DateTime LastOfferTime {
        get {
            return Singletone<PlayerData>.Instance.GetOfferDate(_Id);
        }
        set {
            Singletone<PlayerData>.Instance.SetOfferDate(_Id, value);
        }
    }

    private string _ImageName;
    public string ImageName {
        get { return _ImageName; }
    }
    private string _DescriptionToken;
    public string DescriptionToken {
        get { return _DescriptionToken; }
    }


    public DiscountOfferTemplate(string id, int[] tracks, string imageName, string describtion, string productId, int offerHours) {
        _Id = id;
        _Tracks = tracks;
        _ImageName = imageName;
        _DescriptionToken = describtion;
        _ProductId = productId;
        _OfferHours = offerHours;
    }

    public void ShowOfferInfo() {
        Debug.Log("ID " + _Id);
        string t = string.Empty;
        // Each track number is followed by ", ", including the last one.
        foreach (var i in _Tracks) {
            t += i + ", ";
        }
        Debug.Log("Tracks -" + t);
    }

    public string GetFullOfferProductNameWithDiscount() {
        string f = _ProductId + Singletone<PlayerData>.Instance.GetOfferNameSpecificator();
        Debug.Log(f);
        return f;
    }

    public bool IsOffereAvaliableForBuy() {
        // Reaching the end instant itself already counts as expired.
        if (DateTime.Now < TargetTime) {
            return true;
        }
        return false;
    }
}
