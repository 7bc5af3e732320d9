using System;
using System.Collections.Generic;
namespace Dialogs
{
    /// <summary>
    /// this class it takes a numeric value and returns a string that will identify this value
    /// </summary>
    public class GeometricScale
    {
        /// <summary>
        /// Maps numbers onto a geometric list of limits, so values close in ratio share a label or
        /// a neighbouring label.
        /// </summary>
        public const int DefaultPrecision = 3;
        private System.Collections.Generic.List<double> limits;
        private float factor;
        public GeometricScale() : this(.6f)
        {
        }
        private double ratio = 1.05f;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="factor">
        /// represents the ratio between 2 / 3 consecutive values for the created intervals;
        /// the closer to 1, the smaller the ratio will be; use 0 for default;
        /// </param>
        public GeometricScale(float factor)
        {
            Factor = factor;
        }
        public float Factor
        {
            get
            {
                return factor;
            }
            set
            {
                factor = value;
                // A factor of 0 is replaced by 0.1 before the limits are built, but Factor still
                // returns 0.
                float e = factor == 0.0f ? .1f : factor;

                this.BuildLimits(e);
            }
        }
        private void BuildLimits(float value)
        {
            limits = new System.Collections.Generic.List<double>();
            // The ratio is 1 / factor capped at 1.05, so adjacent limits differ by at most 5%; for
            // the default 0.6, 1/0.6 is about 1.67, which is capped to 1.05. A factor of 1 or more
            // gets the finest ratio, 1.001, so the limits still grow and the list stays finite.
            ratio = 1f / value;
            ratio = Math.Max(1.001, Math.Min(1.05, ratio));

            double limit = (double)1;
            // Fills the upward limits from 1 until multiplying reaches infinity, so the list
            // covers the whole positive double range.
            while (limit < double.MaxValue)
            {
                try
                {
                    limits.Add(limit);
                }
                catch
                {
                }
                limit *= ratio;
            }
            limit = (double)1;

            double previous;
            previous = ratio;

            // Inserts smaller limits in front until dividing no longer changes the value, so the
            // list goes down toward the smallest positive doubles and stays in ascending order.
            while (true)
            {
                if (previous == limit)
                {
                    break;
                }

                previous = limit;
                limit = limit / ratio;
                limits.Insert(0, limit);
            }

        }

        /// <summary>
        /// Rounds up: 7 gives 4, and 1 gives 1, so the search step never reaches 0.
        /// </summary>
        private int Half(int value)
        {
            int e;
            int g = value / 2;
            int m = value - g;
            e = Math.Max(g, m);
            return e;
        }

        /// <summary>
        /// Binary search for the nearest limit to the absolute value; the sign is put back by
        /// negating the index, so -x maps to minus the index of x.
        /// </summary>
        private int FindIndex(double value)
        {
            bool negative = value < 0;
            value = Math.Abs(value);
            int index = Half(limits.Count);
            int step = Half(index);

            double x;
            do
            {
                x = limits[index];
                if (value > x)
                {
                    index += step;
                    if (index >= limits.Count)
                    {
                        index = limits.Count - 1;
                    }
                }
                else if (value < x)
                {
                    index -= step;
                    if (index < 0)
                    {
                        index = 0;
                    }
                }
                else
                {
                    break;
                }
                if (step == 1)
                {
                    break;
                }
                step = Half(step);

            } while (true);

            // After the search, the neighbours on each side are checked so the closest limit wins.
            if (index > 0)
            {
                double lim = limits[index - 1];
                if (Math.Abs(value - x) > Math.Abs(value - lim))
                {
                    index--;
                }
            }
            if (index < limits.Count - 1 )
            {
                double lim = limits[index + 1];
                if (Math.Abs(value - x) > Math.Abs(value - lim))
                {
                    index++;
                }
            }


            if (!negative)
            {
                return index;
            }
            //negative part
            return -index;
        }

        /// <summary>
        /// Puts each 16 bits of the index into one of three chars, so each index has its own label.
        /// </summary>
        private String Encode(int value)
        {
            char[] e = new char[(int)3];
            for (int g = 0; g < (int)3; g++)
            {
                char m = (char)(value & 0xFFFF);
                value >>= 16;
                e[g] = (char)m;
            }
            return new String(e);
        }
        public System.Collections.Generic.List<String> GetNeighbourLabels(Object value)
        {
            System.Collections.Generic.List<String> labels = new System.Collections.Generic.List<String>();
            double number;

            String text;
            text = value != null ? value.ToString() : UiText.BQ();

            // Text that does not parse as a number gets a random value, so such values rarely
            // share labels with each other.
            if (!double.TryParse(text, out number))
            {
                Random random;
                random = new Random();
                number = random.Next((int)int.MaxValue);
            }
            int index;
            index = ((int)FindIndex(number));
            // The value's own bucket plus its neighbours, so numbers just across a limit still
            // share a label.
            labels.Add(Encode(index));
            if (index > 0)
            {
                labels.Add(Encode(index - 1));
            }
            if (index < limits.Count - 1)
            {
                labels.Add(Encode(index + 1));
            }
            return labels;
        }
    }
}
