/*
 * Keeps the decorations placed on the tree between visits by writing them to an XML file and
 * rebuilding them from it. Awake publishes the tree's transform in a static field, which Follow
 * uses as the parent for dropped decorations, and picks the data folder. Start loads the file. In
 * the decorating scene, Start also hooks the back button so that leaving saves the tree, the
 * shared z layer and a date stamp. In two other scenes the same tree is shown scaled and moved.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

public class ChristmasObj {

}

public class ChristmasTree : MonoBehaviour {

	public GameObject emptyDecorationPrefab;
	private string path;

    /// <summary>
    /// Static so that Follow can parent dropped decorations without holding a reference; the last
    /// tree to run Awake is the one stored.
    /// </summary>
    public static Transform treeTransform;

    private GameObject backButton;

    void Awake() {
        treeTransform = transform;

        path = Application.dataPath; // used when in editor or webplayer
        print(path);

        backButton = GameObject.Find("GameBackButton");
    }

	void Start () {
		// Scaling happens before LoadTree, so the loaded decorations copy the already reduced
		// scale.
		if(Application.loadedLevelName == "Room4_Dining" || Application.loadedLevelName == "TeaParty") {
			ScaleAndPositionForLivingRoom();
		}
		
		LoadTree();

		if(Application.loadedLevelName == "ChristmasTree") {
			InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
            Camera.main.GetComponent<CT_PippiSpeeches>().PlayIntroSpeech();
		}
	}

    public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
        if(triggeringObject == backButton && eventType == MouseEventType.IsClicked) {
            SaveTree();
            PlayerPrefs.SetInt("LastChristmas", Settings.GetTodaysDateStamp());

			// Unhooking after the save means later back-button clicks in this scene no longer
			// reach this handler.
			InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
        }
    }

	public void SaveTree() {
		// On iPhone the file goes to the persistent data folder, elsewhere to the data folder set in Awake.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			path = Application.persistentDataPath;
		} 
		
		string decorationsFile = path + "/decorations_savefile.xml";

        // Saving the z layer lets new decorations keep stacking in front of the loaded ones after
        // the next load.
        PlayerPrefs.SetFloat("VV_ChristmasTree_ZLayer", DecorationBox.GetCurrentZLayer());

		// Only Decoration components under the tree are saved; Follow parents a decoration to the
		// tree only when it is dropped on it.
		Decoration[] decorations = GetComponentsInChildren<Decoration>();
		
		XmlSerializer serializer = new XmlSerializer(typeof(DecorationData[]));
		TextWriter textWriter = new StreamWriter(decorationsFile);
		
		DecorationData[] datas = new DecorationData[decorations.Length];
		for(int i = 0; i < datas.Length; i++) {
			datas[i] = decorations[i].GetData();	
		}
		
		serializer.Serialize(textWriter, datas);
		textWriter.Close();
	}

	public void LoadTree() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			path = Application.persistentDataPath;
		} 
		
		string decorationsFile = path + "/decorations_savefile.xml";
		
		// Without a save file nothing is loaded, and the z layer keeps its current static value.
		if (File.Exists(decorationsFile)) {
            DecorationBox.SetZLayer(PlayerPrefs.GetFloat("VV_ChristmasTree_ZLayer"));

			XmlSerializer deserializer = new XmlSerializer(typeof(DecorationData[]));
			TextReader textReader = new StreamReader(decorationsFile);
			DecorationData[] datas;
			try {
				XmlTextReader reader = new XmlTextReader(textReader); 
				// A null resolver stops the reader from fetching external DTDs or entities while
				// it parses the file.
				reader.XmlResolver = null;
				datas = (DecorationData[]) deserializer.Deserialize(reader);
			} finally {
				textReader.Close();
			}
			
			foreach(DecorationData data in datas) {
				GameObject decoration = (GameObject) Instantiate(emptyDecorationPrefab);
				// The data is set before the new object's Start runs, so Decoration.Start restores
				// position and sprite from it instead of picking a random sprite.
				decoration.GetComponent<Decoration>().data = data;
				
				// Scale is set before parenting; assigning parent keeps the world scale, so the
				// decoration ends up at the tree's scale in the world.
				decoration.transform.localScale = transform.localScale;
				decoration.transform.parent = transform;
			}
		}
	}
	
	public void ScaleAndPositionForLivingRoom() {
		transform.position = new Vector3(264, 117, 485);
		transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
	}
}
