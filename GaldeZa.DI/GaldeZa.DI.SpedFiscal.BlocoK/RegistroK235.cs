/*
 * Writes K235 lines, one per element of a sequence handed in by a parent record, filling the exit
 * date, item code, quantity and substituted-input code from each element.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK235: Registro, IRegistroFilho
    {
        private readonly NumericoData _dtSaída = new NumericoData("DT_SAÍDA", true);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtd = new GaldeZa.DI.Sped.Campos.Numerico("QTD", 18, true, false, 6);
        private readonly Alpha _codInsSubst = new Alpha("COD_INS_SUBST", 60, false);

        public RegistroK235():base("K235")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtSaída);
            AddField(_codItem);
            AddField(_qtd);
            AddField(_codInsSubst);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Elements are read through dynamic, so any type that exposes DataSaida, CodigoItem,
        /// QuantidadeConsumida and CodigoInsumoSubstituido works. A missing member fails only at
        /// run time with a binder exception, and an empty sequence writes nothing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach(dynamic registro in registros)
            {
                // The fields are reused across elements, and each is overwritten before its line
                // is written.
                _dtSaída.Value = registro.DataSaida;
                _codItem.Value = registro.CodigoItem;
                _qtd.Value = registro.QuantidadeConsumida;
                _codInsSubst.Value = registro.CodigoInsumoSubstituido;
                AppendLine(stringBuilder);
            }
        }
    }
}
