/*
 * Plain data pairing a daily bonus index with its coin amount.
 */
using System;
using UnityEngine;
using SA.Common.Data;
using SA.Foundation.Templates;
using SA.Foundation.Events;


public class DailyBonusTemplate
{

    public int Index;
    public int Coins;
    
}
