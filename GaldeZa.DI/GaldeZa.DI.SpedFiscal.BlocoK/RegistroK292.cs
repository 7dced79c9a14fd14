/*
 * Writes one K292 line per consumed input listed on the order that a parent K290 passes in, with
 * item code and quantity. It works like K291 but reads the consumed-inputs list.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK292 : Registro, IRegistroFilho
    {
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _quantidade = new GaldeZa.DI.Sped.Campos.Numerico("QTD", 18, true, false, 6);

        public RegistroK292() : base("K292")
        {
            // The fields are registered directly here, item code first and then quantity.
            AddField(_codItem);
            AddField(_quantidade);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Nothing is written unless the first key is a BlocoK290ProdConjOrdemDeProducao.
            var registro = chaveRegistroSuperior.FirstOrDefault() as BlocoKImport.BlocoK290ProdConjOrdemDeProducao;

            if (registro != null)
            {
                Append(stringBuilder, registro.BlocoK292ProdConjIsnumosConsumidosLista);
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                // Any element of another type throws InvalidCastException.
                var registroBlocoK = (BlocoKImport.BlocoK292ProdConjIsnumosConsumidos)registro;
                _codItem.Value = registroBlocoK.ItemCode;
                _quantidade.Value = registroBlocoK.Quantidade;

                AppendLine(stringBuilder);
            }
        }
    }
}
