/*
 * Writes M210 lines into an output builder for a sequence of consolidation objects, each line
 * followed directly by the output of its child records. The constructor registers the children and
 * then chooses one of two field layouts from the contribution store's start date. Append copies
 * each consolidation's values into the same reusable field objects, so every line overwrites the
 * previous one's values. Those values are then written with AppendLine. Each child record then
 * receives the consolidation's four sublists.
 */
using System;
using System.Collections.Generic;
using Obberel.Framework;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM210 : Registro, IRegistroFilho
    {
        /// <summary>
        /// Read only once, in AddFields, to pick the layout from DataInicio.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroFilho> _registrosFilhos;
        /// <summary>
        /// These field objects are created once per instance and reused for every line, so their
        /// values always hold the most recently appended consolidation.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _codContribuicaoSocial = new NumericoCodigoIdentificacao("COD_CONT", 2, true);
        private readonly Numerico _valorReceitaBruta = new Numerico("VL_REC_BRT", 19, true, false, 2);
        private readonly Numerico _baseContribuicao = new Numerico("VL_BC_CONT", 19, true, false, 2);
        /// <summary>
        /// Used only by the later layout, inserted after VL_BC_CONT.
        /// </summary>
        private readonly Numerico _valorAjustesAcrescimoBase = new Numerico("VL_AJUS_ACRES_BC", 19, false, false, 2);
        private readonly Numerico _valorAjustesReducaoBase = new Numerico("VL_AJUS_REDUC_BC", 19, false, false, 2);
        private readonly Numerico _baseContribuicaoAjustada = new Numerico("VL_BC_CONT_AJUSTADA", 19, true, false, 2);
        private readonly Numerico _percentualAliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _basePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _valorAliquotaPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorContribuicaoApurada = new Numerico("VL_CONT_APUR", 19, false, false, 2);
        private readonly Numerico _valorAjustesAcrescimo = new Numerico("VL_AJUS_ACRES", 19, false, false, 2);
        private readonly Numerico _valorAjustesReducao = new Numerico("VL_AJUS_REDUC", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoDiferirPeriodos = new Numerico("VL_CONT_DIFER", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoDiferirPeriodoAnterior = new Numerico("VL_CONT_DIFER_ANT", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoPeriodo = new Numerico("VL_CONT_PER", 19, true, false, 2);

        public RegistroM210(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M210")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            // Children are registered through AddRecord before any field is added. The same list
            // is also kept for Append to pass data down.
            registrosFilhos.ForEach(c => AddRecord(c));
            AddFields();
        }

        void AddFields()
        {
            // Start dates on or before 2018-12-31 (compared after FirstHour) get the 12-field
            // layout; later dates get 15 fields. For example, a DataInicio of 2019-01-01 selects
            // AddFields2019.
            if (_storeContrib.DataInicio.FirstHour() <= new DateTime(2018, 12, 31))
            {
                AddFields2018();
                return;
            }
            AddFields2019();
        }

        /// <summary>
        /// Field order here is the column order of the line, so reordering these calls changes the
        /// output.
        /// </summary>
        void AddFields2018()
        {
            AddField(_codContribuicaoSocial);
            AddField(_valorReceitaBruta);
            AddField(_baseContribuicao);
            AddField(_percentualAliquotaPis);
            AddField(_basePis);
            AddField(_valorAliquotaPis);
            AddField(_valorContribuicaoApurada);
            AddField(_valorAjustesAcrescimo);
            AddField(_valorAjustesReducao);
            AddField(_valorContribuicaoDiferirPeriodos);
            AddField(_valorContribuicaoDiferirPeriodoAnterior);
            AddField(_valorContribuicaoPeriodo);
        }

        /// <summary>
        /// Matches AddFields2018 except for the three base-adjustment fields after VL_BC_CONT.
        /// </summary>
        void AddFields2019()
        {
            AddField(_codContribuicaoSocial);
            AddField(_valorReceitaBruta);
            AddField(_baseContribuicao);
            AddField(_valorAjustesAcrescimoBase);
            AddField(_valorAjustesReducaoBase);
            AddField(_baseContribuicaoAjustada);
            AddField(_percentualAliquotaPis);
            AddField(_basePis);
            AddField(_valorAliquotaPis);
            AddField(_valorContribuicaoApurada);
            AddField(_valorAjustesAcrescimo);
            AddField(_valorAjustesReducao);
            AddField(_valorContribuicaoDiferirPeriodos);
            AddField(_valorContribuicaoDiferirPeriodoAnterior);
            AddField(_valorContribuicaoPeriodo);
        }

        /// <summary>
        /// Writes nothing; M210 output goes through the overload that takes the record sequence.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Members are resolved at runtime because the items are dynamic. An item missing one
            // of the properties read below throws when that property is accessed.
            foreach (dynamic consolidacao in registros)
            {
                _codContribuicaoSocial.Value = consolidacao.CodigoContribSocial;
                _valorReceitaBruta.Value = consolidacao.ValorReceitaBruta;
                _baseContribuicao.Value = consolidacao.ValorBaseCalculoContribuicao;
                _percentualAliquotaPis.Value = consolidacao.AliqPis;
                _basePis.Value = consolidacao.BasePisQuantidade;
                _valorAjustesAcrescimoBase.Value = consolidacao.ValorAjusteAcrescimoBaseContribuicao;
                _valorAjustesReducaoBase.Value = consolidacao.ValorAjusteReducaoBaseContribuicao;
                _baseContribuicaoAjustada.Value = consolidacao.ValorBaseCalculoContribuicaoAjustada;
                // Zero or negative quantity rates become null. For example, 0 gives null and 0.8
                // stays 0.8.
                _valorAliquotaPis.Value = consolidacao.AliqPisQuantidade > 0 ? consolidacao.AliqPisQuantidade : (decimal?)null;
                _valorContribuicaoApurada.Value = consolidacao.ValorTotalContribuicao;
                _valorAjustesAcrescimo.Value = consolidacao.ValorAjusteAcrescimo;
                _valorAjustesReducao.Value = consolidacao.ValorAjusteReducao;
                _valorContribuicaoDiferirPeriodos.Value = consolidacao.ValorContribDiferirPeriodo;
                _valorContribuicaoDiferirPeriodoAnterior.Value = consolidacao.ValorContribDiferirPeriodoAnterior;
                _valorContribuicaoPeriodo.Value = consolidacao.ValorTotalContribPeriodo;
                // Called only after every field is set, so the line reflects this consolidation.
                // Child lines are written after it, under their parent.
                AppendLine(stringBuilder);

                // With an empty child list only M210 lines are produced.
                foreach (var item in _registrosFilhos)
                {
                    // A new list is built for each child. It always holds the four sublists in the
                    // order M211, M215, M220, M230.
                    var lista = new List<object>();

                    lista.Add(consolidacao.M211List);
                    lista.Add(consolidacao.M215List);
                    lista.Add(consolidacao.M220List);
                    lista.Add(consolidacao.M230List);

                    item.Append(stringBuilder, lista);
                }
            }
        }
    }
}
