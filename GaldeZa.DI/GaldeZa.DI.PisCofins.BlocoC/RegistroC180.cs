/*
 * Writes the C180 consolidation lines for one establishment. It first selects that establishment's
 * model 55 and 65 contribution movements. CSTs 02 to 05, energy-supply CFOPs and movements whose
 * ValorContabil is not positive are left out. The rest are grouped by item and model. Each group
 * gets one C180 line, followed by every child register receiving that group's movements. Calls
 * must go through Append(stringBuilder, estabelecimento), which sets the establishment the
 * override filters by.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC180 : Registro, IRegistroEstabelecimento
    {
        #region Private Fields

        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child registers, also handed to the base through AddRecords; each receives every group's
        /// movements right after its C180 line.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_DOC_INI", isMandatory: true);
        private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_DOC_FIN", isMandatory: true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoNcm = new NumericoCodigoIdentificacao("COD_NCM", 8, isMandatory: false);
        private readonly NumericoCodigoIdentificacao _codigoIncidenciaIpi = new NumericoCodigoIdentificacao("EX_IPI", 3, isMandatory: false);
        private readonly Numerico _valorTotalItem = new Numerico("VL_TOT_ITEM", 19, isMandatory: true);

        #endregion Private Fields

        #region Public Constructors

        public RegistroC180(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C180")
        {
            _registroMovimentos = registroMovimentos;
            _storeContrib = storeContrib;
            AddRecords(registroMovimentos.ToList<IRegistro>());
            AddFields();
        }

        #endregion Public Constructors

        #region Private Methods

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_dataEmissaoInicial);
            AddField(_dataEmissaoFinal);
            AddField(_codigoItem);
            AddField(_codigoNcm);
            AddField(_codigoIncidenciaIpi);
            AddField(_valorTotalItem);
        }

        #endregion Private Methods

        #region Public Methods

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Movements with these CSTs are excluded from the consolidation.
            var cstsParaDesconsiderar = new[] { "02", "03", "04", "05" };

            var movimentos = _storeContrib.Movimentos.SomenteEstabelecimento(_estabelecimento).
                SomenteModelos("55", "65").SomenteContribuicaoSocial().SomenteSituacoesDiferentes(cstsParaDesconsiderar).
                SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .Where(c => c.ValorContabil > 0).ToList();

            // With nothing selected, no line is written at all, not even the header.
            if (movimentos.IsEmpty()) return;

            // The date range spans all selected movements, so every C180 of this establishment
            // carries the same dates, e.g. earliest 03 and latest 28 of the month.
            _dataEmissaoInicial.Value = movimentos.Min(c => c.DocLanc);
            _dataEmissaoFinal.Value = movimentos.Max(c => c.DocLanc);

            // The key includes the model, so one item sold under both 55 and 65 gives two C180
            // lines.
            var itensAgrupados = movimentos
                .GroupBy(c => new { c.Item, c.Model });
            foreach (var movimento in itensAgrupados)
            {
                // The item is matched by code and establishment; a missing one falls back to a new
                // Item, leaving NCM and EX_IPI as that instance holds them.
                var item = _storeContrib.Items.FirstOrDefault(c => c.Codigo == movimento.Key.Item && c.EstabelecimentoId == _estabelecimento.Codigo) ?? new Item();

                _codigoModelo.Value = movimento.Key.Model;
                _codigoItem.Value = movimento.Key.Item;
                _codigoNcm.Value = item.CodigoNcm;
                _codigoIncidenciaIpi.Value = item.CodigoExIpi;
                // VL_TOT_ITEM sums the group's accounting values, e.g. 100.00 + 50.00 gives
                // 150.00.
                _valorTotalItem.Value = movimento.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);


                // Materialized once so each child gets the same list; RegistroC170 keeps it as its
                // current movements.
                var movimentosFiltrados = movimento.ToList();
                foreach (var registro170 in _registroMovimentos)
                {
                    registro170.Append(stringBuilder, movimentosFiltrados);
                }
            }
        }

        /// <summary>
        /// Sets the establishment before writing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
        #endregion Public Methods
    }
}
