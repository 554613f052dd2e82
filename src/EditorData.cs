/*
 * Holds game balance numbers read from an XML resource: GetAllData deserializes the text asset
 * "TD" into BaseData and stores it in the static baseData that all readers share. Until that call
 * runs, readers see a fresh BaseData whose numbers are zero and whose wave lists are null. Calling
 * it again swaps in a new object, so code that kept a reference to the earlier one still sees the
 * earlier values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class EditorData {
	
	/// <summary>
	/// Starts as an empty object rather than null, so field reads before loading return defaults
	/// instead of throwing.
	/// </summary>
	public static BaseData baseData = new BaseData();
	
	public static void GetAllData(){
		// The asset must sit under a Resources folder and be a text asset; when none is found the
		// load returns null and the text read below throws.
		TextAsset asset = (TextAsset)Resources.Load("TD");
		XmlSerializer serializer = new XmlSerializer(typeof(BaseData));
		// XmlSerializer throws InvalidOperationException for malformed XML or a root element other
		// than collection; elements absent from the file leave their fields at default values.
		baseData = serializer.Deserialize(new StringReader(asset.text)) as BaseData;
	}
	
	/// <summary>
	/// Maps to the root element "collection"; each unnamed [XmlElement] field reads the child
	/// element spelled exactly like the field, case included.
	/// </summary>
	[XmlRootAttribute("collection")]
	public class BaseData {
		/// <summary>
		/// Six towers each have damage, fire rate, range and an integer cost; only tower 2 adds
		/// slow and duration values.
		/// </summary>
		[XmlElement]
		public float tower1Damage;
		[XmlElement]
		public float tower1FireRate;
		[XmlElement]
		public float tower1Range;
		[XmlElement]
		public int tower1Cost;
		[XmlElement]
		public float tower2Damage;
		[XmlElement]
		public float tower2FireRate;
		[XmlElement]
		public float tower2Range;
		[XmlElement]
		public int tower2Cost;
		[XmlElement]
		public float tower2Slow;
		[XmlElement]
		public float tower2Duration;
		[XmlElement]
		public float tower3Damage;
		[XmlElement]
		public float tower3FireRate;
		[XmlElement]
		public float tower3Range;
		[XmlElement]
		public int tower3Cost;
		[XmlElement]
		public float tower4Damage;
		[XmlElement]
		public float tower4FireRate;
		[XmlElement]
		public float tower4Range;
		[XmlElement]
		public int tower4Cost;
		[XmlElement]
		public float tower5Damage;
		[XmlElement]
		public float tower5FireRate;
		[XmlElement]
		public float tower5Range;
		[XmlElement]
		public int tower5Cost;
		[XmlElement]
		public float tower6Damage;
		[XmlElement]
		public float tower6FireRate;
		[XmlElement]
		public float tower6Range;
		[XmlElement]
		public int tower6Cost;
		/// <summary>
		/// Enemy values appear once, with no per-type index.
		/// </summary>
		[XmlElement]
		public float enemyHealth;
		[XmlElement]
		public float enemySpeed;
		[XmlElement]
		public float enemyDamage;
		[XmlElement]
		public float enemyRange;
		[XmlElement]
		public float enemyFireRate;

		/// <summary>
		/// Ten heroes follow, each with float health, damage, fire rate, range, speed and revive
		/// values.
		/// </summary>
		[XmlElement]
		public float hero1Health;
		[XmlElement]
		public float hero1Damage;
		[XmlElement]
		public float hero1FireRate;
		[XmlElement]
		public float hero1Range;
		[XmlElement]
		public float hero1Speed;
		[XmlElement]
		public float hero1Revive;
		[XmlElement]
		public float hero2Health;
		[XmlElement]
		public float hero2Damage;
		[XmlElement]
		public float hero2FireRate;
		[XmlElement]
		public float hero2Range;
		[XmlElement]
		public float hero2Speed;
		[XmlElement]
		public float hero2Revive;
		[XmlElement]
		public float hero3Health;
		[XmlElement]
		public float hero3Damage;
		[XmlElement]
		public float hero3FireRate;
		[XmlElement]
		public float hero3Range;
		[XmlElement]
		public float hero3Speed;
		[XmlElement]
		public float hero3Revive;
		[XmlElement]
		public float hero4Health;
		[XmlElement]
		public float hero4Damage;
		[XmlElement]
		public float hero4FireRate;
		[XmlElement]
		public float hero4Range;
		[XmlElement]
		public float hero4Speed;
		[XmlElement]
		public float hero4Revive;
		[XmlElement]
		public float hero5Health;
		[XmlElement]
		public float hero5Damage;
		[XmlElement]
		public float hero5FireRate;
		[XmlElement]
		public float hero5Range;
		[XmlElement]
		public float hero5Speed;
		[XmlElement]
		public float hero5Revive;
		[XmlElement]
		public float hero6Health;
		[XmlElement]
		public float hero6Damage;
		[XmlElement]
		public float hero6FireRate;
		[XmlElement]
		public float hero6Range;
		[XmlElement]
		public float hero6Speed;
		[XmlElement]
		public float hero6Revive;
		[XmlElement]
		public float hero7Health;
		[XmlElement]
		public float hero7Damage;
		[XmlElement]
		public float hero7FireRate;
		[XmlElement]
		public float hero7Range;
		[XmlElement]
		public float hero7Speed;
		[XmlElement]
		public float hero7Revive;
		[XmlElement]
		public float hero8Health;
		[XmlElement]
		public float hero8Damage;
		[XmlElement]
		public float hero8FireRate;
		[XmlElement]
		public float hero8Range;
		[XmlElement]
		public float hero8Speed;
		[XmlElement]
		public float hero8Revive;
		[XmlElement]
		public float hero9Health;
		[XmlElement]
		public float hero9Damage;
		[XmlElement]
		public float hero9FireRate;
		[XmlElement]
		public float hero9Range;
		[XmlElement]
		public float hero9Speed;
		[XmlElement]
		public float hero9Revive;
		[XmlElement]
		public float hero10Health;
		[XmlElement]
		public float hero10Damage;
		[XmlElement]
		public float hero10FireRate;
		[XmlElement]
		public float hero10Range;
		[XmlElement]
		public float hero10Speed;
		[XmlElement]
		public float hero10Revive;

		/// <summary>
		/// Integer gold amounts: enemyGold, then one value per level from level1gold to
		/// level24gold, with lowercase "gold" in the element names.
		/// </summary>
		[XmlElement]
		public int enemyGold;
		[XmlElement]
		public int level1gold;
		[XmlElement]
		public int level2gold;
		[XmlElement]
		public int level3gold;
		[XmlElement]
		public int level4gold;
		[XmlElement]
		public int level5gold;
		[XmlElement]
		public int level6gold;
		[XmlElement]
		public int level7gold;
		[XmlElement]
		public int level8gold;
		[XmlElement]
		public int level9gold;
		[XmlElement]
		public int level10gold;
		[XmlElement]
		public int level11gold;
		[XmlElement]
		public int level12gold;
		[XmlElement]
		public int level13gold;
		[XmlElement]
		public int level14gold;
		[XmlElement]
		public int level15gold;
		[XmlElement]
		public int level16gold;
		[XmlElement]
		public int level17gold;
		[XmlElement]
		public int level18gold;
		[XmlElement]
		public int level19gold;
		[XmlElement]
		public int level20gold;
		[XmlElement]
		public int level21gold;
		[XmlElement]
		public int level22gold;
		[XmlElement]
		public int level23gold;
		[XmlElement]
		public int level24gold;

		/// <summary>
		/// Twenty-four wave lists are read from elements Level1Waves to Level24Waves, each holding
		/// wave children; a level missing from the file leaves its list null.
		/// </summary>
		[XmlArray("Level1Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels1;
		[XmlArray("Level2Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels2;
		[XmlArray("Level3Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels3;
		[XmlArray("Level4Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels4;
		[XmlArray("Level5Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels5;
		
		[XmlArray("Level6Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels6;
		[XmlArray("Level7Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels7;
		[XmlArray("Level8Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels8;
		[XmlArray("Level9Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels9;
		[XmlArray("Level10Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels10;
		
		[XmlArray("Level11Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels11;
		[XmlArray("Level12Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels12;
		[XmlArray("Level13Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels13;
		[XmlArray("Level14Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels14;
		[XmlArray("Level15Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels15;
		
		[XmlArray("Level16Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels16;
		[XmlArray("Level17Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels17;
		[XmlArray("Level18Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels18;
		[XmlArray("Level19Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels19;
		[XmlArray("Level20Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels20;
		
		[XmlArray("Level21Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels21;
		[XmlArray("Level22Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels22;
		[XmlArray("Level23Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels23;
		[XmlArray("Level24Waves")]
		[XmlArrayItem("wave")]
		public List<EditorWave> levels24;
	}
	
	/// <summary>
	/// One wave entry: the count and time come from attributes of the wave element, while the wave
	/// number comes from a child element.
	/// </summary>
	public class EditorWave {
		/// <summary>
		/// Read from an attribute on the wave element, not from a child element.
		/// </summary>
		[XmlAttribute]
		public int enemiesCount;
		[XmlAttribute]
		public float waveTime;
		[XmlElement]
		public int wave;	
	}
}
