/*
 * Writes one C141 line for each object passed in, copying its InstlmntID, DueDate and InsTotal
 * into the three fields and then appending the line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repository;
using GaldeZa.DI.Utils;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC141 : Registro, IRegistroFilho
    {
        /// <summary>
        /// The three field instances are registered once, by AddFields, and then overwritten for
        /// every object written, so each line carries only the current object's values.
        /// </summary>
        private readonly Numerico _numParcela = new Numerico("NUM_PARC", 2, true, false, 0);
        private readonly NumericoData _dataVencimeto = new NumericoData("DT_VCTO", true);
        private readonly Numerico _valorParcela = new Numerico("VL_PARC", 18, true, false, 2);

        public RegistroC141() : base("C141")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numParcela);
            AddField(_dataVencimeto);
            AddField(_valorParcela);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Members are read through dynamic binding, so an object lacking InstlmntID, DueDate
            // or InsTotal fails at run time, not at compile time.
            foreach (dynamic documento in registros)
            {
                _numParcela.Value = documento.InstlmntID;
                _dataVencimeto.Value = documento.DueDate;
                _valorParcela.Value = documento.InsTotal;

                AppendLine(stringBuilder);
            }
        }
    }
}
