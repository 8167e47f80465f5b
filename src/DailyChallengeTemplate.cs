/*
 * Plain data fields describing one daily challenge day.
 */
using UnityEngine;

public class DailyChallengeTemplate
{

    public int DayNumber;
    public int CoinsQuantity;
    public int MinutesToNext;
    public int HelmsQuantity;
    public string Bike;
    public int BikeLevel;
    public int CoinsToRestore;
   
}
