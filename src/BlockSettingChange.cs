/*
 * A user action that changed a block's settings: the block, its settings snapshot before and
 * after the change, and the name of the snapshot's root element.
 */
using System.Xml;

namespace BaseBlockControls {
	public class BlockSettingChange {
		private BaseBlock mBlock;
		private XmlDocument mOldConfig;
		private XmlDocument mNewConfig;
		private string mElementName;

		public BlockSettingChange(BaseBlock block, XmlDocument oldConfig, XmlDocument newConfig,
			string elementName) {
			mBlock = block;
			mOldConfig = oldConfig;
			mNewConfig = newConfig;
			mElementName = elementName;
		}


		public BaseBlock Block => mBlock;

		public XmlDocument OldConfig => mOldConfig;

		public XmlDocument NewConfig => mNewConfig;

		public string ElementName => mElementName;
	}
}
