/*
 * Settings that are written to and read from an XML element of a configuration document.
 */
using System.Xml;

namespace DataTypes {
	public interface IConfigLoad {
		bool LoadConfig(XmlDocument xmlConfig, XmlElement xmlElem);
	}


	public interface IConfigSave {
		bool SaveConfig(XmlDocument xmlConfig, XmlElement xmlElem);
	}
}
