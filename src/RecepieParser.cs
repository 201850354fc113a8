/*
 * Converts a recipe string of "Name=amount" pairs separated by colons into a Consumable whose
 * taste totals (sweet, salty, spicy, vegetable, fruits, discusting, extreme) are summed per
 * ingredient. CalculatePercentages is then called on the result.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

// This class parses a recipe and turns it into a consumable
public class RecepieParser 
{
    // Returns a consumable parsed from a raw recipe
    public static Consumable RetrieveValuesFromRecepie(string recepie)
    {
        // A trailing colon would leave an empty last part after Split, and that part has no
        // value[1] to read.
        if (recepie.EndsWith(":"))
        {
            recepie = recepie.Substring(0, recepie.Length - 1);
        }
        string[] parts = recepie.Split(':');
        Consumable cons = new Consumable();

        for (int i = 0; i < parts.Length; i++)
        {
            // Each part must hold one '=' and an integer. A part without '=' (an empty input
            // string, for example) fails on value[1], and a non-numeric amount makes
            // Convert.ToInt32 throw.
            string[] value = parts[i].Split('=');
            int amount = Convert.ToInt32(value[1]);
            switch (value[0])
            {
                case "Ink":
                    cons.discusting += amount;
                    break;
                case "Carrot":
                    cons.vegetable += amount;
                    break;
                case "Cucumber":
                    cons.vegetable += amount;
                    break;
                case "Salt":
                    cons.salty += amount;
                    break;
                case "Paint":
                    cons.discusting += amount;
                    break;
                case "Sugar":
                    cons.sweet += amount;
                    break;
                case "Chili":
                    cons.spicy += amount;
                    break;
                // Froglegs counts fully toward two totals at once.
                case "Froglegs":
                    cons.discusting += amount;
                    cons.extreme += amount;
                    break;
                case "Mustard":
                    // The half is integer division and is added only for positive amounts.
                    // Mustard=5 adds 2 to discusting and 5 to vegetable.
                    if (amount > 0) cons.discusting += (int)(amount / 2);
                    cons.vegetable += amount;
                    break;
                case "Jam":
                    cons.sweet += amount;
                    break;
                // Nails sets a flag as well as adding to extreme. The flag stays true even when
                // the amount is zero.
                case "Nails":
                    cons.hasNails = true;
                    cons.extreme += amount;
                    break;
                case "Sprinkles":
                    cons.sweet += amount;
                    break;
                case "Gunpowder":
                    cons.extreme += amount;
                    break;
                // Egg, Milk and Flour are recognised but change nothing, so they do not trigger
                // the warning below.
                case "Egg":
                    break;
                case "Glue":
                    cons.discusting += amount;
                    break;
                case "Onion":
                    cons.vegetable += amount;
                    break;
                case "Cacao":
                    cons.sweet += amount;
                    break;
                case "Flower":
                    cons.vegetable += amount;
                    break;
                case "Milk":
                    break;
                case "Flour":
                    break;
                case "Banana":
                    // Example: Banana=3 adds 3/2 = 1 to sweet and 3 to fruits.
                    if (amount > 0) cons.sweet += (int)(amount / 2);
                    cons.fruits += amount;
                    break;
                case "Flowers":
                    cons.vegetable += amount;
                    break;
                case "Almonds":
                    cons.sweet += amount;
                    break;
                case "Fruit":
                    if (amount > 0) cons.sweet += (int)(amount / 2);
                    cons.fruits += amount;
                    break;
                case "Raisins":
                    if (amount > 0) cons.sweet += (int)(amount / 2);
                    cons.fruits += amount;
                    break;
                // An unknown ingredient is logged and skipped; parsing continues with the next
                // part.
                default:
                    Debug.LogWarning("Zenvotia: Ingredient is not affecting the outcome of character reaction: " + value[0]);
                    break;
            }
        }

        // Percentages are derived only after all parts have been summed.
        cons.CalculatePercentages();

        return cons;
    }

  
}
