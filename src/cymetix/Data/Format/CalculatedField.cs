/*
 * Base for fields whose values are computed from other output fields, found through
 * BindToOutputList.
 */
namespace cymetix.Data.Format {
    using App.Index;
    
    public abstract class CalculatedField : CommonField {             
        public abstract bool BindToOutputList(FieldCollection outputList);

        public CalculatedField() {
        }
    }
}
