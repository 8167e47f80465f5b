/*
 * Shows a stat as a row of cells, activating the first min(stat, Cells.Count) and hiding the rest.
 * A stat of 3 with 5 cells lights cells 0–2, and zero or a negative stat hides all of them.
 */
using System.Collections.Generic;
using UnityEngine;

    public class BikeStatsBar : MonoBehaviour
    {
        public List<GameObject> Cells = new List<GameObject>();

        public void SetStat(int stat)
        {
            int value = stat;
            if (stat > Cells.Count)
            {
                value = Cells.Count;
            }

            for (var i = 0; i < Cells.Count; i++)
            {
                if (i < value)
                {
                    Cells[i].SetActive(true);
                }
                else
                {
                    Cells[i].SetActive(false);
                }
            }
        }
    }
