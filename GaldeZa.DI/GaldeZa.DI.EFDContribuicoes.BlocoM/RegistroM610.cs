/*
 * Builds the M610 record (Cofins contribution detail) and writes one line per source item, each
 * followed by its child records. The constructor registers the given child records, then picks the
 * field layout from the store's start date. Periods up to 2018-12-31 get twelve fields; later
 * periods get fifteen, adding three base-adjustment fields. The override with a params list writes
 * nothing, so output comes only from the overload taking a sequence. That overload refills the
 * same field objects for each item, so each item's values replace the previous item's before its
 * line is written.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Obberel.Framework;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    /// <summary>
    /// Detalhamento de Valores Referentes 
    /// à Contribuição para a Cofins
    /// </summary>
    public class RegistroM610 : Registro, IRegistroFilho 
    {
        #region Variáveis
        /// <summary>
        /// Read by AddFields during construction, so it must be assigned before AddFields runs.
        /// </summary>
        private readonly IContribStore _storeContrib;        
        /// <summary>
        /// After every M610 line, these children are appended in list order.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;
        #endregion

        #region Campos
        private readonly NumericoCodigoIdentificacao _codContribuicaoSocial = new NumericoCodigoIdentificacao("COD_CONT", 2, true);
        private readonly Numerico _valorReceitaBruta = new Numerico("VL_REC_BRT", 19, true, false, 2);
        private readonly Numerico _baseContribuicao = new Numerico("VL_BC_CONT", 19, true, false, 2);
        /// <summary>
        /// Among the three fields marked "Novo", this one is registered only by AddFields2019.
        /// </summary>
        private readonly Numerico _valorAjustesAcrescimoBase = new Numerico("VL_AJUS_ACRES_BC", 19, false, false, 2); // Novo
        private readonly Numerico _valorAjustesReducaoBase = new Numerico("VL_AJUS_REDUC_BC", 19, false, false, 2); // Novo
        private readonly Numerico _baseContribuicaoAjustada = new Numerico("VL_BC_CONT_AJUSTADA", 19, true, false, 2); // Novo
        /// <summary>
        /// ALIQ_COFINS and ALIQ_COFINS_QUANT are filled as alternatives in Append: at most one of
        /// them carries a value per line.
        /// </summary>
        private readonly Numerico _percentualAliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _baseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorContribuicaoApurada = new Numerico("VL_CONT_APUR", 19, false, false, 2);
        private readonly Numerico _valorAjustesAcrescimo = new Numerico("VL_AJUS_ACRES", 19, false, false, 2);
        private readonly Numerico _valorAjustesReducao = new Numerico("VL_AJUS_REDUC", 19, false, false, 2);

        private readonly Numerico _valorContribuicaoDiferirPeriodos = new Numerico("VL_CONT_DIFER", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoDiferirPeriodoAnterior = new Numerico("VL_CONT_DIFER_ANT", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoPeriodo = new Numerico("VL_CONT_PER", 19, true, false, 2);
        #endregion


        public RegistroM610(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M610")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;

            // Child records are registered before this record's own fields.
            registrosFilhos.ForEach(c => AddRecord(c));
            AddFields();
        }

        private void AddFields()
        {
            // A period whose FirstHour falls after 2018-12-31 gets the fifteen-field layout; on or
            // before that date it gets the twelve-field one.
            if (_storeContrib.DataInicio.FirstHour() <= new DateTime(2018, 12, 31))
                AddFields2018();
            else
                AddFields2019();
        }

        /// <summary>
        /// The order of the AddField calls sets the column order of the output line.
        /// </summary>
        private void AddFields2018()
        {
            AddField(_codContribuicaoSocial);
            AddField(_valorReceitaBruta);
            AddField(_baseContribuicao);
            AddField(_percentualAliquotaCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorContribuicaoApurada);
            AddField(_valorAjustesAcrescimo);
            AddField(_valorAjustesReducao);
            AddField(_valorContribuicaoDiferirPeriodos);
            AddField(_valorContribuicaoDiferirPeriodoAnterior);
            AddField(_valorContribuicaoPeriodo);
        }

        private void AddFields2019()
        {
            AddField(_codContribuicaoSocial);
            AddField(_valorReceitaBruta);
            AddField(_baseContribuicao);
            // The 2019 layout inserts the three base-adjustment columns between VL_BC_CONT and
            // ALIQ_COFINS.
            AddField(_valorAjustesAcrescimoBase);
            AddField(_valorAjustesReducaoBase);
            AddField(_baseContribuicaoAjustada);
            AddField(_percentualAliquotaCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorContribuicaoApurada);
            AddField(_valorAjustesAcrescimo);
            AddField(_valorAjustesReducao);
            AddField(_valorContribuicaoDiferirPeriodos);
            AddField(_valorContribuicaoDiferirPeriodoAnterior);
            AddField(_valorContribuicaoPeriodo);
        }

        /// <summary>
        /// This override is empty on purpose, so calling it produces no M610 output.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Each item is dynamic, so its properties are resolved at runtime; an item without one
            // of them fails only when that line executes.
            foreach (dynamic registro in registros)
            {
                _codContribuicaoSocial.Value = registro.CodigoContribSocial;
                _valorReceitaBruta.Value = registro.ValorReceitaBruta;
                _baseContribuicao.Value = registro.ValorBaseCalculoContribuicao;
                // Example: with AliqCofinsQuantidade = 0.5, ALIQ_COFINS becomes null and
                // ALIQ_COFINS_QUANT becomes 0.5. With 0, ALIQ_COFINS takes AliqCofins and
                // ALIQ_COFINS_QUANT is null.
                _percentualAliquotaCofins.Value = registro.AliqCofinsQuantidade > 0 ? (object)null : registro.AliqCofins;
                _baseCofins.Value = registro.BaseCofinsQuantidade;
                // These three are assigned under either layout, even though only the 2019 layout
                // registers their fields.
                _valorAjustesAcrescimoBase.Value = registro.ValorAjusteAcrescimoBaseContribuicao;
                _valorAjustesReducaoBase.Value = registro.ValorAjusteReducaoBaseContribuicao;
                _baseContribuicaoAjustada.Value = registro.ValorBaseCalculoContribuicaoAjustada;
                _aliquotaCofins.Value = registro.AliqCofinsQuantidade > 0 ? registro.AliqCofinsQuantidade : (object)null;
                _valorContribuicaoApurada.Value = registro.ValorTotalContribuicao;
                _valorAjustesAcrescimo.Value = registro.ValorAjusteAcrescimo;
                _valorAjustesReducao.Value = registro.ValorAjusteReducao;
                _valorContribuicaoDiferirPeriodos.Value = registro.ValorContribDiferirPeriodo;
                _valorContribuicaoDiferirPeriodoAnterior.Value = registro.ValorContribDiferirPeriodoAnterior;
                _valorContribuicaoPeriodo.Value = registro.ValorTotalContribPeriodo;

                // The parent line is written first, so the child lines appear directly beneath the
                // M610 they belong to.
                AppendLine(stringBuilder);
                // Every child gets the same four lists, always in the order M611, M615, M620,
                // M630.
                foreach (var registroFilho in _registrosFilhos)
                    registroFilho.Append(stringBuilder, new List<object> { registro.M611List, registro.M615List, registro.M620List, registro.M630List });
            }
        }
    }
}
