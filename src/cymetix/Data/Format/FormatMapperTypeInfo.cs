/*
 * Holds nine public flags, each false until set, recording whether first name, last name, full
 * name, address, state, company, zip, city or country is present.
 */
namespace cymetix.Data.Format
{
    public class FormatMapperTypeInfo
    {
        public bool FirstNameExists = false;
        public bool LastNameExists = false;
        public bool FullNameExists = false;
        public bool AddressExists = false;
        public bool StateExists = false;
        public bool CompanyExists = false;
        public bool ZipExists = false;
        public bool CityExists = false;
        public bool CountryExists = false;
    }
}
