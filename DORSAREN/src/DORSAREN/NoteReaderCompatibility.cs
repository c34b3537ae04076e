/*
 * Holds note reader models, schema and firmware, with fields starting null or false.
 */
namespace DORSAREN
{
	public class NoteReaderCompatibility
	{
		public string[] Models = null;
		public string Schema = null;
		public string Firmware = null;
		public bool Compatible = false;
	}
}
