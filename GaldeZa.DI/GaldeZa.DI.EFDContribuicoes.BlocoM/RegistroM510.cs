/*
 * Writes one M510 adjustment line for each PisCofinsM510 in the RegistrosM510 of the PisCofinsM500
 * given as the first key element. It copies the adjustment type, value, code, document number,
 * description and reference date. Then each child register in Registros appends its lines with
 * that adjustment as the key.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM510 : Registro
    {
        private readonly IContribStore _storeContrib;

        #region Campos

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1, false, true, null);
        private readonly Numerico              _valorAjuste      = new Numerico("VL_AJ", 19, true, false, 2);
        private readonly NumericoZeroEsquerda  _codigoAjuste     = new NumericoZeroEsquerda("COD_AJ", 2, true, true, 0);
        private readonly Alpha                 _numeroDocumento  = new Alpha("NUM_DOC", 255, false, false, null);
        private readonly Alpha                 _descricaoAjuste = new Alpha("DESCR_AJ", 255, false, false, null);
        private readonly NumericoData          _dataReferenciaAjuste  = new NumericoData("DT_REF", false);

        #endregion

        public RegistroM510(IContribStore contribStore) : base("M510")
        {
            _storeContrib = contribStore;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first key element is used; it must be a PisCofinsM500, and only its
            // RegistrosM510 list is read.
            var obj = chaveRegistroSuperior[0];

            // The explicitly typed foreach casts each list element to PisCofinsM510.
            foreach (PisCofinsM510 registroM510 in (obj as PisCofinsM500).RegistrosM510)
            {
                // All six fields are overwritten for each adjustment, so no value carries over
                // from the previous line.
                _indicadorAjuste.Value = registroM510.TipoAjusteId;
                _valorAjuste.Value = registroM510.ValorAjuste;
                _codigoAjuste.Value = registroM510.CodigoAjuste;
                _numeroDocumento.Value = registroM510.NumeroDocumento;
                _descricaoAjuste.Value = registroM510.DescricaoAjuste;
                _dataReferenciaAjuste.Value = registroM510.DataReferencia;

                // Children run after the parent line is written, so their output sits directly
                // below it and each child receives the current adjustment.
                AppendLine(stringBuilder);
                foreach (IRegistro registro in Registros)
                {
                    registro.Append(stringBuilder, registroM510);
                }
            }
        }
    }
}
