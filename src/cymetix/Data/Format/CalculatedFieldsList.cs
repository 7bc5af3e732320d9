/*
 * Holds a typed list of multi-field calculated fields and applies the list-wide operations.
 * BindToOutputList binds the fields in order and stops at the first failure, so later fields are
 * not rebound by that call. SubstituteFields acts only on entries of the non-cumulative subtype
 * and appends their substitution fields to the output list. Call it after binding, because binding
 * creates those substitution fields.
 */
namespace cymetix.Data.Format
{
    using App.Index;
    using System.Collections.Generic;


    public class CalculatedFieldsList<T> where T : CalculatedFieldFromMany {


        private List<T> internalCalculatedFieldList = new List<T>();



        public T this[int index] {
            get {
                return internalCalculatedFieldList[index];
            }
        }

        public int Count {
            get {
                return internalCalculatedFieldList.Count;
            }
        }

        public void Clear() {
            internalCalculatedFieldList.Clear();
        }

        public void Add(T calculatedFieldFromMany) {
            internalCalculatedFieldList.Add(calculatedFieldFromMany);
        }

        public void RemoveAt(int index) {
            internalCalculatedFieldList.RemoveAt(index);
        }

        public bool Remove(T calculatedFieldFromMany) {
            return internalCalculatedFieldList.Remove(calculatedFieldFromMany);
        }
        
        public bool BindToOutputList(FieldCollection outputList) {
            bool allBinded = true;
            for (int i = 0; i < internalCalculatedFieldList.Count; i++) {
                T cField = internalCalculatedFieldList[i];
                if (!((CalculatedField)cField).BindToOutputList(outputList)) {
                    allBinded = false;
                    break;
                }
            }
            return allBinded;
        }
        public void SubstituteFields(FieldCollection outputFieldsList) {
            for (int i = 0; i < Count; i++) {                
                if (this[i] is CalculatedFieldFromManyWithoutCumulativeField) {
                    (this[i] as CalculatedFieldFromManyWithoutCumulativeField).SubstituteFields(outputFieldsList);
                }
            }
        }
    }
}
