using System.IO;

namespace DORSAREN
{
	public class SDKEventWriter
	{
		TextWriter writer;
		string fileName;
		bool openAttempted = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public SDKEventWriter( string fileName )
		{
			this.fileName = fileName;
		}

		public string FileName { get { return fileName; } }

		public virtual void Write( string msg )
		{
			try
			{
				// If the TextWriter wasn't created yet
				if ( this.writer == null )
				{
					// Don't try to run this again
					if ( this.openAttempted ) return;
					else this.openAttempted = true;

					// Open the file for appending, shared with other readers and writers
					try
					{
						FileStream fss = new FileStream(
							this.fileName,
							FileMode.Append,
							FileAccess.Write,
							FileShare.ReadWrite );

						StreamWriter sw = new StreamWriter( fss );

						this.writer = TextWriter.Synchronized( sw );
					}
					catch { }
				}

				this.writer.WriteLine( msg );
				this.writer.Flush();
			}
			catch {}
		}

		public virtual void Close()
		{
			try
			{
				this.writer.Flush();
				this.writer.Close();
			}
			catch {}
		}
	}
}
