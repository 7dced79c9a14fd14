/*
 * Writes one K275 line per item in a collection handed over by a parent record. Each item's
 * members are read through dynamic binding, so CodItem, QtdCorrecaoPositiva, QtdCorrecaoNegativa
 * and CodInsumoSubstituido are resolved at run time, and a missing member fails only when that
 * item is processed.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK275 : Registro, IRegistroFilho
    {
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _qtdCorrecaoPos = new Numerico("QTD_COR_POS", 18, scale: 3);
        private readonly Numerico _qtdCorrecaoNeg = new Numerico("QTD_COR_NEG", 18, scale: 3);
        private readonly Alpha _codInsuSubstituto = new Alpha("COD_INS_SUBST", 60);

        public RegistroK275() : base("K275")
        {
            AddField(_codItem);
            AddField(_qtdCorrecaoPos);
            AddField(_qtdCorrecaoNeg);
            AddField(_codInsuSubstituto);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (dynamic registro in registros)
            {
                _codItem.Value = registro.CodItem;
                // Quantities are cleared for each item and set only when they differ from 0m, so a
                // zero stays null instead of carrying over the previous item's value.
                _qtdCorrecaoPos.Value = null;
                _qtdCorrecaoNeg.Value = null;

                if (registro.QtdCorrecaoPositiva != 0m)
                {
                    _qtdCorrecaoPos.Value = registro.QtdCorrecaoPositiva;
                }

                if (registro.QtdCorrecaoNegativa != 0m)
                {
                    _qtdCorrecaoNeg.Value = registro.QtdCorrecaoNegativa;
                }
                
                _codInsuSubstituto.Value = registro.CodInsumoSubstituido;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
