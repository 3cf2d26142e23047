/*
 * Замена System.Data.OleDb (заглушка): Jet и OLE DB под Mono недоступны ("OleDb is not
 * implemented"). Здесь только те члены OleDb, которые вызывает код, и все они передают работу
 * Mono.Data.Sqlite: файл .mdb - это файл SQLite с таблицей nb из src/nb.sql.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal enum OleDbType { VarChar, Date }

	internal class OleDbConnection
	{
		internal SqliteConnection Connection;
		private string fileName = "";

		//Берём из строки подключения путь "data source", как его пишет код
		public OleDbConnection(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split(new char[] {'='}, 2);
				if (pair.Length == 2 && pair[0].Trim().ToLower() == "data source")
					fileName = pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
			Connection = new SqliteConnection("Data Source=" + fileName);
		}

		//Как и Jet, открываем только существующий файл
		public void Open()
		{
			if (!File.Exists(fileName)) throw new FileNotFoundException("Нет базы", fileName);
			Connection.Open();
		}

		public void Close() { Connection.Close(); }
	}

	internal class OleDbParameter
	{
		public string ParameterName;
		public OleDbType Type;
		public object Value;
		public string SourceColumn = "";
		public DataRowVersion SourceVersion = DataRowVersion.Current;

		public OleDbParameter(string name, OleDbType type) { ParameterName = name; Type = type; }
	}

	internal class OleDbParameterCollection
	{
		internal System.Collections.ArrayList List = new System.Collections.ArrayList();

		public int Count { get { return List.Count; } }

		public OleDbParameter Add(OleDbParameter parameter)
		{
			List.Add(parameter);
			return parameter;
		}
	}

	internal class OleDbCommand : IDisposable
	{
		internal SqliteCommand Command;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			Command = new SqliteCommand(commandText, connection.Connection);
		}

		public OleDbParameterCollection Parameters { get { return parameters; } }

		//Переносит параметры в команду SQLite: имя, которого нет в тексте команды
		//(как @p0 у AddValue), отдаётся без имени и занимает очередной знак '?'
		internal SqliteCommand Prepare()
		{
			Command.Parameters.Clear();
			foreach (OleDbParameter p in parameters.List)
			{
				SqliteParameter sp = new SqliteParameter(p.Type == OleDbType.Date ? DbType.DateTime : DbType.String);
				if (Command.CommandText.IndexOf(p.ParameterName) >= 0) sp.ParameterName = p.ParameterName;
				sp.Value = p.Value;
				sp.SourceColumn = p.SourceColumn;
				sp.SourceVersion = p.SourceVersion;
				Command.Parameters.Add(sp);
			}
			return Command;
		}

		public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Prepare().ExecuteReader()); }

		public void Dispose() { Command.Dispose(); }
	}

	internal class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

		public bool Read() { return reader.Read(); }

		public object this[string name] { get { return reader[name]; } }

		public void Close() { reader.Close(); }
	}

	internal class OleDbDataAdapter : IDisposable
	{
		private SqliteDataAdapter adapter;
		public OleDbCommand InsertCommand, UpdateCommand, DeleteCommand;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
		{
			adapter = new SqliteDataAdapter(selectCommandText, connection.Connection);
		}

		public int Fill(DataSet dataSet, string srcTable) { return adapter.Fill(dataSet, srcTable); }

		//Строки по их состоянию разбирает адаптер SQLite
		private void PrepareCommands()
		{
			if (InsertCommand != null) adapter.InsertCommand = InsertCommand.Prepare();
			if (UpdateCommand != null) adapter.UpdateCommand = UpdateCommand.Prepare();
			if (DeleteCommand != null) adapter.DeleteCommand = DeleteCommand.Prepare();
		}

		public int Update(DataSet dataSet, string srcTable)
		{
			PrepareCommands();
			return adapter.Update(dataSet, srcTable);
		}

		public int Update(DataTable dataTable)
		{
			PrepareCommands();
			return adapter.Update(dataTable);
		}

		public void Dispose() { adapter.Dispose(); }
	}
}
