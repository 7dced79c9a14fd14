/*
 * Formats a period field as month and four-digit year ("MMyyyy") after converting the stored value
 * to DateTime, and writes "000000" when no value is set.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DiefPA.Registros.Campos
{
    public class DataPeriodoDiefPa : Campo
    {
        public DataPeriodoDiefPa(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (this.Value == null)
                return "000000";
            
            return Value.To<System.DateTime>().ToString("MMyyyy");
        }
    }
}
