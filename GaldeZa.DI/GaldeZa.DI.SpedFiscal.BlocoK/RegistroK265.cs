/*
 * Writes the K265 child lines under a K260: one line for each consumed item passed in, with the
 * item code, the consumed quantity and the returned quantity.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK265 : Registro, IRegistroFilho
    {
        readonly Alpha _codItem = new Alpha("COD_ITEM", length: 60);
        readonly Numerico _qtdConsumida = new Numerico("QTD_CONS", 18, true, false, scale: 3);
        readonly Numerico _qtdRetorno = new Numerico("QTD_RET", 18, true, false, scale: 3);
        public RegistroK265() : base("K265")
        {
            AddField(_codItem);
            AddField(_qtdConsumida);
            AddField(_qtdRetorno);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> registros)
        {
            // Each element is read through dynamic binding and must expose CodItem, QtdConsumida
            // and QtdRetornada; QtdRetornada is what fills QTD_RET. A missing member throws at run
            // time, and an empty sequence writes nothing.
            foreach (dynamic registro in registros)
            {
                _codItem.Value = registro.CodItem;
                _qtdConsumida.Value = registro.QtdConsumida;
                _qtdRetorno.Value = registro.QtdRetornada;

                AppendLine(stringBuilder);
            }
        }
    }
}
