/*
 * Pairs any object with an integer index, both fixed once constructed.
 */
namespace App.Index
{
    using System;

    public class IndexedValue
    {
        public readonly object Value;
        public readonly int Index;

        public IndexedValue(object value, int index)
        {
            this.Value = value;
            Index = index;
        }
    }
}
