/*
 * Builds an SQL SELECT over table nb that must match every space-separated word of a query in at
 * least one of fifteen columns. It matches either exactly with = or as substrings with LIKE and %
 * wildcards, and can be limited to one gender value. It only returns the query text and never runs
 * it.
 */
using System;
using View;

namespace SeatchMachine
{
	/// <summary>
	/// Summary description for Seatch.
	/// </summary>
	public class Seatch
	{
		private	string	StartupPath = "";
		private	bool	SeatchOnlyWord;
		private bool	ShowAll;
		private bool	ShowOnlyWomen;
		private string[]	column = {"Person", "value0", "value1", "value2", "value3", "value4", "value5", "value6", "value7", "value8", "value9", "value10", "value11", "value12", "value0", "Foto"};

		public	Seatch(string StartupPath, bool SeatchOnlyWord, bool ShowAll, bool ShowOnlyWomen)
		{
		this.StartupPath	=	StartupPath;
			this.SeatchOnlyWord	=	SeatchOnlyWord;
			this.ShowAll		=	ShowAll;
			this.ShowOnlyWomen	=	ShowOnlyWomen;
		}

		public	string	SeatchWord(	string	word)
		{
			string	SQLdstring = "";
			ViewText	viewT = new ViewText();
			
			try
			{
				// Any failure, such as a query with no words, leaves the result empty.
				if	(SeatchOnlyWord)
					if	(ShowAll)
						SQLdstring = FormdSQL("SELECT * FROM nb WHERE ", viewT.ByWord(word, ' '), "=", "");
					else
						if	(ShowOnlyWomen)
						SQLdstring = FormdSQL("SELECT * FROM nb WHERE Poul='W' AND (", viewT.ByWord(word, ' '), "=", "") + ")";
					else
						SQLdstring = FormdSQL("SELECT * FROM nb WHERE Poul='M' AND (", viewT.ByWord(word, ' '), "=", "") + ")";
				else
					if	(	ShowAll)
					SQLdstring = FormdSQL("SELECT * FROM nb WHERE ", viewT.ByWord(word, ' '), "LIKE", "%");
				else
					if	(	ShowOnlyWomen)
				SQLdstring = FormdSQL("SELECT * FROM nb WHERE Poul='W' AND (", viewT.ByWord(word, ' '), "LIKE", "%") + ")";
				else
					SQLdstring = FormdSQL("SELECT * FROM nb WHERE Poul='M' AND (", viewT.ByWord(word, ' '), "LIKE", "%") + ")";
			}
			catch
			{}

	   			return SQLdstring;
			}
	
		private	 string	FormdSQL(string	AddLine, string[] word, string Operator, string type)
			{
			string	Itogo = "";
			string	TestItog = "";
		
			// For each column, the conditions for all words are joined with AND and wrapped in
			// parentheses, and these groups are joined with OR. With the words Ann and Lee and
			// LIKE, the first group is (Person LIKE '%Ann%' AND Person LIKE '%Lee%' ) OR. Only the
			// first fifteen entries of column are used, so Foto is never searched.
			for (byte i = 0; i <= 14; i++)
			{
				// Relies on a null after the last word. Single quotes in a word are doubled so
				// they stay inside the SQL literal.
				for (byte c = 0; word[c] != null; c++)
					TestItog = TestItog + column[i] + " " + Operator + " " + "'" + type + word[c].Replace("'", "''") + type + "' AND ";
					// Cuts the trailing AND and its space. With no words this throws, and
					// SeatchWord catches it.
					TestItog = TestItog.Substring(0 , TestItog.Length - 4);
					TestItog = "(" + TestItog + ") OR ";
					Itogo = Itogo + TestItog;
					TestItog = "";
			}

			// Cutting three characters drops the final OR and its space.
			return	AddLine + Itogo.Substring(0 , Itogo.Length - 3);
		}
	}
}
