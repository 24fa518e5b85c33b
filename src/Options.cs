using ColossalFramework.IO;
using System.IO;
using System.Xml.Serialization;

namespace RoadColorChanger {
	/// <summary>
	/// The XML root element name must stay stable or existing files stop loading.
	/// </summary>
	[XmlRootAttribute("RoadColorChangerOptions")]
    public class Options {

		/// <summary>
		/// The fully-qualified name of the configuration file.
		/// </summary>
		/// <remarks>
		/// This path is calculated as:
		///
		/// <![CDATA[
		/// %localappdata%\RoadColorChanger.xml.
		/// ]]>
		///
		/// where <c>localappdata</c> is determined by
		/// <see cref="ColossalFramework.IO.DataLocation.localApplicationData"/>.
		/// </remarks>
		[XmlIgnore]
		static private readonly string configurationPath =
			Path.Combine(DataLocation.localApplicationData, "RoadColorChanger.xml");

		/// <summary>
		/// Gets the fully-qualified name of the configuration file.
		/// </summary>
		/// <value>
		/// The fully-qualified name of the configuration file.
		/// </value>
		static public string ConfigurationPath {
			get {
				return configurationPath;
			}
		}

        /// <summary>
        /// Each array holds one flag per road category; the serializer writes them as XML lists.
        /// </summary>
        public bool[] RemoveArrows = new bool[(int)RoadType.Count];
        public bool[] RemoveRandomProps = new bool[(int)RoadType.Count];
        public bool[] CleanRoads = new bool[(int)RoadType.Count];
        public bool[] RemoveZebraCrossings = new bool[(int)RoadType.Count];
        public bool[] RemoveMarkings = new bool[(int)RoadType.Count];

        public bool Monochrome = false;

		/// <summary>
		/// Colours default to opaque mid grey (128, 128, 128, 255) and are replaced by values from
		/// the file on load.
		/// </summary>
		public SerializableColor32 Global = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 Highway = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 Large = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 Medium = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 SmallHeavy = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 Small = new SerializableColor32(128, 128, 128, 255);
		public SerializableColor32 Tiny = new SerializableColor32(128, 128, 128, 255);

	    public void OnPreSerialize() {            
		}

		public void OnPostDeserialize() {
        }
		
		/// <summary>
		/// Serializes the current options.
		/// </summary>
		public void Save() {
			string path = ConfigurationPath;

			// Writes Mod.Options, not this instance, so calling Save on any Options object
			// persists the mod's current settings.
			Options configuration = Mod.Options;
			XmlSerializer serializer = new XmlSerializer(typeof(Options));
			// StreamWriter creates the file or overwrites it whole; the using block closes it even
			// if serialization throws.
			using (StreamWriter writer = new StreamWriter(path)) {
				configuration.OnPreSerialize();
				serializer.Serialize(writer, configuration);
			}
		}

		/// <summary>
		/// Deserializes the options from the configuration file.
		/// </summary>
		static public Options Load() {
			string path = ConfigurationPath;

			XmlSerializer serializer = new XmlSerializer(typeof(Options));

			try {
				using (StreamReader reader = new StreamReader(path)) {
					// A missing, unreadable or malformed file yields null rather than an
					// exception, so callers must handle null, typically by using defaults.
					return serializer.Deserialize(reader) as Options;
				}
			} catch {
				return null;
			}
		}
    }
}
