/*
 * Writes one 0120 row for each item in the injected IContribStore's PisCofins0120List. The
 * constructor registers the two Alpha fields once. Append then overwrites those same field objects
 * for each item before AppendLine emits the row.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0120 : Registro
    {
        readonly IContribStore _storeContrib;
        readonly Alpha mesReferencia = new Alpha("COD_EST", 60, false);
        readonly Alpha infComplementares = new Alpha("NOME", 90, false);

        public Registro0120(IContribStore storeContrib)
            : base("0120")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(mesReferencia);
            AddField(infComplementares);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var p0120 in _storeContrib.PisCofins0120List)
            {
                // MMyyyy writes the month first and then the four-digit year, so a September value
                // becomes 09 followed by its year.
                mesReferencia.Value = p0120.MesReferencia.ToString("MMyyyy");
                infComplementares.Value = p0120.InfComplementares;
                AppendLine(stringBuilder);
            }
        }
    }
}
