/*
 * Writes one M620 adjustment line for each PisCofinsM620 held in lists within the registros
 * sequence. Six reused field objects receive the adjustment indicator, value, code, document
 * number, description and reference date, and then AppendLine emits the row. Items of other types
 * in registros are skipped.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM620 : Sped.Registro, Sped.IRegistroFilho
    {
        #region Builders       

        public RegistroM620(IContribStore storeContrib) : base("M620")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        #endregion

        #region  Privates Properties
        private readonly IContribStore _storeContrib;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ", 19);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ", 2);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF", false);
        #endregion

        #region Privates methods
        /// <summary>
        /// Fields are registered once, in constructor order, and are reassigned for every
        /// adjustment written.
        /// </summary>
        void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }
        #endregion

        #region Publics Methods

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(Sped.IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Nothing is written for an empty sequence. A null sequence throws as soon as the
            // foreach begins.
            foreach (var item in registros)
            {
                // Only elements that are a List<PisCofinsM620> are processed. Lists of other
                // record types pass through this loop without effect.
                if (item is List<PisCofinsM620> lista)
                {
                    foreach (var pisCofinsM620 in lista)
                    {
                        // Every field is overwritten before AppendLine, so no value from a
                        // previous adjustment reaches the current line. Two lists with three items
                        // each give six lines.
                        _indicadorAjuste.Value = pisCofinsM620.IndTipoAjusteId;
                        _valorAjuste.Value = pisCofinsM620.ValorAjuste;
                        _codigoAjuste.Value = pisCofinsM620.CodAjuste;
                        _numeroDocumento.Value = pisCofinsM620.NumProcesso;
                        _descricaoAjuste.Value = pisCofinsM620.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = pisCofinsM620.DataReferencia;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
        #endregion
    }
}
