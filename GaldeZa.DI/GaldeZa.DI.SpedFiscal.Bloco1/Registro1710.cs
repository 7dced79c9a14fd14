/*
 * Child record 1710 of record 1700: for each row it receives, it writes one line with the initial
 * and final numbers as 12-digit fields with no decimals.
 */
using System.Collections.Generic;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1710 : Registro, IRegistroFilho
    {
        #region Propriedades

        private readonly Numerico _numeroDispositivoInic = new Numerico("NUM_DOC_INI", 12, true, false, 0);
        private readonly Numerico _numeroDispositivoFin = new Numerico("NUM_DOC_FIN", 12, true, false, 0);

        #endregion

        public Registro1710() : base("1710")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroDispositivoInic);
            AddField(_numeroDispositivoFin);
        }

        /// <summary>
        /// This override is empty, so lines come only through the IRegistroFilho overload that the
        /// parent calls with its rows.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // This is a pattern match on the runtime type. Only a
            // List<DocomentoFiscalInutilizado1710> produces lines; null, an array or any other
            // sequence yields none, without error.
            if (registros is List<DocomentoFiscalInutilizado1710> documentosFiscaisUtilizados1700S)
            {
                foreach (var docFiscalInutilizado in documentosFiscaisUtilizados1700S)
                {
                    _numeroDispositivoInic.Value = docFiscalInutilizado.NumDispositivoAtualizadoInicial;
                    _numeroDispositivoFin.Value = docFiscalInutilizado.NumDispositivoAtualizadoFinal;

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
