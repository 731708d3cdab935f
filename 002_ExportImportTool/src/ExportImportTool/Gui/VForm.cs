/*
 * Base form whose Initialize calls the Translate and InitEventHandlers hooks in that order; both
 * are empty unless a subclass overrides them.
 */
using System.Windows.Forms;

namespace ExportImportTool.Gui
{
    public class VForm : Form
	{
		public void Initialize() 
        {
			Translate();
			InitEventHandlers();
		}

		protected virtual void InitEventHandlers() 
        {
	    }

		protected virtual void Translate() 
        {
		}
	}
}
