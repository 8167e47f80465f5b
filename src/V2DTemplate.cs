/*
 * Holds an engine and gearbox description loaded from XML text, builds torque and power curves
 * from it, and derives upshift points and wheel drive torque. UpdateTemplateData parses peak
 * torque, peak horsepower, the torque correction points, max RPM, final drive and gear ratios,
 * then calls UpdatePowerCurve, which builds the curves and then CaclulatePerfectShifting.
 * GetTorgue and GetDriveForGear read TorgueCureve, so they depend on a load having built the
 * curves first. IsLoaded reports whether a load ran to the end.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;

[System.Serializable]
public class EnigineMaxHorsepower
{
    public float MaxHorsepower;
    public int RPM;
}

[System.Serializable]
public class EnigineMaxTorgue
{
    public float MaxTorque;
    public int RPM;
}

[System.Serializable]
public class V2DTemplate {
    
    public AnimationCurve TorgueCureve;
    public AnimationCurve PowerCurve;
    /// <summary>
    /// torgue, horsepower, torque points and gears
    /// </summary>
    public EnigineMaxTorgue torgue;
    public EnigineMaxHorsepower horsepower;
    public EnigineMaxTorgue[] torguePoints;
    public float[] gears;
    
    public float[] shifts;
    /// <summary>
    /// Max engine turnover. The engine will not spin above this value.
    /// </summary>
    public int MaxRPM = 8000;
    public bool autoCaclulatedCurve = false;
    /// <summary>
    /// Differential ratio
    /// </summary>
    public float FinalDrive = 3.42f;
    /// <summary>
    /// Whole percent; GetDriveForGear divides it by 100.
    /// </summary>
    public int DriveEfficiency = 70; // %
    
    /// <summary>
    /// Set only after every parse step and the curve build have finished.
    /// </summary>
    private bool _IsLoaded;
    
    #region Template data
    
    /// <summary>
    /// Updates template data from .v2d file
    /// </summary>
    /// <param name="data">Template data.</param>
    public void UpdateTemplateData(TextAsset data)
    {
        XmlDocument xmlDoc = null;
        try
        {
            xmlDoc = new XmlDocument();
            // If the text does not parse, the error is logged and every field keeps its previous
            // value.
            xmlDoc.LoadXml(data.text);
        }
        catch (Exception ee)
        {
            Debug.LogError(GetType().Name + " " + ee.Message);
            return;
        }
        
        // The rest of the parsing is outside the try, so a missing element or attribute is not
        // caught here.
        var root = xmlDoc.SelectSingleNode("car");
        
        var torgueNode = root.SelectSingleNode("torgue");
        torgue = new EnigineMaxTorgue();
        torgue.MaxTorque = Convert.ToSingle(torgueNode.Attributes.GetNamedItem("max_value").Value);
        torgue.RPM = Convert.ToInt32(torgueNode.Attributes.GetNamedItem("rpm").Value);

        var hoursePowerNode = root.SelectSingleNode("horsepower");
        horsepower = new EnigineMaxHorsepower();
        horsepower.MaxHorsepower = Convert.ToSingle(hoursePowerNode.Attributes.GetNamedItem("max_value").Value);
        horsepower.RPM = Convert.ToInt32(hoursePowerNode.Attributes.GetNamedItem("rpm").Value);



        var TorgueCurveNode = root.SelectSingleNode("torgue_curve_correction");
        autoCaclulatedCurve = Convert.ToBoolean(TorgueCurveNode.Attributes.GetNamedItem("auto").Value);
        var TorguePoints = new List<EnigineMaxTorgue>();
        // Each "poin" element supplies a torgue and an rpm attribute, and the points keep document
        // order.
        var TorguePointsNodes = TorgueCurveNode.SelectNodes("poin");
        foreach (XmlNode node in TorguePointsNodes)
        {
            var tp = new EnigineMaxTorgue();
            tp.MaxTorque = Convert.ToSingle(node.Attributes.GetNamedItem("torgue").Value);
            tp.RPM = Convert.ToInt32(node.Attributes.GetNamedItem("rpm").Value);
            TorguePoints.Add(tp);
        }
        torguePoints = TorguePoints.ToArray();

        var gears = new List<float>();
        var gearBoxNode        = root.SelectSingleNode("gearbox");
        // The gearbox's max_rpm replaces the default MaxRPM.
        this.MaxRPM            = Convert.ToInt32(gearBoxNode.Attributes.GetNamedItem("max_rpm").Value);
        this.FinalDrive        = Convert.ToSingle(gearBoxNode.Attributes.GetNamedItem("final_drive").Value);
        
        var gearsNodes = gearBoxNode.SelectNodes("gear");
        foreach (XmlNode node in gearsNodes)
        {
            gears.Add(Convert.ToSingle(node.Attributes.GetNamedItem("val").Value));
        }
        
        // Index 0 holds first gear, which is why GetDriveForGear reads gears[gear - 1].
        this.gears =gears.ToArray();

        UpdatePowerCurve();
        _IsLoaded = true;
    }

 

    public bool IsLoaded
    {
        get { return _IsLoaded; }
    }
    #endregion 
    private void UpdatePowerCurve()
    {
        TorgueCureve = new AnimationCurve();
        TorgueCureve.AddKey(new Keyframe(0,0));
        TorgueCureve.AddKey(new Keyframe(torgue.RPM,torgue.MaxTorque));

        PowerCurve = new AnimationCurve();
        PowerCurve.AddKey(new Keyframe(0, 0));
        PowerCurve.AddKey(new Keyframe(horsepower.RPM, horsepower.MaxHorsepower));

        // At 5252 RPM torque and horsepower are numerically equal, so the power curve's value
        // there becomes a torque key.
        float Wheel = PowerCurve.Evaluate(5252); // horspower = torgue * wheel / 5252 -> WHEEL = 5252 * HORSPOWER / TORRGUE
        TorgueCureve.AddKey(new Keyframe(5252, Wheel)); // Base curve build side
        if (autoCaclulatedCurve)
        {
            // Auto mode adds fixed anchors. For example, a peak of 400 puts 240 at 1000 RPM, and
            // 8000 RPM gets a third of the 5252 value.
            TorgueCureve.AddKey(new Keyframe(1000, torgue.MaxTorque * 0.6f));
            TorgueCureve.AddKey(new Keyframe(8000, Wheel / 3));
        }
        else // Generate user curve
        {
            foreach (var point in torguePoints)
            {
                // AddKey does not add a point at an RPM that already has a key, so such a point is
                // left out.
                TorgueCureve.AddKey(new Keyframe(point.RPM, point.MaxTorque));
            }
        }
        
        CaclulatePerfectShifting();

    }
    /// <summary>
    /// Caclulates the gearshift poins.
    /// </summary>
    private void CaclulatePerfectShifting()
    {
        // With fewer than two gears there is nothing to shift between, so shifts is not rebuilt.
        if (gears.Length < 2) 
        {
            return;
        }
        // There is one shift point for each gear except the top one.
        shifts = new float[gears.Length - 1];
        for (int curentGear =0; curentGear < gears.Length-1; curentGear++)
        {
            // The large start value lets the first qualifying RPM be taken.
            float bestDelta = 100000f;
            // Scans in 50 RPM steps from peak-torque RPM up to just below MaxRPM.
            for (int rpm = torgue.RPM; rpm < MaxRPM; rpm+= 50)
            {
                float torqueInCurrentGear = gears[curentGear] * GetTorgue(rpm);
                // Example: 6000 RPM in a 3.0 gear with a 2.0 next gear gives 6000 / 3 * 2 = 4000
                // RPM.
                float rpmInNextGear = rpm / gears[curentGear] * gears[curentGear + 1];
                //Estimate torque in next gear at current rpm
                float torqueInNextGear = gears[curentGear + 1]*GetTorgue(rpmInNextGear);
                // Only RPMs where the current gear still gives at least as much wheel torque are
                // kept, and the closest of those wins. If none qualify, the shift point stays 0.
                if(torqueInNextGear > torqueInCurrentGear)
                    continue;
                if(torqueInCurrentGear - torqueInNextGear < bestDelta)
                {
                    shifts[curentGear] =rpm;
                    bestDelta = torqueInCurrentGear - torqueInNextGear;
                }
                
            }
            
        }
    }
    public float GetTorgue(float rmp)
    {
        return TorgueCureve.Evaluate(rmp);
    }
    /// <summary>
    /// Returns torgue applied to rear wheels in N. 
    /// </summary>
    /// <returns>The drive for gear.</returns>
    /// <param name="rmp">Rmp.</param>
    /// <param name="gear">Gear.</param>
    public float GetDriveForGear(float rmp, int gear)
    {
        // Gears are 1-based; 0 or any number above the gear count yields no drive.
        if(gear <1 || gear > gears.Length) return 0;
        float efficiency = DriveEfficiency / 100f;
        // Example: torque 300, ratio 3.0, FinalDrive 3.42 and 70% efficiency give 300 * 3 * 3.42 *
        // 0.7 / 0.4 = 5386.5.
        return GetTorgue(rmp) * gears[gear - 1] * FinalDrive * efficiency / 0.4f;
    }
}
