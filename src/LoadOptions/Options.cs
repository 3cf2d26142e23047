/*
 * Reads the address book's settings from a text file in the startup folder, one value per line in
 * a fixed order, and lists the .mdb database files found there. The read-only properties hold only
 * defaults until LoadOptions has run, and LoadOptions always ends by building the database name
 * list. SetOptions writes the file back, so the lines it is given must follow the same order that
 * LoadOptions reads.
 */
using System;
using System.IO;
using System.Text;
using View;

namespace LoadOptions
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public class Options
	{
		private	string		optionFile = "options.txt";
		private const	byte	CountBase = 51;
		/// <summary>
		/// Holds up to 50 database names in 51 slots, so at least the last slot stays null; loops
		/// over this array can use that null as an end marker.
		/// </summary>
		private	string[]	nameBase = new string[CountBase];
		private bool		seatchWord, useSeath, loadFirstPix, birthRemember, explorerSelectBaseOnBirth, showBaseFoto;
		private	byte		cauntDayRemember, haveBase;
		private	bool		errors = false;

		private int			timerDeley = 0;
		private	byte		objectSort = 0;
		private	bool		noSort, increaseSort;
		private	string		FirstBase, loadFirstPixPath;
		private string		StartupPath;

		public	Options(string StartupPath)
		{
			this.StartupPath = StartupPath;
		}
		public	bool	UseSeath
		{
			get {return useSeath;}	
		}
		public bool ShowBaseFoto 
		{
			get {return showBaseFoto;}
		}
		public	bool	Error
		{
			get	{return errors;}
		}
		public	byte	ObjectSort
		{
			get {return objectSort;}
		}
		public	bool	NoSort
		{
			get {return noSort;}
		}
		public	bool	ExplorerSelectBaseOnBirth
		{
			get {return explorerSelectBaseOnBirth;}
		}
		public	bool	IncreaseSort
		{
			get{return increaseSort;}
		}
		public	byte	HaveBase
		{
			get {return haveBase;}
		}
		public	bool	BirthRemember
		{
			get{return birthRemember;}
		}
		public	byte	CauntDayRemember
		{
			get{return cauntDayRemember;}
		}
		public string[]	NameBase
		{
			get{return nameBase;}
		}
		public bool		SeatchWord
		{
			get{return seatchWord;}	
		}
		public	bool	LoadFirstPix
		{
			get	{return	loadFirstPix;}
		}
		public	string	LoadFirstPixPath
		{
			get {return	loadFirstPixPath;}
		}
		public	string[]	NamesLoadFirstBase
		{
			get
			{
				ViewText	viewT = new ViewText();
				// The first line of the file holds several names separated by '*', and they are
				// split again on every read of this property.
				return viewT.ByWord(FirstBase, '*');
			}
		}
		public	int	TimerDeley
		{
			get {return timerDeley;}
		}
		public		void	LoadOptions()
		{
			try
			{
				FileStream OptionLoad = new FileStream(StartupPath + "\\" + optionFile, FileMode.Open, FileAccess.Read);
			StreamReader srOptLoad = new StreamReader(OptionLoad, Encoding.Default);	
			
				// Thirteen lines are read in a fixed order. A flag counts as set only when its
				// line is exactly TRUE, so any other text, or a missing line past the end of the
				// file, gives false.
				FirstBase = srOptLoad.ReadLine();
				if	(srOptLoad.ReadLine()== "TRUE")
				{
					loadFirstPix = true;
					loadFirstPixPath =	srOptLoad.ReadLine();
				}
				else
				{
					loadFirstPix = false;
					// The path line is read whether the flag is set or not, so the lines after it
					// stay aligned.
					loadFirstPixPath =	srOptLoad.ReadLine();
				}
				
				// If a number line fails to parse, its field keeps its previous value, which is 0
				// on the first load. The line is still consumed, so the later lines stay aligned.
				try
				{
					timerDeley =  Int32.Parse(srOptLoad.ReadLine());
				}
				catch
				{
				}
				
				if	(srOptLoad.ReadLine() == "TRUE")
					seatchWord	=	true;
				else
					seatchWord	=	false;
				
				if	(srOptLoad.ReadLine() == "TRUE")
					useSeath	=	true;
				else
					useSeath	=	false;
				
				if	(srOptLoad.ReadLine() == "TRUE")
					birthRemember=	true;
				else
					birthRemember = false;

				try
				{	cauntDayRemember =	byte.Parse(srOptLoad.ReadLine());}
				catch
				{}
				
				if	(srOptLoad.ReadLine() == "TRUE")
					noSort		=	true;
				else
					noSort		=	false;
				
				if	(srOptLoad.ReadLine() == "TRUE")
					increaseSort=	true;
				else
					increaseSort=	false;

				if	(srOptLoad.ReadLine() == "TRUE")
					explorerSelectBaseOnBirth =	true;
				else
					explorerSelectBaseOnBirth =	false;

				try
				{objectSort = byte.Parse(srOptLoad.ReadLine());}
				catch
				{}

				if (srOptLoad.ReadLine() == "TRUE")
					showBaseFoto = true;
				else
					showBaseFoto = false;

				srOptLoad.Close();
			}
			catch
			{
				// Only a failure outside the inner parses, such as a missing file, sets Error. The
				// database list below is still built.
				errors = true;
			}
			try {ProcessorOptions(FirstBase);}
			catch	{}
		}

		private	void ProcessorOptions(string	FirstBase)
		{
			byte		i	=	0;
			DirectoryInfo di = new DirectoryInfo(StartupPath);
			FileInfo[] fi = di.GetFiles("*.mdb");
			
			foreach(FileInfo fn in fi)
			{
				try
				{
				nameBase[i] =	fn.Name;
					i++;
				// Stops after 50 names. haveBase then holds the count, and the slots from that
				// index on stay null.
				if (i == 50)
					break;
				}
				catch
				{
					break;
				}
			}
			haveBase = i;
		}

		public	void	SetOptions(	string[]	Infa, byte	count)
		{	
			StreamWriter myStreamWriter = null;
			try
			{
			FileStream myFileStream = new FileStream(StartupPath + "\\" + optionFile, FileMode.Create, FileAccess.Write);
			myStreamWriter = new StreamWriter(myFileStream, Encoding.Default);			
				
				// count is the last index, not a length: a count of 12 writes Infa[0] to Infa[12],
				// which are the 13 lines LoadOptions reads. Each line ends with CRLF, and any
				// failure is swallowed once the file is closed.
				for	(byte i = 0; i <= count; i++)
					myStreamWriter.Write(Infa[i] + "\r\n");

				myStreamWriter.Close();
				myFileStream.Close();	
			}
			catch
			{
				if (myStreamWriter != null) myStreamWriter.Close();
			}
		}
	}
}
