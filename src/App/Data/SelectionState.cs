/*
 * Holds the selection state of one MatchField: whether it is selected, available, pinned or
 * locked, its weight and its match algorithm. The setters keep these flags consistent with each
 * other. Changes to availability also add the field to, or remove it from, its owner's group.
 */
namespace App.Data
{
    using Matching;
    using System;

    public class SelectionState
    {
        private readonly MatchField field;
        private bool selected;
        private bool available;
        private int percent;
        private bool pinned;
        private bool locked;
        private MatchField.MatchAlgo state = MatchField.MatchAlgo.Exact;

        public SelectionState(MatchField field)
        {
            this.field = field;
        }

        /// <summary>
        /// Reports None whenever the field is not selected; when it is selected, a stored None is
        /// reported as Exact, so a selected field always has an algorithm.
        /// </summary>
        public MatchField.MatchAlgo GetState()
        {
            MatchField.MatchAlgo result = this.IsSelected() ? this.state : MatchField.MatchAlgo.None;
            if (this.IsSelected())
            {
                result = (this.state != MatchField.MatchAlgo.None) ? this.state : MatchField.MatchAlgo.Exact;
                return result;
            }
            result = MatchField.MatchAlgo.None;
            return result;
        }

        public void SetState(MatchField.MatchAlgo value)
        {
            this.state = value;
        }

        public bool IsSelected()
        {
            return this.selected;
        }

        /// <summary>
        /// Acts only on a real change; selecting also makes the field available, and deselecting
        /// makes it unavailable.
        /// </summary>
        public void SetSelected(bool value)
        {
            if (this.selected != value)
            {
                this.selected = value;
                this.SetAvailable(value);
            }
        }

        public bool IsAvailable()
        {
            return this.available;
        }

        /// <summary>
        /// The flags change only while the field itself is not selected; becoming unavailable
        /// clears selected and pinned, and becoming available clears the field's pending mark. The
        /// group is then synced in either case: a field with GroupId -1 is added when available,
        /// and a grouped field is removed when unavailable.
        /// </summary>
        public void SetAvailable(bool value)
        {
            if (!this.field.IsSelected())
            {
                this.available = value;
                if (!this.available)
                {
                    this.selected = false;
                    this.pinned = false;
                }
                else
                {
                    this.field.SetPending(false);
                }
            }
            if (this.field.Owner() != null)
            {
                if (this.available)
                {
                    if (this.field.GroupId() == -1)
                    {
                        this.field.Owner().AddToGroup(this.field);
                    }
                }
                else if (this.field.GroupId() != -1)
                {
                    this.field.Owner().RemoveFromGroup(this.field);
                }
            }
        }

        public float GetWeight()
        {
            // Weight is percent / 100; for example, a percent of 75 gives 0.75.
            float num = (float)(((double)Convert.ToInt32(this.percent)) / 100.0);
            return num;
        }

        public void SetWeight(float value)
        {
            // Converts by rounding to a whole percent; for example, 0.756 becomes 75.6 and then
            // 76, which reads back as 0.76.
            this.percent = Convert.ToInt32((float)(value * 100f));
        }

        public bool HasWeight()
        {
            return (this.percent > 0);
        }

        public int GetPercent()
        {
            return this.percent;
        }

        public void SetPercent(int value)
        {
            this.percent = value;
        }

        public bool IsPinned()
        {
            return this.pinned;
        }

        public void SetPinned(bool value)
        {
            // Pinning is refused for an unavailable field.
            this.pinned = this.IsAvailable() ? value : false;
        }

        public bool IsLocked()
        {
            // The stored lock counts only while the field is selected.
            return (this.locked && this.IsSelected());
        }

        public void SetLocked(bool value)
        {
            this.locked = value;
            if (this.locked)
            {
                // Locking forces selection, but unlocking leaves the selection as it is.
                this.SetSelected(true);
            }
        }

        public bool IsAvailableUnselected()
        {
            return (this.IsAvailable() && !this.IsSelected());
        }

        /// <summary>
        /// Passing true leaves the field available but not selected; passing false makes an
        /// available, unselected field unavailable.
        /// </summary>
        public void ToggleUnselected(bool value)
        {
            if (this.IsAvailableUnselected() != value)
            {
                if (value)
                {
                    this.SetSelected(false);
                    this.SetAvailable(true);
                }
                else if (!this.IsSelected())
                {
                    this.SetAvailable(false);
                }
            }
        }
    }
}
