/*
 * Writes the K215 child lines under a K210: one line for each destination item passed in, holding
 * the item code and the quantity.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK215 : Registro, IRegistroFilho
    {
        readonly Alpha _codItemDestino = new Alpha("COD_ITEM_DES", length: 60);
        readonly Numerico _qtdDestino = new Numerico("QTD_DES", 18, true, false, scale: 3);
        public RegistroK215() : base("K215")
        {
            AddField(_codItemDestino);
            AddField(_qtdDestino);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> registros)
        {
            // Members are bound at run time through dynamic, so each element must expose
            // CodItemDestino and QtdDestino or binding throws a RuntimeBinderException. An empty
            // sequence writes no lines.
            foreach (dynamic registro in registros)
            {
                _codItemDestino.Value = registro.CodItemDestino;
                _qtdDestino.Value = registro.QtdDestino;

                AppendLine(stringBuilder);
            }
        }
    }
}
