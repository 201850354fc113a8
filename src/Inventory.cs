/*
 * Keeps the player's pancakes, candies and buns as three fixed-size ring buffers in a lazily
 * created singleton stored as XML. Instance loads the file on first use or starts empty, and every
 * Add and Get call writes the whole inventory back. Add methods advance a buffer's last index and
 * store the new item there. Get methods turn the newest items into PlateItem objects carrying an
 * InventoryItem and walk the index backwards, so items leave newest first.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Inventory {
    public const int MaxNrofPancakes = 20;
    public const int MaxNrofCandies = 50;
    public const int MaxNrofBuns = 50;
    private static string PLAYERPREFS_KEY = "INVENTORYSAVESTRING";

    private static Inventory inventory;

    /// <summary>
    /// Each ring buffer works the same way: the last index marks the newest entry, and the count is
    /// capped at the array size.
    /// </summary>
    public PancakeData[] pancakes;
    public int lastPancakeIndex;
    public int nrofPancakes;

    public CandyData[] candies;
    public int lastCandyIndex;
    public int nrofCandies;

    public BunData[] buns;
    public int lastBunIndex;
    public int nrofBuns;

    private Inventory() {}

    /// <summary>
    /// The first access loads from disk, and later accesses return the same object.
    /// </summary>
    public static Inventory Instance {
        get {
            if (inventory == null) {
                LoadInventory();
            }
            return inventory;
        }
    }

    private void Init() {
        pancakes = new PancakeData[MaxNrofPancakes];
        lastPancakeIndex = 0;
        nrofPancakes = 0;

        candies = new CandyData[MaxNrofCandies];
        lastCandyIndex = 0;
        nrofCandies = 0;

        buns = new BunData[MaxNrofBuns];
        lastBunIndex = 0;
        nrofBuns = 0;
    }



    static void LoadInventory() {

        // The save file is in persistentDataPath on Android and in dataPath elsewhere.
        // SaveInventory uses the same rule, so both must change together.
        string path = Application.dataPath; // used when in editor or webplayer
        if (Application.platform == RuntimePlatform.Android) {
            path = Application.persistentDataPath;
        }
        string filepathfilename = path + "/inventory_savefile.xml";

        // A missing file gives a fresh empty inventory, which is not written until the first save.
        if (File.Exists(filepathfilename)) {
            XmlSerializer xmlSer = new XmlSerializer(typeof(Inventory));
            TextReader textRead = new StreamReader(filepathfilename);
            try {
                XmlTextReader xmlTextRead = new XmlTextReader (textRead);
                // With no resolver, the reader does not fetch external entities or DTDs referenced
                // by the file.
                xmlTextRead.XmlResolver = null;
                inventory = (Inventory)xmlSer.Deserialize(xmlTextRead);
            } finally {
                textRead.Close();
            }
        } else {
            inventory = new Inventory();
            inventory.Init();
        }
    }

    /// <summary>
    /// Resets all three buffers and overwrites the save file.
    /// </summary>
    public void ClearInventory() {
        Init();
        SaveInventory();
    }
	
    public void SaveInventory() {
        string path = Application.dataPath; // used when in editor or webplayer
        if (Application.platform == RuntimePlatform.Android) {
            path = Application.persistentDataPath;
        }
        string filepathfilename = path + "/inventory_savefile.xml";

        XmlSerializer xmlSer = new XmlSerializer (typeof(Inventory));
        TextWriter textWrite = new StreamWriter (filepathfilename);
        // Serializes the static singleton, which is this object whenever it was obtained through
        // Instance.
        xmlSer.Serialize (textWrite, inventory);
        textWrite.Close();
    }
    /// <summary>
    /// Once the count reaches MaxNrofCandies the newest candy overwrites the oldest slot.
    /// </summary>
    public void AddCandy(int candyID)
    {
        // The index moves before the write. From a fresh inventory (index 0), the first candy
        // lands in slot 1 and the 50th in slot 0.
        nrofCandies++;
        if (nrofCandies > MaxNrofCandies) {
            nrofCandies = MaxNrofCandies;
        }
        lastCandyIndex++;
        if (lastCandyIndex == MaxNrofCandies) {
            lastCandyIndex = 0;
        }		
        candies[lastCandyIndex] = new CandyData (candyID);
        SaveInventory ();
    }

    public GameObject[] GetCandies(int amount) {
        if (amount <= 0) {
            return new GameObject[0];
        }

        // Asking for more than is held returns only what is held. With none held the result is
        // empty, but the file is still saved.
        if (amount > nrofCandies) {
            amount = nrofCandies;
        }

        GameObject[] candyObjects = new GameObject[amount];

        GameObject plateItem = (GameObject)Resources.Load("PlateItem");

        exSprite sprite;
        InventoryItem invItem;
        for (int i=0; i<amount; i++) {
            candyObjects[i] = (GameObject)GameObject.Instantiate(plateItem);
            sprite = candyObjects[i].GetComponent<exSprite>();
            // Uses the atlas entry "Candy" plus candyType; type 3 selects "Candy3".
            sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("Candy"+candies[lastCandyIndex].candyType), false);
            invItem = candyObjects[i].AddComponent<InventoryItem>();
            invItem.type = InventoryItemType.Candy;
            invItem.data = candies[lastCandyIndex];
			
            // Walks backwards, wrapping from 0 to 49, so candies come out newest first. With
            // candies in slots 1, 2 and 3, GetCandies(2) returns slots 3 and 2 and leaves index 1
            // and a count of 1.
            lastCandyIndex--;
            if (lastCandyIndex < 0) {
                lastCandyIndex = MaxNrofCandies-1;
            }		
        }

        nrofCandies -= amount;
        SaveInventory();

        return candyObjects;
    }

    public GameObject[] GetPancakes(int amount) {
        if (amount <= 0) {
            return new GameObject[0];
        }

        if (amount > nrofPancakes) {
            amount = nrofPancakes;
        }

        GameObject[] pancakeObjects = new GameObject[amount];

        GameObject plateItem = (GameObject)Resources.Load("PlateItem");

        exSprite sprite;
        InventoryItem invItem;
        for (int i=0; i<amount; i++) {
            pancakeObjects[i] = (GameObject)GameObject.Instantiate(plateItem);
            sprite = pancakeObjects[i].GetComponent<exSprite>();
            MonoBehaviour.print("Frylevel: "+pancakes[lastPancakeIndex].fryLevel);
            // Plain pancakes use "Pancake" plus fryLevel, and creamed ones use "PancakeCream" plus
            // fryLevel. A creamed pancake with fryLevel 2 gives "PancakeCream2".
            if (pancakes[lastPancakeIndex].creamyness == 0) {
                sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("Pancake"+pancakes[lastPancakeIndex].fryLevel), false);
            } else {
                sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("PancakeCream"+pancakes[lastPancakeIndex].fryLevel), false);
            }
            invItem = pancakeObjects[i].AddComponent<InventoryItem>();
            invItem.type = InventoryItemType.Pancake;
            invItem.data = pancakes[lastPancakeIndex];
			
            lastPancakeIndex--;
            if (lastPancakeIndex < 0) {
                lastPancakeIndex = MaxNrofPancakes-1;
            }		
        }

        nrofPancakes -= amount;
        SaveInventory();

        return pancakeObjects;
    }


    public void AddPancake(PancakeData pancakeData) {
        nrofPancakes++;
        if (nrofPancakes > MaxNrofPancakes) {
            nrofPancakes = MaxNrofPancakes;
        }
        // Follows the same ring rule as candies with a size of 20: the first pancake goes to slot
        // 1 and the 20th to slot 0.
        lastPancakeIndex++;
        if (lastPancakeIndex == MaxNrofPancakes) {
            lastPancakeIndex = 0;
        }		
        pancakes[lastPancakeIndex] = pancakeData;
        SaveInventory();
    }	

    public GameObject[] GetBuns(int amount) {
        if (amount <= 0) {
            return new GameObject[0];
        }

        if (amount > nrofBuns) {
            amount = nrofBuns;
        }

        GameObject[] bunObjects = new GameObject[amount];

        GameObject plateItem = (GameObject)Resources.Load("PlateItem");

        exSprite sprite;
        InventoryItem invItem;
        for (int i=0; i<amount; i++) {
            bunObjects[i] = (GameObject)GameObject.Instantiate(plateItem);
            // Buns keep the PlateItem prefab's sprite; only the item data is attached.
            sprite = bunObjects[i].GetComponent<exSprite>();
            invItem = bunObjects[i].AddComponent<InventoryItem>();
            invItem.type = InventoryItemType.Bun;
            invItem.data = buns[lastBunIndex];
			
            lastBunIndex--;
            if (lastBunIndex < 0) {
                lastBunIndex = MaxNrofBuns-1;
            }		
        }

        nrofBuns -= amount;
        SaveInventory();

        return bunObjects;

    }

    public void AddBun(BunData bunData) {
        nrofBuns++;
        if (nrofBuns > MaxNrofBuns) {
            nrofBuns = MaxNrofBuns;
        }
        lastBunIndex++;
        if (lastBunIndex == MaxNrofBuns) {
            lastBunIndex = 0;
        }		
        buns[lastBunIndex] = bunData;
        SaveInventory();
    }


}

/// <summary>
/// Attached to each plate object so later code can tell what the object holds and read its record.
/// </summary>
public class InventoryItem: MonoBehaviour
{
    public InventoryItemType type;
    public InventoryItemData data;
}

/// <summary>
/// An empty base, so InventoryItem.data can hold any of the three record types.
/// </summary>
public class InventoryItemData
{

}

public class PancakeData: InventoryItemData
{
    /// <summary>
    /// The default for all three color fields. As a private field it is not written to the XML.
    /// </summary>
    private Color baseColor = new Color(1f, 224f/255, 132f/255);
	
    public Color color1;
    public Color color2;
    public Color color3;
    public int fryLevel;
    public int creamyness;
	
    public PancakeData () {
        fryLevel = 0;
        creamyness = 0;

        color1 = color2 = color3 = baseColor;
    }
}

public class BunData: InventoryItemData
{
    public int sugar;
    public int pepper;
}

public class CandyData: InventoryItemData
{
    public int candyType;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to read the save file.
    /// </summary>
    public CandyData ()
    {
    }

    public CandyData (int type)
    {
        candyType = type;
    }
}
