using System.Windows.Forms;

namespace BaseBlockControls.Tests {
	// A block as the editor's scripts define them, with its panels opened up for the tests.
	public class Blk_Probe : ResultsBlock {
		public BlockHeader Header => pnlHeader;
		public BlockPanel Client => pnlClient;
		public BlockResizer Resizer => pnlResizer;
		public InputPort Input => pnlInput;
	}
}
