/*
 * Writes one 0120 line per entry in the store's PisCofins0120List. The two field objects are
 * reused and both values are overwritten for each entry; an empty list writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0120 : Registro
    {
        private IContribStore _storeContrib;
        private Alpha mesReferencia = new Alpha("COD_EST", 60, false, false);
        private Alpha infComplementares = new Alpha("NOME", 90, false, false);

        public Registro0120(IContribStore storeContrib)
            : base("0120")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(mesReferencia);
            AddField<Alpha>(infComplementares);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var pisCofins = _storeContrib.PisCofins0120List;

            foreach (var item in pisCofins)
            {
                // The MMyyyy format gives two month digits followed by four year digits, six
                // characters in all.
                mesReferencia.Value = item.MesReferencia.ToString("MMyyyy");
                infComplementares.Value = item.InfComplementares;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
