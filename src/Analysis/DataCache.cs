/*
 * Stores a table of values on disk as two files: an index of fixed 13-byte slots, one per cell in
 * row-major order, and an append-only data file that the slots point into. Columns are added
 * first. SetData then serializes each value by its runtime type, appends the bytes to the data
 * file and writes or extends the matching slot, and GetData reads the slot and then the bytes and
 * turns them back into a value. Compact saves the column names and the types each column has seen
 * into a second two-column cache, which Reload reads back to rebuild the columns and counts when
 * an existing cache is opened. IsDirty decides whether Dispose deletes the files.
 */
namespace Analysis
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Dialogs;
	using Matching;

	public class DataCache : ITableData, System.IDisposable
	{
		/// <summary>
		/// Tag kept in the last byte of each slot; the numeric values are written to disk, so
		/// reordering or removing entries would misread caches already written.
		/// </summary>
		private enum ValueKind
		{
			Empty,
			Text,
			Date,
			Byte,
			Short,
			Integer,
			Long,
			Single,
			Double,
			Decimal,
			Boolean,
			Object
		}

		public static string DefaultFolder;

		private const string IndexExtension = ".index";

		private const string DataExtension = ".data";

		private const string HeaderSuffix = "_header";

		private readonly string folder;

		private readonly string baseName;

		/// <summary>
		/// True once a read may have moved the index stream away from its end, so the next appended
		/// empty slot seeks to the end first.
		/// </summary>
		private bool seekIndexEnd = true;

		private FileStream indexStream;

		private FileStream dataStream;

		private int recordCount;

		public readonly string Label;

		/// <summary>
		/// Bytes per index slot: 8 for the data position, 4 for the length, 1 for the ValueKind.
		/// </summary>
		private readonly int slotSize = 13;

		/// <summary>
		/// Number of slots already in the index; slots at or past it read back as empty, and writes
		/// past it pad the gap.
		/// </summary>
		private int slotCount;

		/// <summary>
		/// When true at Dispose, both files are deleted; a cache opened from existing files starts
		/// false, and Compact sets it false.
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// Same role as seekIndexEnd for the data stream: reads move its position, so the next
		/// SetData seeks back to the end before appending.
		/// </summary>
		private bool seekDataEnd = true;

		private Dictionary<string, App.Core.t> columnsByName = new Dictionary<string, App.Core.t>();

		private readonly List<App.Core.t> columns = new List<App.Core.t>();

		/// <summary>
		/// Scratch stream shared by Serialize and Deserialize, so calls on one instance must not
		/// overlap.
		/// </summary>
		private readonly MemoryStream buffer = new MemoryStream();

		private readonly System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

		/// <summary>
		/// Uses the static DefaultFolder, which must be set first, and a new Guid as the name, so
		/// each such cache gets fresh files.
		/// </summary>
		public DataCache() : this(DataCache.DefaultFolder)
		{
		}

		public DataCache(string folder, string name)
		{
			this.IsDirty = true;
			// A name ending in the header suffix marks the cache that holds another cache's column
			// list, so it never looks for a header of its own.
			bool flag = name.EndsWith(HeaderSuffix);
			this.folder = folder;
			this.baseName = name;
			// With both files present they are reopened and kept on Dispose; if either is missing,
			// FileMode.Create truncates or creates both and the cache stays dirty.
			if (File.Exists(this.DataPath) && File.Exists(this.IndexPath))
			{
				this.IsDirty = false;
				this.OpenStreams(FileMode.Open);
				if (flag)
				{
					return;
				}
				// Without the header pair the streams are open but no columns or counts are known,
				// so RecordCount stays 0.
				if (File.Exists(this.HeaderIndexPath) && File.Exists(this.HeaderDataPath))
				{
					this.Reload();
					return;
				}
			}
			else
			{
				this.OpenStreams(FileMode.Create);
			}
		}

		public DataCache(string folder) : this(folder, Guid.NewGuid().ToString())
		{
		}

		public App.Core.t ColumnAt(int index)
		{
			return this.columns[index];
		}

		public App.Core.t ColumnByName(string name)
		{
			App.Core.t result;
			this.columnsByName.TryGetValue(name, out result);
			return result;
		}

		private string IndexPath
		{
			get
			{
				return Path.Combine(this.folder, this.baseName + UiText.abc());
			}
		}

		private string DataPath
		{
			get
			{
				return Path.Combine(this.folder, this.baseName + UiText.abD());
			}
		}

		private string HeaderIndexPath
		{
			get
			{
				return Path.Combine(this.folder, this.HeaderName + UiText.abc());
			}
		}

		private string HeaderDataPath
		{
			get
			{
				return Path.Combine(this.folder, this.HeaderName + UiText.abD());
			}
		}

		private string HeaderName
		{
			get
			{
				return this.baseName + UiText.abd();
			}
		}

		public bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}

		private void OpenStreams(FileMode mode)
		{
			this.indexStream = new FileStream(this.IndexPath, mode);
			this.dataStream = new FileStream(this.DataPath, mode);
		}

		/// <summary>
		/// Names must be unique, since Dictionary.Add throws on a duplicate. Add every column
		/// before reading or writing cells, because slot positions are computed from ColumnCount.
		/// </summary>
		public App.Core.t AddColumn(string name)
		{
			App.Core.t thisTableColumn = new App.Core.t(name);
			this.columns.Add(thisTableColumn);
			this.columnsByName.Add(name, thisTableColumn);
			return thisTableColumn;
		}

		/// <summary>
		/// Writes one slot at the index stream's current position, which the caller sets: bytes 0-7
		/// hold the data position, 8-11 the length, 12 the kind, in BitConverter's machine byte
		/// order.
		/// </summary>
		private bool WriteSlot(long position, int length, DataCache.ValueKind kind)
		{
			bool flag = true;
			byte[] array = new byte[this.slotSize];
			byte[] bytes = BitConverter.GetBytes(position);
			Buffer.BlockCopy(bytes, 0, array, 0, 8);
			bytes = BitConverter.GetBytes(length);
			Buffer.BlockCopy(bytes, 0, array, 8, 4);
			array[12] = (byte)kind;
			this.indexStream.Write(array, 0, array.Length);
			return flag;
		}

		private bool AppendEmptySlot()
		{
			if (this.seekIndexEnd)
			{
				this.indexStream.Seek(0L, SeekOrigin.End);
				this.seekIndexEnd = false;
			}
			return this.WriteSlot(0L, 0, DataCache.ValueKind.Empty);
		}

		/// <summary>
		/// Row-major slot number and its byte offset: with 3 columns, row 2 column 1 is slot 7 at
		/// offset 7 * 13 = 91.
		/// </summary>
		private int SlotOffset(int row, int column, out int slot)
		{
			slot = row * this.ColumnCount + column;
			int result = slot * this.slotSize;
			return result;
		}

		private void ReadSlot(out long position, out int length, out DataCache.ValueKind kind, int row, int column)
		{
			position = 0L;
			length = 0;
			kind = DataCache.ValueKind.Empty;
			int slot;
			int offset = this.SlotOffset(row, column, out slot);
			// A slot never written returns position 0, length 0 and Empty, which ReadData turns
			// into DBNull.
			if (slot < this.slotCount)
			{
				if (this.indexStream.Position != offset)
				{
					this.indexStream.Position = offset;
				}
				// Moving the index stream means a later append must seek to the end again.
				this.seekIndexEnd = true;
				byte[] array = new byte[this.slotSize];
				this.indexStream.Read(array, 0, array.Length);
				position = BitConverter.ToInt64(array, 0);
				length = BitConverter.ToInt32(array, 8);
				kind = (DataCache.ValueKind)array[12];
			}
		}

		/// <summary>
		/// A length of 0 reads nothing, and Deserialize then goes by the kind alone.
		/// </summary>
		private object ReadValue(long position, int length, DataCache.ValueKind kind)
		{
			this.seekDataEnd = true;
			object result = null;
			if (this.dataStream.Position != position)
			{
				this.dataStream.Position = position;
			}
			byte[] array = new byte[length];
			this.dataStream.Read(array, 0, length);
			result = this.Deserialize(array, kind);
			return result;
		}

		/// <summary>
		/// Overwrites an existing slot in place; for a slot past the end it first pads every
		/// missing slot with an empty one. Example: slotCount 4 and slot 7 appends empty slots 4, 5
		/// and 6, writes slot 7 and leaves slotCount at 8.
		/// </summary>
		private bool WriteSlotAt(long position, int length, DataCache.ValueKind kind, int row, int column)
		{
			int slot;
			int offset = this.SlotOffset(row, column, out slot);
			if (slot < this.slotCount)
			{
				this.indexStream.Position = offset;
			}
			else
			{
				long end = (long)this.slotCount * this.slotSize;
				if (this.indexStream.Position != end)
				{
					this.indexStream.Position = end;
				}
				while (slot > this.slotCount)
				{
					this.AppendEmptySlot();
					this.slotCount++;
				}
				this.slotCount++;
			}
			this.WriteSlot(position, length, kind);
			return true;
		}

		/// <summary>
		/// null and DBNull map to Empty with type DBNull; any type not listed, including Type
		/// objects, maps to Object.
		/// </summary>
		private DataCache.ValueKind GetValueKind(object value, out Type type)
		{
			DataCache.ValueKind result = DataCache.ValueKind.Empty;
			if (value != null && value != DBNull.Value)
			{
				type = value.GetType();
				if (type == typeof(string))
				{
					result = DataCache.ValueKind.Text;
				}
				else if (type == typeof(DateTime))
				{
					result = DataCache.ValueKind.Date;
				}
				else if (type == typeof(byte))
				{
					result = DataCache.ValueKind.Byte;
				}
				else if (type == typeof(short))
				{
					result = DataCache.ValueKind.Short;
				}
				else if (type == typeof(int))
				{
					result = DataCache.ValueKind.Integer;
				}
				else if (type == typeof(long))
				{
					result = DataCache.ValueKind.Long;
				}
				else if (type == typeof(float))
				{
					result = DataCache.ValueKind.Single;
				}
				else if (type == typeof(double))
				{
					result = DataCache.ValueKind.Double;
				}
				else if (type == typeof(bool))
				{
					result = DataCache.ValueKind.Boolean;
				}
				else if (type == typeof(decimal))
				{
					result = DataCache.ValueKind.Decimal;
				}
				else
				{
					result = DataCache.ValueKind.Object;
				}
			}
			else
			{
				type = typeof(DBNull);
			}
			return result;
		}

		/// <summary>
		/// Fixed-size kinds use BitConverter and Text uses CharacterSets.c. Object goes through the
		/// shared buffer with BinaryFormatter and is copied out as an array of exactly the
		/// serialized length.
		/// </summary>
		private byte[] Serialize(object value, out DataCache.ValueKind kind, out Type type)
		{
			kind = this.GetValueKind(value, out type);
			byte[] result;
			if (kind == DataCache.ValueKind.Empty)
			{
				result = new byte[0];
			}
			else if (kind == DataCache.ValueKind.Text)
			{
				result = CharacterSets.c((string)value);
			}
			else if (kind == DataCache.ValueKind.Date)
			{
				// Only Ticks is kept, so the DateTime comes back with Kind Unspecified.
				result = BitConverter.GetBytes(((DateTime)value).Ticks);
			}
			else if (kind == DataCache.ValueKind.Byte)
			{
				result = new byte[1];
				result[0] = (byte)value;
			}
			else if (kind == DataCache.ValueKind.Short)
			{
				result = BitConverter.GetBytes((short)value);
			}
			else if (kind == DataCache.ValueKind.Integer)
			{
				result = BitConverter.GetBytes((int)value);
			}
			else if (kind == DataCache.ValueKind.Long)
			{
				result = BitConverter.GetBytes((long)value);
			}
			else if (kind == DataCache.ValueKind.Single)
			{
				result = BitConverter.GetBytes((float)value);
			}
			else if (kind == DataCache.ValueKind.Double)
			{
				result = BitConverter.GetBytes((double)value);
			}
			else if (kind == DataCache.ValueKind.Boolean)
			{
				result = BitConverter.GetBytes((bool)value);
			}
			else if (kind == DataCache.ValueKind.Decimal)
			{
				// Decimals are stored as an 8-byte double and rebuilt with Convert.ToDecimal, so a
				// value comes back as the decimal nearest to that double.
				double number = Convert.ToDouble((decimal)value);
				result = BitConverter.GetBytes(number);
			}
			else
			{
				this.buffer.SetLength(0L);
				this.formatter.Serialize(this.buffer, value);
				int i = (int)this.buffer.Length;
				result = new byte[i];
				this.buffer.Position = 0L;
				this.buffer.Read(result, 0, i);
			}
			return result;
		}

		private object Deserialize(byte[] bytes, DataCache.ValueKind kind)
		{
			object result;
			if (kind == DataCache.ValueKind.Empty)
			{
				result = null;
			}
			else if (kind == DataCache.ValueKind.Text)
			{
				// Text is rebuilt by CharacterSets.A from the raw bytes, with the shared buffer
				// passed along.
				result = CharacterSets.A(this.buffer, bytes.Length, bytes);
			}
			else if (kind == DataCache.ValueKind.Date)
			{
				long ticks = BitConverter.ToInt64(bytes, 0);
				result = new DateTime(ticks);
			}
			else if (kind == DataCache.ValueKind.Byte)
			{
				result = bytes[0];
			}
			else if (kind == DataCache.ValueKind.Short)
			{
				result = BitConverter.ToInt16(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Integer)
			{
				result = BitConverter.ToInt32(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Long)
			{
				result = BitConverter.ToInt64(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Single)
			{
				result = BitConverter.ToSingle(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Double)
			{
				result = BitConverter.ToDouble(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Boolean)
			{
				result = BitConverter.ToBoolean(bytes, 0);
			}
			else if (kind == DataCache.ValueKind.Decimal)
			{
				double number = BitConverter.ToDouble(bytes, 0);
				result = Convert.ToDecimal(number);
			}
			else
			{
				MemoryStream serializationStream = new MemoryStream(bytes);
				result = this.formatter.Deserialize(serializationStream);
			}
			return result;
		}

		/// <summary>
		/// Writes this cache's column schema to the header cache and marks both caches to keep
		/// their files. Each column gives one header row per key of its a() map: column 0 holds the
		/// column name on the first such row and UiText.BQ() on the rest, and column 1 holds the
		/// Type key. Example: a column Age whose map has two keys gives rows (Age, first key) and
		/// (BQ, second key).
		/// </summary>
		public void Compact()
		{
			this.IsDirty = false;
			DataCache header = new DataCache(this.folder, this.HeaderName);
			header.IsDirty = false;
			header.AddColumn(UiText.EV());
			header.AddColumn(UiText.abE());
			// Clears any header from an earlier Compact so new rows are not mixed with old slots.
			header.Truncate();
			int row = 0;
			for (int i = 0; i < this.columns.Count; i++)
			{
				App.Core.t column = this.columns[i];
				Dictionary<Type, int> map = column.a();
				bool first = true;
				foreach (KeyValuePair<Type, int> keyValuePair in map)
				{
					Type key = keyValuePair.Key;
					header.SetData(first ? column.dgn : UiText.BQ(), row, 0);
					first = false;
					header.SetData(key, row, 1);
					row++;
				}
			}
			header.Dispose();
		}

		public void Truncate()
		{
			this.dataStream.SetLength(0L);
			this.indexStream.SetLength(0L);
		}

		/// <summary>
		/// Reverses Compact: a header row whose name is not UiText.BQ() starts a new column, and
		/// each row's Type is passed to the current column's A. Types are read with convert false
		/// so the stored Type objects come back unchanged. Counts come from file lengths, since the
		/// constructor does not compute them. Example: a 390-byte index with 3 columns gives 10
		/// records and 30 slots.
		/// </summary>
		public void Reload()
		{
			this.IsDirty = false;
			DataCache header = new DataCache(this.folder, this.HeaderName);
			header.AddColumn(UiText.EV());
			header.AddColumn(UiText.abE());
			// The header has 2 columns, so a 130-byte index gives 5 records and 10 slots.
			header.recordCount = (int)header.indexStream.Length / (this.slotSize * header.ColumnCount);
			header.slotCount = (int)header.indexStream.Length / this.slotSize;
			string emptyName = UiText.BQ();
			App.Core.t currentColumn = null;
			for (int i = 0; i < header.RecordCount; i++)
			{
				string text = Convert.ToString(header.GetData(i, 0));
				if (text != emptyName)
				{
					currentColumn = this.AddColumn(text);
				}
				Type fieldType = (Type)header.ReadData(i, 1, false);
				currentColumn.A(fieldType);
			}
			header.Dispose();
			this.recordCount = this.ColumnCount == 0 ? 0 : (int)this.indexStream.Length / (this.slotSize * this.ColumnCount);
			this.slotCount = (int)this.indexStream.Length / this.slotSize;
		}

		/// <summary>
		/// Failures while deleting are ignored.
		/// </summary>
		private void DeleteFiles()
		{
			try
			{
				File.Delete(this.DataPath);
				File.Delete(this.IndexPath);
			}
			catch
			{
			}
		}

		/// <summary>
		/// A slot with length 0 (unwritten, or written from null or DBNull) reads as DBNull. Other
		/// values go through the column's A only when convert is set and the column exists.
		/// </summary>
		private object ReadData(int row, int column, bool convert)
		{
			long num;
			int num2;
			DataCache.ValueKind kind;
			this.ReadSlot(out num, out num2, out kind, row, column);
			object obj = this.ReadValue(num, num2, kind);
			if (num2 > 0)
			{
				if (convert && this.columns.Count > column)
				{
					obj = this.columns[column].A(obj);
				}
			}
			else
			{
				obj = DBNull.Value;
			}
			return obj;
		}

		public object GetData(int row, int column)
		{
			return this.ReadData(row, column, true);
		}

		/// <summary>
		/// Every write appends new bytes and repoints the slot, so rewriting a cell leaves the old
		/// bytes in the data file. The column index must be below ColumnCount or the list indexer
		/// throws. RecordCount grows to row + 1 for any row past the current end.
		/// </summary>
		public void SetData(object value, int row, int column)
		{
			if (row >= this.recordCount)
			{
				this.recordCount = row + 1;
			}
			DataCache.ValueKind kind;
			Type type;
			byte[] array = this.Serialize(value, out kind, out type);
			this.columns[column].A(type);
			if (this.seekDataEnd)
			{
				this.dataStream.Seek(0L, SeekOrigin.End);
				this.seekDataEnd = false;
			}
			int num = array.Length;
			// Taken after the seek and before the write, so it is the offset of this value's first
			// byte.
			long position = this.dataStream.Position;
			this.dataStream.Write(array, 0, array.Length);
			this.WriteSlotAt(position, num, kind, row, column);
		}

		public int RecordCount
		{
			get
			{
				return this.recordCount;
			}
		}

		public int ColumnCount
		{
			get
			{
				return this.columns.Count;
			}
		}

		public string GetColumnName(int column)
		{
			return this.columns[column].dgn;
		}

		/// <summary>
		/// The streams are closed before deletion, since an open FileStream can block File.Delete.
		/// </summary>
		public void Dispose()
		{
			this.dataStream.Dispose();
			this.indexStream.Dispose();
			if (this.IsDirty)
			{
				this.DeleteFiles();
			}
		}
	}
}
