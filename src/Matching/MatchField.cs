/*
 * Models one match field: its name and alias, flags for selection, pending, marking and grouping,
 * and per-definition SelectionState records with a current index. The Current… members and the
 * algorithm, order and score members act on the record at currentIndex, so callers position it
 * with ResetIndex, MoveToIndex or MoveNext first. Most getters return false for a disabled field,
 * and states chain: IsFinal needs IsPrepared, which needs HasPendingState. SetMarked and
 * SetGroupId also change sibling fields reached through the owning FieldCollection. ParseAlgo and
 * FormatAlgo convert between MatchAlgo and display text.
 */
namespace Matching
{
	using System;
	using System.Collections.Generic;
	using App.Data;
	using App.Editors;
	using App.Index;

	public class MatchField
	{
		private static string NewMatchText()
		{
			return "New Match";
		}

		private static string DefaultAlgoText()
		{
			return "Soundex";
		}

		private static string ExactAlgoText()
		{
			return "Exact";
		}

		private static string FuzzyAlgoText()
		{
			return "Fuzzy";
		}

		private static string AcronymAlgoText()
		{
			return "Acronym";
		}

		public enum MatchAlgo : int
		{
			None,
			Exact,
			Fuzzy,
			Phonetic
		}

		public enum AlgoSentinel : int
		{
			Unset = -1,
			Invalid = -2
		}

		/// <summary>
		/// Unknown text parses as None, including the "Soundex" that FormatAlgo gives for None;
		/// "Acronym" maps to Phonetic.
		/// </summary>
		public static MatchField.MatchAlgo ParseAlgo(string text)
		{
			MatchField.MatchAlgo algo = MatchField.MatchAlgo.None;
			if (text == MatchField.ExactAlgoText())
			{
				algo = MatchField.MatchAlgo.Exact;
			}
			else if (text == MatchField.FuzzyAlgoText())
			{
				algo = MatchField.MatchAlgo.Fuzzy;
			}
			else if (text == MatchField.AcronymAlgoText())
			{
				algo = MatchField.MatchAlgo.Phonetic;
			}
			return algo;
		}

		/// <summary>
		/// Any value without its own case, such as None, formats as "Soundex".
		/// </summary>
		public static string FormatAlgo(MatchField.MatchAlgo algo)
		{
			string str = null;
			switch (algo)
			{
				case MatchField.MatchAlgo.Exact:
					{
						str = MatchField.ExactAlgoText();
						break;
					}
				case MatchField.MatchAlgo.Fuzzy:
					{
						str = MatchField.FuzzyAlgoText();
						break;
					}
				case MatchField.MatchAlgo.Phonetic:
					{
						str = MatchField.AcronymAlgoText();
						break;
					}
				default:
					{
						str = MatchField.DefaultAlgoText();
						break;
					}
			}
			return str;
		}

		public const int NoIndex = -1;

		public const int NoGroup = -1;

		private readonly ColorPalette records;

		private FieldCollection owner;

		/// <summary>
		/// Name starts at the placeholder that IsNameChanged compares against; alias starts at the
		/// same text.
		/// </summary>
		private string name = MatchField.NewMatchText();

		private string alias = MatchField.NewMatchText();

		private int level = -1;

		private string text = "";

		private bool selected;

		private bool pending;

		private bool enabled = true;

		private Type valueType;

		private cymetix.Data.Format.FieldFormatMapper.SpecTypes specType;

		private bool marked;

		private bool confirmed;

		private int sortOrder;

		private int currentIndex;

		private bool prepared;

		private bool final = true;

		private int checkpoint = -1;

		/// <summary>
		/// Starts at NoGroup; SetGroupId gives a taken id's previous holder this field's old id.
		/// </summary>
		private int groupId = -1;

		public MatchField()
		{
			// The palette starts with one record, so Current() works at index 0 before any
			// AddRecord.
			this.records = new ColorPalette(this);
		}

		private SelectionState Current()
		{
			return this.records.A(this.currentIndex);
		}

		public FieldCollection Owner()
		{
			return this.owner;
		}

		public void SetOwner(FieldCollection value)
		{
			this.owner = value;
		}

		public virtual string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string Alias()
		{
			return this.alias;
		}

		public void SetAlias(string value)
		{
			this.alias = value;
		}

		public bool IsNameChanged()
		{
			return this.Name != MatchField.NewMatchText();
		}

		public int Level()
		{
			return this.level;
		}

		public void SetLevel(int value)
		{
			this.level = value;
		}

		public string Text
		{
			get { return this.text; }
		}

		public void SetText(string value)
		{
			this.text = value;
		}

		public bool IsSelected()
		{
			return this.IsEnabled() && this.selected;
		}

		/// <summary>
		/// Selecting also clears pending and turns off the current record's available flag.
		/// </summary>
		public void SetSelected(bool value)
		{
			this.selected = value;
			if (this.selected)
			{
				this.pending = false;
				this.SetCurrentChecked(false);
			}
		}

		public bool IsPending()
		{
			return this.IsEnabled() && this.pending;
		}

		public void SetPending(bool value)
		{
			// Pending can be turned on only while no record is available and the field is not
			// selected; otherwise it is forced to false.
			this.pending = (!this.HasSelectedRecord() && !this.IsSelected() ? value : false);
		}

		/// <summary>
		/// A disabled field reports false without looking at its records.
		/// </summary>
		public bool HasSelectedRecord()
		{
			bool flag = false;
			if (this.IsEnabled())
			{
				for (int i = 0; i < this.records.A(); i++)
				{
					if (this.records.A(i).IsAvailable())
					{
						flag = true;
						break;
					}
				}
			}
			return flag;
		}

		public bool IsEnabled()
		{
			return this.enabled;
		}

		public void SetEnabled(bool value)
		{
			this.enabled = value;
		}

		public bool IsCurrentChecked()
		{
			return this.Current().IsAvailable();
		}

		public void SetCurrentChecked(bool value)
		{
			this.Current().SetAvailable(value);
		}

		public void SetCurrentValue(bool value)
		{
			this.Current().SetSelected(value);
		}

		public bool IsCurrentActive()
		{
			return this.IsEnabled() && this.Current().IsSelected();
		}

		public void SetCurrentFlag(bool value)
		{
			this.Current().ToggleUnselected(value);
		}

		public bool IsCurrentMarked()
		{
			return this.IsEnabled() && this.Current().IsAvailableUnselected();
		}

		public void SetCurrentMarked(bool value)
		{
			this.Current().SetPinned(value);
		}

		public bool IsCurrentFinal()
		{
			return this.IsEnabled() && this.Current().IsPinned();
		}

		/// <summary>
		/// True when the field is selected, has an available record, or is pending; SetMarked and
		/// IsPrepared both depend on it.
		/// </summary>
		public bool HasPendingState()
		{
			return this.IsSelected() || this.HasSelectedRecord() || this.IsPending();
		}

		public Type ValueType
		{
			get { return this.valueType; }
		}

		public void SetValueType(Type value)
		{
			this.valueType = value;
		}

		public cymetix.Data.Format.FieldFormatMapper.SpecTypes SpecType()
		{
			return this.specType;
		}

		public void SetSpecType(cymetix.Data.Format.FieldFormatMapper.SpecTypes value)
		{
			this.specType = value;
		}

		public void SetAlgo(MatchField.MatchAlgo value)
		{
			this.Current().SetState(value);
		}

		public MatchField.MatchAlgo Algo()
		{
			return this.Current().GetState();
		}

		public bool IsAlgoSet()
		{
			return this.Current().HasWeight();
		}

		public void SetCheckpoint(int value)
		{
			this.Current().SetPercent(value);
		}

		public int GetOrder()
		{
			return this.Current().GetPercent();
		}

		public void SetScore(float value)
		{
			this.Current().SetWeight(value);
		}

		public float Score()
		{
			return this.Current().GetWeight();
		}

		public void SetCurrentLocked(bool value)
		{
			this.Current().SetLocked(value);
		}

		public bool IsCurrentLocked()
		{
			return this.IsEnabled() && this.Current().IsLocked();
		}

		public bool IsMarked()
		{
			return this.marked;
		}

		/// <summary>
		/// Marking takes effect only with a pending state. It sets prepared, clears confirmed and
		/// final, and resets every other marked field of the owner, so among the owner's fields
		/// only this one stays marked. It needs a non-null owner. Passing false clears only this
		/// field's marked flag and leaves prepared and final unchanged.
		/// </summary>
		public void SetMarked(bool value)
		{
			if (value)
			{
				if (this.HasPendingState())
				{
					this.marked = true;
					this.confirmed = false;
					this.prepared = true;
					this.final = false;
					for (int i = 0; i < this.Owner().RecordCount; i++)
					{
						MatchField other = this.Owner().A(i);
						if (other != this && other.IsMarked())
						{
							other.prepared = false;
							other.marked = false;
							other.confirmed = false;
							other.final = false;
						}
					}
					return;
				}
			}
			else
			{
				this.marked = false;
			}
		}

		public bool IsConfirmed()
		{
			return this.confirmed && this.IsMarked();
		}

		/// <summary>
		/// Ignored unless marked; final is set to the same value.
		/// </summary>
		public void SetConfirmed(bool value)
		{
			if (this.IsMarked())
			{
				this.confirmed = value;
				this.final = value;
			}
		}

		public int GetSortOrder()
		{
			return this.sortOrder;
		}

		public void SetSortOrder(int value)
		{
			this.sortOrder = value;
		}

		public int RecordCount()
		{
			return this.records.A();
		}

		public int CurrentIndex()
		{
			return this.currentIndex;
		}

		/// <summary>
		/// Prepared alone is not enough: the field must also still have a pending state.
		/// </summary>
		public bool IsPrepared()
		{
			return this.prepared && this.HasPendingState();
		}

		public void SetPrepared(bool value)
		{
			this.prepared = value;
		}

		/// <summary>
		/// Final therefore also depends on prepared and on the pending state.
		/// </summary>
		public bool IsFinal()
		{
			return this.final && this.IsPrepared();
		}

		public void SetFinal(bool value)
		{
			this.final = value;
		}

		public int GetCheckpoint()
		{
			return this.checkpoint;
		}

		public void SetGroupCheckpoint(int value)
		{
			this.checkpoint = value;
		}

		public int GroupId()
		{
			return this.groupId;
		}

		/// <summary>
		/// If another field of the owner already holds the new id, it takes this field's old id.
		/// With this field in group 2 and another in group 5, SetGroupId(5) leaves them at 5 and 2.
		/// Setting NoGroup, or having no owner, skips this step.
		/// </summary>
		public void SetGroupId(int value)
		{
			if (value != MatchField.NoGroup && this.Owner() != null)
			{
				for (int i = 0; i < this.Owner().RecordCount; i++)
				{
					MatchField other = this.Owner().A(i);
					if (other != this && other.GroupId() == value)
					{
						other.groupId = this.groupId;
					}
				}
			}
			this.groupId = value;
		}

		/// <summary>
		/// Clears the available flag on every record, even on a disabled field.
		/// </summary>
		public void ClearSelections()
		{
			for (int i = 0; i < this.records.A(); i++)
			{
				this.records.A(i).SetAvailable(false);
			}
		}

		public void ResetIndex()
		{
			this.currentIndex = 0;
		}

		/// <summary>
		/// Out-of-range indexes are ignored, and the current record stays where it was.
		/// </summary>
		public void MoveToIndex(int index)
		{
			if (index >= 0 && index < this.records.A())
			{
				this.currentIndex = index;
			}
		}

		/// <summary>
		/// Stops at the last record and returns false there. A loop started after ResetIndex visits
		/// each record once; with three records it returns true twice.
		/// </summary>
		public bool MoveNext()
		{
			bool flag = false;
			if (this.currentIndex < this.records.A() - 1)
			{
				this.currentIndex++;
				flag = true;
			}
			return flag;
		}

		public void AddRecord()
		{
			this.records.A(new SelectionState(this));
		}

		public void RemoveRecord(int index)
		{
			this.records.a(index);
		}

		/// <summary>
		/// Collects the positions of available records; unlike HasSelectedRecord, it does not check
		/// IsEnabled.
		/// </summary>
		public List<int> GetSelectedIndexes()
		{
			List<int> nums = new List<int>();
			for (int i = 0; i < this.records.A(); i++)
			{
				if (this.records.A(i).IsAvailable())
				{
					nums.Add(i);
				}
			}
			return nums;
		}

		/// <summary>
		/// The field's per-definition SelectionState records, in definition order. It starts with
		/// the record of the first definition, so a new field always has a current record.
		/// </summary>
		public class ColorPalette
		{
			private readonly List<SelectionState> items = new List<SelectionState>();

			public ColorPalette(MatchField owner)
			{
				this.items.Add(new SelectionState(owner));
			}

			public int A()
			{
				return this.items.Count;
			}

			public SelectionState A(int index)
			{
				return this.items[index];
			}

			public void A(SelectionState item)
			{
				this.items.Add(item);
			}

			public void a(int index)
			{
				this.items.RemoveAt(index);
			}
		}
	}
}
