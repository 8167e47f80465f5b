/*
 * Customization item with an id, price and part type, all fixed at construction. CompareTo orders
 * items by price alone, so sorting puts the cheapest first and equal prices compare as 0.
 */
using UnityEngine;
using System;

public class CustomizationTemplate : IComparable<CustomizationTemplate>
{
    private string _id;
    public string Id 
    { 
        get { return _id; } 
    }

    private int _price;
    public int Price 
    {
        get { return _price; } 
    }

    private CustomizationPart _type;
    public CustomizationPart Type 
    { 
        get { return _type; } 
    }

    public CustomizationTemplate(string id, int price, CustomizationPart type)
    {
        _id = id;
        _price = price;
        _type = type;
    }

    public int CompareTo(CustomizationTemplate tpl)
    {
        // A price of 250 against 100 returns 1; 100 against 250 returns -1.
        if (_price > tpl._price)
        {
            return 1;
        }
        else if (_price < tpl._price)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
