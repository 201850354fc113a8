/*
 * Turns named sound constants into Unity audio clips. Most constants are full Resources paths
 * under "UnlocalizedSounds/", with one folder per speaker, and GetGuttural loads them with
 * Resources.Load. The PIPPI_ constants hold bare keys with no folder, and GetGuttural spots their
 * "PIPPI_" text and hands them to Localizer.GetGutturalSound, so one call site serves both kinds.
 * The PATH_ constants are folder prefixes ending in "/". Appending a file name to one gives a key
 * in the same form as the full-path constants. Nothing keeps state: every member is a constant or
 * the static method.
 */
using System;
using System.Linq;
using UnityEngine;


/// <summary>
/// Holds no instance data, so callers use its constants and GetGuttural without creating an object.
/// </summary>
public class Guttural
{
    /// <summary>
    /// Each ANNIKA_ value is a path relative to a Unity Resources folder, with no file extension,
    /// which is the form Resources.Load expects. The _0, _1 suffixes separate variants of one
    /// sound. A constant whose path has no clip behind it makes GetGuttural log an error and return
    /// null.
    /// </summary>
    public const string ANNIKA_AAAH = "UnlocalizedSounds/Annika/Aaah";
    public const string ANNIKA_AHA = "UnlocalizedSounds/Annika/Aha";
    public const string ANNIKA_FLAMT_0 = "UnlocalizedSounds/Annika/Flamt_0";
    public const string ANNIKA_FLAMT_1 = "UnlocalizedSounds/Annika/Flamt_1";
    public const string ANNIKA_FNISS_0 = "UnlocalizedSounds/Annika/Fniss_0";
    public const string ANNIKA_FNISS_1 = "UnlocalizedSounds/Annika/Fniss_1";
    public const string ANNIKA_FNISS_2 = "UnlocalizedSounds/Annika/Fniss_2";
    public const string ANNIKA_FNISS_3 = "UnlocalizedSounds/Annika/Fniss_3";
    public const string ANNIKA_FNITTER = "UnlocalizedSounds/Annika/Fnitter";
    public const string ANNIKA_GASP_0 = "UnlocalizedSounds/Annika/Gasp_0";
    public const string ANNIKA_GASP_1 = "UnlocalizedSounds/Annika/Gasp_1";
    public const string ANNIKA_GASP_2 = "UnlocalizedSounds/Annika/Gasp_2";
    public const string ANNIKA_HAHA = "UnlocalizedSounds/Annika/Haha";
    public const string ANNIKA_JA_0 = "UnlocalizedSounds/Annika/Ja_0";
    public const string ANNIKA_JA_1 = "UnlocalizedSounds/Annika/Ja_1";
    public const string ANNIKA_OJ = "UnlocalizedSounds/Annika/Oj";
    public const string ANNIKA_OOOH_0 = "UnlocalizedSounds/Annika/Oooh_0";
    public const string ANNIKA_OOOH_1 = "UnlocalizedSounds/Annika/Oooh_1";
    public const string ANNIKA_SKRATT_0 = "UnlocalizedSounds/Annika/Skratt_0";
    public const string ANNIKA_SKRATT_1 = "UnlocalizedSounds/Annika/Skratt_1";
    public const string ANNIKA_SKRATT_2 = "UnlocalizedSounds/Annika/Skratt_2";
    public const string ANNIKA_SMASK_0 = "UnlocalizedSounds/Annika/Smask_0";
    public const string ANNIKA_SMASK_1 = "UnlocalizedSounds/Annika/Smask_1";
    public const string ANNIKA_SMASK_2 = "UnlocalizedSounds/Annika/Smask_2";
    public const string ANNIKA_SMASK_3 = "UnlocalizedSounds/Annika/Smask_3";
    public const string ANNIKA_SMASK_4 = "UnlocalizedSounds/Annika/Smask_4";
    public const string ANNIKA_SMASK_5 = "UnlocalizedSounds/Annika/Smask_5";
    public const string ANNIKA_SMASK_6 = "UnlocalizedSounds/Annika/Smask_6";
    public const string ANNIKA_SMASK_7 = "UnlocalizedSounds/Annika/Smask_7";
    public const string ANNIKA_SMASK_FEL_0 = "UnlocalizedSounds/Annika/Smask_Fel_0";
    public const string ANNIKA_SMASK_FEL_1 = "UnlocalizedSounds/Annika/Smask_Fel_1";
    public const string ANNIKA_SMASK_FEL_2 = "UnlocalizedSounds/Annika/Smask_Fel_2";
    public const string ANNIKA_SMASK_FEL_3 = "UnlocalizedSounds/Annika/Smask_Fel_3";
    public const string ANNIKA_SMASK_FEL_4 = "UnlocalizedSounds/Annika/Smask_Fel_4";
    public const string ANNIKA_SNARK_0 = "UnlocalizedSounds/Annika/Snark_0";
    public const string ANNIKA_SNARK_1 = "UnlocalizedSounds/Annika/Snark_1";
    public const string ANNIKA_SNARK_2 = "UnlocalizedSounds/Annika/Snark_2";
    public const string ANNIKA_SNARK_3 = "UnlocalizedSounds/Annika/Snark_3";
    public const string ANNIKA_SNARK_4 = "UnlocalizedSounds/Annika/Snark_4";
    public const string ANNIKA_WOW_0 = "UnlocalizedSounds/Annika/Wow_0";
    public const string ANNIKA_WOW_1 = "UnlocalizedSounds/Annika/Wow_1";
    /// <summary>
    /// TOMMY_ values use the same Resources path form under the Tommy folder. GetGuttural only ever
    /// sees the string value, so the text after the last slash decides which clip loads, not the
    /// constant's name.
    /// </summary>
    public const string TOMMY_AAH = "UnlocalizedSounds/Tommy/Aah";
    public const string TOMMY_AHA = "UnlocalizedSounds/Tommy/Aha";
    public const string TOMMY_GASP_0 = "UnlocalizedSounds/Tommy/Gasp_0";
    public const string TOMMY_GASP_1 = "UnlocalizedSounds/Tommy/Gasp_1";
    public const string TOMMY_GASP_2 = "UnlocalizedSounds/Tommy/Gasp_2";
    public const string TOMMY_HAHA = "UnlocalizedSounds/Tommy/Haa";
    public const string TOMMY_HUH_0 = "UnlocalizedSounds/Tommy/Huh_0";
    public const string TOMMY_HUH_1 = "UnlocalizedSounds/Tommy/Huh_1";
    public const string TOMMY_OOOH = "UnlocalizedSounds/Tommy/Oooh";
    public const string TOMMY_SKRATT_0 = "UnlocalizedSounds/Tommy/Skratt_0";
    public const string TOMMY_SKRATT_1 = "UnlocalizedSounds/Tommy/Skratt_1";
    public const string TOMMY_SKRATT_2 = "UnlocalizedSounds/Tommy/Skratt_2";
    public const string TOMMY_SKRATT_3 = "UnlocalizedSounds/Tommy/Skratt_3";
    public const string TOMMY_SKRATT_4 = "UnlocalizedSounds/Tommy/Skratt_4";
    public const string TOMMY_SMASK_0 = "UnlocalizedSounds/Tommy/Smask_0";
    public const string TOMMY_SMASK_1 = "UnlocalizedSounds/Tommy/Smask_1";
    public const string TOMMY_SMASK_2 = "UnlocalizedSounds/Tommy/Smask_2";
    public const string TOMMY_SMASK_3 = "UnlocalizedSounds/Tommy/Smask_3";
    public const string TOMMY_SMASK_4 = "UnlocalizedSounds/Tommy/Smask_4";
    public const string TOMMY_SMASK_FEL_0 = "UnlocalizedSounds/Tommy/Smask_Fel_0";
    public const string TOMMY_SMASK_FEL_1 = "UnlocalizedSounds/Tommy/Smask_Fel_1";
    public const string TOMMY_SMASK_FEL_2 = "UnlocalizedSounds/Tommy/Smask_Fel_2";
    public const string TOMMY_WOW_0 = "UnlocalizedSounds/Tommy/Wow_0";
    public const string TOMMY_WOW_1 = "UnlocalizedSounds/Tommy/Wow_1";
    public const string TOMMY_WOW_2 = "UnlocalizedSounds/Tommy/Wow_2";
    public const string TOMMY_WOW_3 = "UnlocalizedSounds/Tommy/Wow_4";
    /// <summary>
    /// PIPPI_ values carry no folder. The "PIPPI_" text inside each value is what sends it to
    /// Localizer.GetGutturalSound instead of Resources.Load. A value without that text would be
    /// loaded by Resources.Load as a bare name at the Resources root.
    /// </summary>
    public const string PIPPI_AHA = "PIPPI_Aha";
    public const string PIPPI_GASP_0 = "PIPPI_Gasp_0";
    public const string PIPPI_GASP_1 = "PIPPI_Gasp_1";
    public const string PIPPI_GASP_2 = "PIPPI_Gasp_2";
    public const string PIPPI_HAHAA_0 = "PIPPI_hahaa_0";
    public const string PIPPI_HAHAA_1 = "PIPPI_hahaa_1";
    public const string PIPPI_HURRA_0 = "PIPPI_Hurra_0";
    public const string PIPPI_HURRA_1 = "PIPPI_Hurra_1";
    public const string PIPPI_JIPPIE = "PIPPI_Jippie";
    public const string PIPPI_SMASK_0 = "PIPPI_Smask_0";
    public const string PIPPI_SMASK_1 = "PIPPI_Smask_1";
    public const string PIPPI_SMASK_2 = "PIPPI_Smask_2";
    public const string PIPPI_SMASK_3 = "PIPPI_Smask_3";
    public const string PIPPI_SMASK_4 = "PIPPI_Smask_4";
    public const string PIPPI_SMASK_5 = "PIPPI_Smask_5";
    public const string PIPPI_SMASK_FEL_0 = "PIPPI_Smask_Fel_0";
    public const string PIPPI_SMASK_FEL_1 = "PIPPI_Smask_Fel_1";
    public const string PIPPI_SMASK_FEL_2 = "PIPPI_Smask_Fel_2";
    public const string PIPPI_SMASK_FEL_3 = "PIPPI_Smask_Fel_3";
    public const string PIPPI_SMASK_FEL_4 = "PIPPI_Smask_Fel_4";
    public const string PIPPI_SNARK_0 = "PIPPI_Snark_0";
    public const string PIPPI_SNARK_1 = "PIPPI_Snark_1";
    public const string PIPPI_SNARK_2 = "PIPPI_Snark_2";
    public const string PIPPI_SNARK_LONG = "PIPPI_Snark_long";
    public const string PIPPI_TJOHOO = "PIPPI_Tjohoo";
    public const string PIPPI_WOW = "PIPPI_Wow";
    public const string PIPPI_OW_1 = "PIPPI_Aou_1";
    public const string PIPPI_OW_2 = "PIPPI_Aou_2";
    public const string PIPPI_OW_3 = "PIPPI_Aou_3";
    public const string PIPPI_OW_4 = "PIPPI_Aou_4";
    public const string PIPPI_OW_5 = "PIPPI_Aou_5";
    public const string PIPPI_OW_6 = "PIPPI_Aou_6";
    public const string PIPPI_MUMS_1 = "PIPPI_Mums_1";
    public const string PIPPI_MUMS_2 = "PIPPI_Mums_2";
    public const string PIPPI_MUMS_3 = "PIPPI_Mums_3";
    public const string PIPPI_MUMS_4 = "PIPPI_Mums_4";
    public const string PIPPI_FNISS_1 = "PIPPI_Fniss_1";
    public const string PIPPI_FNISS_2 = "PIPPI_Fniss_2";
    public const string PIPPI_FNISS_3 = "PIPPI_Fniss_3";
    public const string PIPPI_FNISS_4 = "PIPPI_Fniss_4";
    public const string PIPPI_FNISS_5 = "PIPPI_Fniss_5";
    public const string PIPPI_FNISS_6 = "PIPPI_Fniss_6";
    /// <summary>
    /// Numbering differs between groups here: Chockad starts at _1, while Svimmar and Tjatar start
    /// at _0. The number is part of the resource path, so code that builds these keys from an index
    /// has to follow each group's own start.
    /// </summary>
    public const string PRUSSILUSKAN_CHOCKAD_1 = "UnlocalizedSounds/Prussiluskan/Chockad_1";
    public const string PRUSSILUSKAN_CHOCKAD_2 = "UnlocalizedSounds/Prussiluskan/Chockad_2";
    public const string PRUSSILUSKAN_CHOCKAD_3 = "UnlocalizedSounds/Prussiluskan/Chockad_3";
    public const string PRUSSILUSKAN_CHOCKAD_4 = "UnlocalizedSounds/Prussiluskan/Chockad_4";
    public const string PRUSSILUSKAN_CHOCKAD_5 = "UnlocalizedSounds/Prussiluskan/Chockad_5";
    public const string PRUSSILUSKAN_SVIMMAR_0 = "UnlocalizedSounds/Prussiluskan/Svimmar_0";
    public const string PRUSSILUSKAN_SVIMMAR_1 = "UnlocalizedSounds/Prussiluskan/Svimmar_1";
    public const string PRUSSILUSKAN_SVIMMAR_2 = "UnlocalizedSounds/Prussiluskan/Svimmar_2";
    public const string PRUSSILUSKAN_SVIMMAR_3 = "UnlocalizedSounds/Prussiluskan/Svimmar_3";
    public const string PRUSSILUSKAN_SVIMMAR_4 = "UnlocalizedSounds/Prussiluskan/Svimmar_4";
    public const string PRUSSILUSKAN_TJATAR_0 = "UnlocalizedSounds/Prussiluskan/Tjatar_0";
    public const string PRUSSILUSKAN_TJATAR_1 = "UnlocalizedSounds/Prussiluskan/Tjatar_1";
    public const string PRUSSILUSKAN_TJATAR_2 = "UnlocalizedSounds/Prussiluskan/Tjatar_2";
    public const string PRUSSILUSKAN_TJATAR_3 = "UnlocalizedSounds/Prussiluskan/Tjatar_3";
    public const string PRUSSILUSKAN_TJATAR_4 = "UnlocalizedSounds/Prussiluskan/Tjatar_4";
    public const string SAILORS_1 = "UnlocalizedSounds/Sailors/Sailors_1";
    public const string SAILORS_2 = "UnlocalizedSounds/Sailors/Sailors_2";
    public const string SAILORS_3 = "UnlocalizedSounds/Sailors/Sailors_3";
    public const string SAILORS_4 = "UnlocalizedSounds/Sailors/Sailors_4";
    public const string SAILORS_5 = "UnlocalizedSounds/Sailors/Sailors_5";
    public const string SAILORS_6 = "UnlocalizedSounds/Sailors/Sailors_6";
    /// <summary>
    /// GALNA_TJUREN has no speaker sub-folder. Its clip sits directly under "UnlocalizedSounds/",
    /// the same place the PATH_GENERAL prefix points to.
    /// </summary>
    public const string GALNA_TJUREN = "UnlocalizedSounds/GalnaTjuren";
    /// <summary>
    /// The STARKE_ADOLF_, TJUV_ and POLIS_ groups number from 1 with no separator before the digit,
    /// as in "SAouff1". A key built as prefix plus number must therefore leave out the underscore
    /// that the ANNIKA_ and TOMMY_ groups use.
    /// </summary>
    public const string STARKE_ADOLF_1 = "UnlocalizedSounds/StarkeAdolf/SAouff1";
    public const string STARKE_ADOLF_2 = "UnlocalizedSounds/StarkeAdolf/SAouff2";
    public const string STARKE_ADOLF_3 = "UnlocalizedSounds/StarkeAdolf/SAouff3";
    public const string STARKE_ADOLF_4 = "UnlocalizedSounds/StarkeAdolf/SAouff4";
    public const string STARKE_ADOLF_5 = "UnlocalizedSounds/StarkeAdolf/SAouff5";
    public const string STARKE_ADOLF_6 = "UnlocalizedSounds/StarkeAdolf/SAouff6";
    public const string STARKE_ADOLF_7 = "UnlocalizedSounds/StarkeAdolf/SAouff7";
    public const string TJUV_1 = "UnlocalizedSounds/Tjuv/Tjuv1";
    public const string TJUV_2 = "UnlocalizedSounds/Tjuv/Tjuv2";
    public const string TJUV_3 = "UnlocalizedSounds/Tjuv/Tjuv3";
    public const string TJUV_4 = "UnlocalizedSounds/Tjuv/Tjuv4";
    public const string TJUV_5 = "UnlocalizedSounds/Tjuv/Tjuv5";
    public const string TJUV_6 = "UnlocalizedSounds/Tjuv/Tjuv6";
    public const string TJUV_7 = "UnlocalizedSounds/Tjuv/Tjuv7";
    public const string POLIS_1 = "UnlocalizedSounds/Polis/Polisouff1";
    public const string POLIS_2 = "UnlocalizedSounds/Polis/Polisouff2";
    public const string POLIS_3 = "UnlocalizedSounds/Polis/Polisouff3";
    public const string POLIS_4 = "UnlocalizedSounds/Polis/Polisouff4";
    public const string POLIS_5 = "UnlocalizedSounds/Polis/Polisouff5";
    public const string POLIS_6 = "UnlocalizedSounds/Polis/Polisouff6";
    /// <summary>
    /// LILLAG_ mixes numbered clips with named ones. The file name in LILLAG_WINDOW_SPECIAL
    /// contains parentheses, and these are matched literally as part of the asset name.
    /// </summary>
    public const string LILLAG_1 = "UnlocalizedSounds/LillaG/LG1";
    public const string LILLAG_2 = "UnlocalizedSounds/LillaG/LG2";
    public const string LILLAG_3 = "UnlocalizedSounds/LillaG/LG3";
    public const string LILLAG_4 = "UnlocalizedSounds/LillaG/LG4";
    public const string LILLAG_5 = "UnlocalizedSounds/LillaG/LG5";
    public const string LILLAG_DRICK_1 = "UnlocalizedSounds/LillaG/LGdrick1";
    public const string LILLAG_DRICK_2 = "UnlocalizedSounds/LillaG/LGdrick2";
    public const string LILLAG_DRICK_3 = "UnlocalizedSounds/LillaG/LGdrick3";
    public const string LILLAG_WINDOW = "UnlocalizedSounds/LillaG/LGifonstret";
    public const string LILLAG_WINDOW_SPECIAL = "UnlocalizedSounds/LillaG/LGifonstret(grym)";
    public const string LILLAG_SWALLOW = "UnlocalizedSounds/LillaG/LGsvalj";
    /// <summary>
    /// HN1 to HN6 have no separator before the digit, while the HN_sleep_ files do, so these two
    /// sets cannot be built with one naming pattern.
    /// </summary>
    public const string HERRN_1 = "UnlocalizedSounds/HerrN/HN1";
    public const string HERRN_2 = "UnlocalizedSounds/HerrN/HN2";
    public const string HERRN_3 = "UnlocalizedSounds/HerrN/HN3";
    public const string HERRN_4 = "UnlocalizedSounds/HerrN/HN4";
    public const string HERRN_5 = "UnlocalizedSounds/HerrN/HN5";
    public const string HERRN_6 = "UnlocalizedSounds/HerrN/HN6";
    public const string HERRN_SLEEP_1 = "UnlocalizedSounds/HerrN/HN_sleep_1";
    public const string HERRN_SLEEP_2 = "UnlocalizedSounds/HerrN/HN_sleep_2";
    public const string HERRN_SLEEP_3 = "UnlocalizedSounds/HerrN/HN_sleep_3";
    public const string HERRN_SLEEP_4 = "UnlocalizedSounds/HerrN/HN_sleep_4";
    public const string HERRN_SAD_1 = "UnlocalizedSounds/HerrN/HNBesviken";
    public const string HERRN_SAD_2 = "UnlocalizedSounds/HerrN/HNBesviken2";

    /// <summary>
    /// Example: PATH_ANNIKA + "Aha" gives "UnlocalizedSounds/Annika/Aha", which equals ANNIKA_AHA.
    /// PATH_PIPPI holds "Pippi/" in mixed case, and the case-sensitive check in GetGuttural does
    /// not treat that as "PIPPI_". A key built from it therefore goes through Resources.Load, not
    /// Localizer.
    /// </summary>
    public const string PATH_ANNIKA = "UnlocalizedSounds/Annika/";
    public const string PATH_TOMMY = "UnlocalizedSounds/Tommy/";
    public const string PATH_PIPPI = "UnlocalizedSounds/Pippi/";
    public const string PATH_PRUSSILUSKAN = "UnlocalizedSounds/Prussiluskan/";
    public const string PATH_SAILORS = "UnlocalizedSounds/Sailors/";
    public const string PATH_GENERAL = "UnlocalizedSounds/";
    public const string PATH_STARKEADOLF = "UnlocalizedSounds/StarkeAdolf/";
    public const string PATH_TJUV = "UnlocalizedSounds/Tjuv/";
    public const string PATH_POLIS = "UnlocalizedSounds/Polis/";
    public const string PATH_LILLAG = "UnlocalizedSounds/LillaG/";
    public const string PATH_HERRN = "UnlocalizedSounds/HerrN/";


    /// <summary>
    /// Chooses the source only by whether _key contains "PIPPI_", then returns that source's clip
    /// or null. A null _key throws NullReferenceException at the Contains call before anything
    /// loads.
    /// </summary>
    public static AudioClip GetGuttural(string _key, bool localized = false)
    {
        // string.Contains compares ordinally and case-sensitively, and it matches anywhere in the
        // string. So PIPPI_WOW ("PIPPI_Wow") goes to Localizer, ANNIKA_AHA falls through to
        // Resources.Load, and a lower-case "pippi_wow" also falls through.
        if (_key.Contains ("PIPPI_"))
        {
            // Localizer's result is returned as-is. It skips the null check and error log below,
            // so a missing clip on this route is not reported here.
            return Localizer.GetGutturalSound(_key);
        }

        // Resources.Load returns null when no asset exists at the path, and the explicit cast lets
        // that null through. If the asset at the path is some other type, such as a texture, the
        // cast throws InvalidCastException instead.
        AudioClip soundFile = (AudioClip)Resources.Load(_key);
        
        // This comparison uses Unity's overloaded equality, so a destroyed clip also counts as
        // null. Logging does not stop the method: it still returns null, and callers have to
        // handle that.
        if (soundFile == null) 
        {
            Debug.LogError("Sound.GetGuttoral(): SoundFile is NULL! key: " + _key);
        }
        
        // Non-null only when a clip was found, and null after the error above has been logged.
        return soundFile;
    }
}
