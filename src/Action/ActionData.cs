/*
 * Writes single rows of the Jet database table nb, in the file whose path the constructor stores,
 * through OleDbDataAdapter. Each public method opens its own connection and fills a DataSet with
 * the whole table. It then attaches an insert, delete or update command to the adapter and changes
 * the in-memory table so one row is pending, and Update runs that command once. Callers pass a
 * string array whose positions map to columns: 0 Person, 1 Poul, 3 Foto, and 4 to 16 value0 to
 * value12. Any exception is swallowed, the connection is closed and false is returned.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


namespace Action
{
	public class ActionData 
	{
		public ActionData(string PathToData){this.PathToData = PathToData;}
		private string PathToData;

		private static void AddValue(OleDbCommand command,OleDbType type,object value)
		{
			OleDbParameter parameter =command.Parameters.Add(new OleDbParameter("@p"+command.Parameters.Count, type));
			parameter.Value =value ?? "";
		}

		/// <summary>
		/// Adds the 14 text parameters ToWrite[3] to ToWrite[16] for Foto and value0 to value12,
		/// then oldName for the trailing WHERE Person = ?. That is why it must be the last call on
		/// a command. ToWrite needs at least 17 elements or the loop throws.
		/// </summary>
		private static void AddTextValues(OleDbCommand command,string[] ToWrite,string oldName)
		{
			for (int i=3;i<=16;i++)AddValue(command,OleDbType.VarChar,ToWrite[i]);
			AddValue(command,OleDbType.VarChar,oldName);
		}

		/// <summary>
		/// Returns false if nb is empty, since Rows[0] then throws. It also returns false if the
		/// command removes nothing, since Update raises a concurrency exception when a command
		/// affects zero rows.
		/// </summary>
		public bool DeleteNote(string NamePerson)
		{
			OleDbConnection myConnection =new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source = "+PathToData); 
			try
			{	
					myConnection.Open();  
					DataSet myDataSet =new DataSet();
					OleDbDataAdapter myOleDbDataAdapter =new OleDbDataAdapter("SELECT * from nb",myConnection);
					myOleDbDataAdapter.Fill(myDataSet,"nb");

					myOleDbDataAdapter.DeleteCommand =new OleDbCommand("DELETE FROM nb WHERE Person = ?",myConnection);
					AddValue(myOleDbDataAdapter.DeleteCommand,OleDbType.VarChar,NamePerson);
				
					// Marking row 0 deleted only makes Update run DeleteCommand exactly once. The
					// parameter is fixed, so the database rows removed are those whose Person
					// equals NamePerson, whatever row 0 holds.
					myDataSet.Tables["nb"].Rows[0].Delete();

					myOleDbDataAdapter.Update(myDataSet,"nb");
					myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Date chooses between storing Time as DateOfBirth or leaving it null; Making goes to the
		/// making column.
		/// </summary>
		public bool InsertNote(string[] ToWrite,bool Date,DateTime Time,DateTime Making)
		{
			OleDbConnection myConnection =new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source = "+PathToData); 
			try
			{
				myConnection.Open();  
				DataSet myDataSet =new DataSet();
				OleDbDataAdapter myOleDbDataAdapter =new OleDbDataAdapter("SELECT * from nb",myConnection);
				myOleDbDataAdapter.Fill(myDataSet,"nb");
				// The parameters below are added in the same order as the VALUES list, because the
				// OLE DB provider binds them by position, not by name. Each takes its value from
				// the new row through SourceColumn with the Current version.
				myOleDbDataAdapter.InsertCommand =new OleDbCommand("INSERT INTO nb (Person,Poul,making,DateOfBirth,Foto," +
					"value0,value1,value2,value3,value4,value5,value6,value7,value8,value9,value10,value11,value12) "+
					"VALUES(@Person,@Poul,@making,@DateOfBirth,@Foto,@value0,@value1,@value2,@value3,@value4,@value5,@value6,"+
					"@value7,@value8,@value9,@value10,@value11,@value12)",myConnection);

				OleDbParameter parameter = null;
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@Person", OleDbType.VarChar));
				parameter.SourceColumn ="Person";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@Poul", OleDbType.VarChar));
				parameter.SourceColumn ="Poul";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@making", OleDbType.Date));
				parameter.SourceColumn ="making";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@DateOfBirth", OleDbType.Date));
				parameter.SourceColumn ="DateOfBirth";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@Foto", OleDbType.VarChar));
				parameter.SourceColumn ="Foto";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value0", OleDbType.VarChar));
				parameter.SourceColumn ="value0";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value1", OleDbType.VarChar));
				parameter.SourceColumn ="value1";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value2", OleDbType.VarChar));
				parameter.SourceColumn ="value2";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value3", OleDbType.VarChar));
				parameter.SourceColumn ="value3";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value4", OleDbType.VarChar));
				parameter.SourceColumn ="value4";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value5", OleDbType.VarChar));
				parameter.SourceColumn ="value5";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value6", OleDbType.VarChar));
				parameter.SourceColumn ="value6";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value7", OleDbType.VarChar));
				parameter.SourceColumn ="value7";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value8", OleDbType.VarChar));
				parameter.SourceColumn ="value8";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value9", OleDbType.VarChar));
				parameter.SourceColumn ="value9";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value10", OleDbType.VarChar));
				parameter.SourceColumn ="value10";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value11", OleDbType.VarChar));
				parameter.SourceColumn ="value11";
				parameter.SourceVersion =DataRowVersion.Current;
				
				parameter = myOleDbDataAdapter.InsertCommand.Parameters.Add(
					new OleDbParameter("@value12", OleDbType.VarChar));
				parameter.SourceColumn ="value12";
				parameter.SourceVersion =DataRowVersion.Current;

				// After Fill the existing rows are Unchanged, so this new row is the only Added
				// one and Update runs InsertCommand once, for it alone.
				DataRow dr =myDataSet.Tables["nb"].NewRow();
				dr["Person"]=ToWrite[0];
				dr["Poul"]=ToWrite[1];
				dr["making"]=Making;
				// With Date false, DBNull.Value is stored so the DateOfBirth column stays empty
				// instead of receiving Time.
				if (Date)dr["DateOfBirth"]=Time;else dr["DateOfBirth"]=System.DBNull.Value;
				dr["Foto"]=ToWrite[3];
				dr["value0"]=ToWrite[4];
				dr["value1"]=ToWrite[5];
				dr["value2"]=ToWrite[6];
				dr["value3"]=ToWrite[7];
				dr["value4"]=ToWrite[8];
				dr["value5"]=ToWrite[9];
				dr["value6"]=ToWrite[10];
				dr["value7"]=ToWrite[11];
				dr["value8"]=ToWrite[12];
				dr["value9"]=ToWrite[13];
				dr["value10"]=ToWrite[14];
				dr["value11"]=ToWrite[15];
				dr["value12"]=ToWrite[16];
				myDataSet.Tables["nb"].Rows.Add(dr);

				myOleDbDataAdapter.Update(myDataSet.Tables["nb"]);
				myConnection.Close();
				myDataSet.Dispose();
				myOleDbDataAdapter.Dispose();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}
		/// <summary>
		/// Overwrites the record whose Person equals oldName, and can rename it, since Person is
		/// set from ToWrite[0]. Returns false when nb is empty or no row matches oldName, for the
		/// same reasons as DeleteNote.
		/// </summary>
		public bool Updata(string[] ToWrite,string oldName,bool Date,DateTime Time,DateTime Making)
		{
			OleDbConnection myConnection =new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source = "+PathToData); 
			try
			{
				myConnection.Open();  
				OleDbDataAdapter myOleDbDataAdapter;
				DataSet myDataSet =new DataSet();
				myOleDbDataAdapter =new OleDbDataAdapter("SELECT * from nb",myConnection);
				myOleDbDataAdapter.Fill(myDataSet,"nb");

                // Row 0 is edited only so that the table holds one Modified row and Update runs
                // UpdateCommand once. The database receives the fixed parameter values, not this
                // row's contents, and the WHERE clause picks the record by oldName.
                DataRow dr =myDataSet.Tables["nb"].Rows[0];
				dr["Person"]=ToWrite[0];
				dr["Poul"]=ToWrite[1];
				dr["Foto"]=ToWrite[3];
				dr["value0"]=ToWrite[4];
				dr["value1"]=ToWrite[5];
				dr["value2"]=ToWrite[6];
				dr["value3"]=ToWrite[7];
				dr["value4"]=ToWrite[8];
				dr["value5"]=ToWrite[9];
				dr["value6"]=ToWrite[10];
				dr["value7"]=ToWrite[11];
				dr["value8"]=ToWrite[12];
				dr["value9"]=ToWrite[13];
				dr["value10"]=ToWrite[14];
				dr["value11"]=ToWrite[15];
				dr["value12"]=ToWrite[16];
				// Two SQL texts are needed because a missing birth date is written as the literal
				// NULL. This branch has 18 placeholders: Person, Poul, making, the 14 text columns
				// and oldName. The other has 19, with DateOfBirth before making, and the AddValue
				// calls follow each order exactly.
				if (!Date)
				{
					myOleDbDataAdapter.UpdateCommand =new OleDbCommand("UPDATE nb SET Person = ?,"+
						"Poul = ?,"+"DateOfBirth = NULL,making = ?,"+"Foto = ?,value0 = ?,value1 = ?,"+
						"value2 = ?,value3 = ?,"+"value4 = ?,value5 = ?,value6 = ?,"+"value7 = ?,value8 = ?,value9 = ?,"+
						"value10 = ?,"+"value11 = ?,value12 = ? WHERE Person = ?",myConnection);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.VarChar,ToWrite[0]);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.VarChar,ToWrite[1]);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.Date,Making);
					AddTextValues(myOleDbDataAdapter.UpdateCommand,ToWrite,oldName);
					dr["making"]=Making;
					dr["DateOfBirth"]=Time;
				}
				else
				{
					myOleDbDataAdapter.UpdateCommand =new OleDbCommand("UPDATE nb SET Person = ?,"+"Poul = ?,"+
						"DateOfBirth = ?,making = ?,"+"Foto = ?,value0 = ?,"+"value1 = ?,"+"value2 = ?,value3 = ?,"+
						"value4 = ?,value5 = ?,value6 = ?,"+"value7 = ?,value8 = ?,value9 = ?,"+"value10 = ?,"+
						"value11 = ?,value12 = ? WHERE Person = ?",myConnection);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.VarChar,ToWrite[0]);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.VarChar,ToWrite[1]);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.Date,Time);
					AddValue(myOleDbDataAdapter.UpdateCommand,OleDbType.Date,Making);
					AddTextValues(myOleDbDataAdapter.UpdateCommand,ToWrite,oldName);
					dr["DateOfBirth"]=Time;
					dr["making"]=Making;
				}
				myOleDbDataAdapter.Update(myDataSet,"nb");
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}
	}
}
