/*
 * Stores one sorted run of fixed 12-byte records (group, subgroup and value as 4-byte ints) in its
 * own temporary file. WriteRun sorts the records, writes them once and rewinds. MoveNext then
 * reads them back in order into current and sets ended when the position reaches the written
 * length. Compare orders by group, then subgroup, then value. It serves both the in-memory sort
 * and ExternalSorter's merge.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ColumnMapping
{
	internal class SortRun : IDisposable
	{
		public SortRun(string tempFolder, int count)
		{
			string path = Path.Combine(tempFolder, Guid.NewGuid().ToString());
			this.count = count;
			int bufferSize = 1024;
			this.stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None, bufferSize);
		}

		public long Length()
		{
			return this.length;
		}

		public bool IsEnded()
		{
			return this.ended;
		}

		/// <summary>
		/// Records beyond count are removed from the caller's list before sorting, so only the
		/// filled slots are sorted and written.
		/// </summary>
		public void WriteRun(List<SortRecord> records, int count)
		{
			this.stream.Position = 0L;
			bool flag = count < records.Count;
			if (flag)
			{
				records.RemoveRange(count, records.Count - count);
			}
			records.Sort(new Comparison<SortRecord>(SortRun.Compare));
			for (int i = 0; i < count; i++)
			{
				SortRecord record = records[i];
				this.stream.Write(BitConverter.GetBytes(record.Group), 0, 4);
				this.stream.Write(BitConverter.GetBytes(record.Subgroup), 0, 4);
				this.stream.Write(BitConverter.GetBytes(record.Value), 0, 4);
			}
			// length marks the end of the written data. MoveNext stops there.
			this.length = this.stream.Position;
			this.stream.Flush();
			// Rewinds so the first MoveNext reads the first record.
			this.stream.Position = 0L;
		}

		public static int Compare(SortRecord left, SortRecord right)
		{
			// The same reference counts as equal without comparing fields.
			bool flag = left == right;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				int num = 0;
				bool flag2 = left.Group > right.Group;
				if (flag2)
				{
					num = 1;
				}
				else
				{
					bool flag3 = left.Group < right.Group;
					if (flag3)
					{
						num = -1;
					}
					else
					{
						bool flag4 = left.Subgroup > right.Subgroup;
						if (flag4)
						{
							num = 1;
						}
						else
						{
							bool flag5 = left.Subgroup < right.Subgroup;
							if (flag5)
							{
								num = -1;
							}
							else
							{
								bool flag6 = left.Value > right.Value;
								if (flag6)
								{
									num = 1;
								}
								else
								{
									bool flag7 = left.Value < right.Value;
									if (flag7)
									{
										num = -1;
									}
									else
									{
										num = 0;
									}
								}
							}
						}
					}
				}
				result = num;
			}
			return result;
		}

		public void MoveNext()
		{
			bool flag = !this.IsEnded();
			if (flag)
			{
				// Once the run has ended, further calls change nothing, and current keeps the last
				// record read.
				bool flag2 = this.stream.Position >= this.Length();
				if (flag2)
				{
					this.ended = true;
				}
				else
				{
					// Only the first 4-byte read is checked. The next two reads take the rest of
					// the record as present.
					bool flag3 = this.stream.Read(this.readBuffer, 0, 4) > 0;
					if (flag3)
					{
						this.current.Group = BitConverter.ToInt32(this.readBuffer, 0);
						this.stream.Read(this.readBuffer, 0, 4);
						this.current.Subgroup = BitConverter.ToInt32(this.readBuffer, 0);
						this.stream.Read(this.readBuffer, 0, 4);
						this.current.Value = BitConverter.ToInt32(this.readBuffer, 0);
					}
					else
					{
						this.ended = true;
					}
				}
			}
		}

		public void Dispose()
		{
			this.stream.Close();
			this.stream.Dispose();
		}

		private readonly FileStream stream;

		public readonly SortRecord current = new SortRecord();

		private byte[] readBuffer = new byte[4];

		private readonly int count;

		private long length;

		private bool ended;
	}
}
