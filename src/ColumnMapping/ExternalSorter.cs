/*
 * Builds a disk-based lookup from (group, subgroup) keys to lists of int values. Add fills a fixed
 * in-memory buffer, and each full buffer is sorted and written as a SortRun file. Sort, which the
 * first Find also triggers, merges all runs into one index file and drops exact duplicate records.
 * For each key it records the offset and count of that key's values in a SortedList. Find then
 * seeks to that slice and reads the values back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ColumnMapping
{
	internal class SortRecord
	{
		public int Group;

		public int Subgroup;

		public int Value;
	}

	public class ExternalSorter
	{
		public ExternalSorter(int bufferSize, string tempFolder)
		{
			this.bufferSize = bufferSize;
			this.tempFolder = tempFolder;
			// A random name under tempFolder keeps sorters from clashing. The file is opened with
			// no sharing.
			string path = Path.Combine(tempFolder, Guid.NewGuid().ToString());
			this.indexStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None, bufferSize * 4);
			// Pre-filled so Add can assign by index. bufferIndex starts at -1, meaning the buffer
			// is empty.
			this.buffer = new List<SortRecord>(bufferSize);
			for (int i = 0; i < bufferSize; i++)
			{
				this.buffer.Add(new SortRecord());
			}
		}

		public bool IsSorted()
		{
			return this.sorted;
		}

		public void Add(int group, int subgroup, int value)
		{
			// With bufferSize 3, the first three calls fill slots 0 to 2. The fourth call raises
			// the index to 3, flushes those three records and stores its record in slot 0.
			this.bufferIndex++;
			bool flag = this.bufferIndex == this.bufferSize;
			if (flag)
			{
				this.FlushBuffer(this.bufferSize);
				this.bufferIndex = 0;
			}
			this.buffer[this.bufferIndex] = new SortRecord
			{
				Group = group,
				Subgroup = subgroup,
				Value = value
			};
		}

		private void FlushBuffer(int count)
		{
			bool flag = count > 0;
			if (flag)
			{
				// The run sorts and writes the first count records of the shared buffer.
				SortRun run = new SortRun(this.tempFolder, count);
				this.runs.Add(run);
				run.WriteRun(this.buffer, count);
			}
		}

		public void Sort()
		{
			// bufferIndex + 1 is the number of records still buffered. When it is 0 (index -1),
			// nothing is written.
			this.FlushBuffer(this.bufferIndex + 1);
			bool flag = this.runs.Count > 0;
			if (flag)
			{
				// Loads each run's first record so that current holds valid data before the merge.
				for (int i = this.runs.Count - 1; i >= 0; i--)
				{
					SortRun run = this.runs[i];
					run.MoveNext();
				}
				long currentKey = 0L;
				long count = 0L;
				SortRecord last = new SortRecord();
				while (this.runs.Count > 0)
				{
					int index = 0;
					SortRun run = this.runs[0];
					// A linear scan finds the smallest current record. Ties keep the earlier run.
					for (int j = 0; j < this.runs.Count; j++)
					{
						SortRun other = this.runs[j];
						bool flag2 = SortRun.Compare(other.current, run.current) < 0;
						if (flag2)
						{
							run = other;
							index = j;
						}
					}
					// Packs group into the high 32 bits and subgroup into the low 32. For example,
					// group 1 and subgroup 2 give 0x0000000100000002.
					long key = this.MakeKey((long)run.current.Group, (long)run.current.Subgroup);
					bool flag3 = key != currentKey;
					if (flag3)
					{
						bool flag4 = !this.offsets.ContainsKey(key);
						if (flag4)
						{
							this.offsets.Add(key, 0L);
						}
						// Closes the previous key's slice. currentKey starts at 0, which
						// StoreOffset ignores.
						this.StoreOffset(currentKey, count);
						count = 0L;
						currentKey = key;
					}
					// A record is stored only when it differs from the last one written, so exact
					// duplicates within or across runs appear once.
					bool flag5 = SortRun.Compare(last, run.current) != 0;
					if (flag5)
					{
						last.Group = run.current.Group;
						last.Subgroup = run.current.Subgroup;
						last.Value = run.current.Value;
						this.indexStream.Write(BitConverter.GetBytes(run.current.Value), 0, 4);
						count += 1L;
					}
					run.MoveNext();
					// A run is disposed and removed once MoveNext finds no more records.
					bool flag6 = run.IsEnded();
					if (flag6)
					{
						this.runs[index].Dispose();
						this.runs.RemoveAt(index);
					}
				}
				this.StoreOffset(currentKey, count);
			}
			this.indexStream.Flush();
			this.offsets.TrimExcess();
			this.sorted = true;
		}

		private void StoreOffset(long key, long count)
		{
			bool flag = key != 0L;
			if (flag)
			{
				// The slice starts count * 4 bytes before the current position. For example,
				// position 40 with count 3 gives offset 28. The pair is then packed like a key,
				// with the offset high and the count low.
				long offset = (long)((int)this.indexStream.Position) - count * 4L;
				long value = this.MakeKey(offset, count);
				this.offsets[key] = value;
			}
		}

		private long MakeKey(long high, long low)
		{
			high <<= 32;
			// Masking low stops a negative value from setting the high 32 bits.
			return high | (low & 4294967295L);
		}

		private void SplitKey(long key, out int high, out int low)
		{
			low = (int)(key & 4294967295L);
			key >>= 32;
			high = (int)key;
		}

		public List<int> FindByHash(int group, string text)
		{
			// string.GetHashCode can differ between processes, so lookups must use hashes made in
			// the same process that added them.
			return this.Find(group, text.GetHashCode());
		}

		public List<int> Find(int group, int subgroup)
		{
			// Sort runs once. Later calls reuse the index.
			bool flag = !this.sorted;
			if (flag)
			{
				this.Sort();
			}
			List<int> list = new List<int>();
			long key = this.MakeKey((long)group, (long)subgroup);
			long entry;
			bool flag2 = this.offsets.TryGetValue(key, out entry);
			if (flag2)
			{
				int offset;
				int count;
				this.SplitKey(entry, out offset, out count);
				this.indexStream.Position = (long)offset;
				byte[] array = new byte[4 * count];
				this.indexStream.Read(array, 0, 4 * count);
				for (int i = 0; i < count; i++)
				{
					list.Add(BitConverter.ToInt32(array, i * 4));
				}
			}
			return list;
		}

		/// <summary>
		/// Clears only the key table. sorted stays true, so later Find calls return empty lists.
		/// </summary>
		public void Clear()
		{
			this.offsets.Clear();
		}

		private readonly int bufferSize;

		private readonly List<SortRecord> buffer;

		private readonly string tempFolder;

		private readonly FileStream indexStream;

		private readonly List<SortRun> runs = new List<SortRun>();

		private int bufferIndex = -1;

		private SortedList<long, long> offsets = new SortedList<long, long>();

		private byte[] readBuffer = new byte[4];

		private bool sorted;
	}
}
