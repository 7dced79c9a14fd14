/*
 * Writes one K291 line per item in the list carried by the order that a parent K290 passes in,
 * giving the item code and quantity.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK291 : Registro, IRegistroFilho
    {
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _quantidade = new GaldeZa.DI.Sped.Campos.Numerico("QTD", 18, true, false, 6);

        public RegistroK291() : base("K291")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_codItem);
            AddField(_quantidade);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The as cast yields null for an empty key array or for a first key of another type,
            // and then no line is written.
            var registro = chaveRegistroSuperior.FirstOrDefault() as BlocoKImport.BlocoK290ProdConjOrdemDeProducao;

            if (registro != null)
            {
                Append(stringBuilder, registro.BlocoK291ProdConjItensProduzidosLista);
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                // This is a direct cast: an element of any other type throws InvalidCastException
                // rather than being skipped.
                var registroBlocoK = (BlocoKImport.BlocoK291ProdConjItensProduzidos)registro;
                // The two fields are reused and overwritten for each element.
                _codItem.Value = registroBlocoK.ItemCode;
                _quantidade.Value = registroBlocoK.Quantidade;

                AppendLine(stringBuilder);
            }
        }
    }
}
