/*
 * Writes M210 lines for each object passed to the second Append, with one fixed set of field
 * objects reused for every line. The constructor registers the child records it is given, then
 * picks one of two field layouts based on the store's start date. The later layout adds three
 * base-adjustment fields after the contribution base. For each record, the public Append copies
 * the record's properties into the shared fields and calls AppendLine. It then hands every child
 * the same bundle of the record's nested lists, so each child's lines follow their parent line.
 */
using System;
using System.Collections.Generic;
using Obberel.Framework;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM210 : Registro, IRegistroFilho
    {
        /// <summary>
        /// Read once, in AddFields, to choose the layout; the later record loop does not look at it
        /// again.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Kept after registration so Append can call every child, in list order, after each parent
        /// line.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly NumericoCodigoIdentificacao _codContribuicaoSocial =
            new NumericoCodigoIdentificacao("COD_CONT", 2, true);

        private readonly Numerico _valorReceitaBruta =
            new Numerico("VL_REC_BRT", 19, true, false, 2);

        private readonly Numerico _baseContribuicao =
            new Numerico("VL_BC_CONT", 19, true, false, 2);

        private readonly Numerico _valorAjustesAcrescimoBase =
            new Numerico("VL_AJUS_ACRES_BC", 19, false, false, 2);

        private readonly Numerico _valorAjustesReducaoBase =
            new Numerico("VL_AJUS_REDUC_BC", 19, false, false, 2);

        private readonly Numerico _baseContribuicaoAjustada =
            new Numerico("VL_BC_CONT_AJUSTADA", 19, true, false, 2);

        private readonly Numerico _percentualAliquotaPis =
            new Numerico("ALIQ_PIS", 8, false, false, 4);

        private readonly Numerico _basePis =
            new Numerico("QUANT_BC_PIS", 19, false, false, 3);

        private readonly Numerico _valorAliquotaPis =
            new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);

        private readonly Numerico _valorContribuicaoApurada =
            new Numerico("VL_CONT_APUR", 19, false, false, 2);

        private readonly Numerico _valorAjustesAcrescimo =
            new Numerico("VL_AJUS_ACRES", 19, false, false, 2);

        private readonly Numerico _valorAjustesReducao =
            new Numerico("VL_AJUS_REDUC", 19, false, false, 2);

        private readonly Numerico _valorContribuicaoDiferirPeriodos =
            new Numerico("VL_CONT_DIFER", 19, false, false, 2);

        private readonly Numerico _valorContribuicaoDiferirPeriodoAnterior =
            new Numerico("VL_CONT_DIFER_ANT", 19, false, false, 2);

        private readonly Numerico _valorContribuicaoPeriodo =
            new Numerico("VL_CONT_PER", 19, true, false, 2);

        public RegistroM210(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos)
            : base("M210")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;

            // Children are registered through AddRecord before any field is added.
            registrosFilhos.ForEach(c => AddRecord(c));

            AddFields();
        }

        private void AddFields()
        {
            // The comparison is inclusive, so a start date that falls on the cutoff day itself
            // still gets the shorter layout.
            if (this._storeContrib.DataInicio.FirstHour() <= new DateTime(2018, 12, 31))
            {
                this.AddFields2018();
            }
            else
            {
                this.AddFields2019();
            }
        }

        private  void AddFields2018()
        {
            // The field order in each layout is the order in which the fields are registered with
            // the base class.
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

        private void AddFields2019()
        {
            AddField(_codContribuicaoSocial);
            AddField(_valorReceitaBruta);
            AddField(_baseContribuicao);
            // These three fields exist only in this layout and come between the contribution base
            // and the PIS rate fields.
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
        /// This overload has an empty body, so output for this record comes only from the overload
        /// that takes a record sequence.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Because registro is dynamic, properties are resolved at run time, and a record that
            // lacks any property read below throws a binder exception.
            foreach (dynamic registro in registros)
            {
                _codContribuicaoSocial.Value = registro.CodigoContribSocial;
                _valorReceitaBruta.Value = registro.ValorReceitaBruta;
                _baseContribuicao.Value = registro.ValorBaseCalculoContribuicao;

                // The percentage rate and the quantity rate are mutually exclusive. For example,
                // AliqPisQuantidade 0.5 leaves ALIQ_PIS null and puts 0.5 in ALIQ_PIS_QUANT. With
                // a value of 0, ALIQ_PIS gets AliqPis instead.
                _percentualAliquotaPis.Value = registro.AliqPisQuantidade > 0 ? null : registro.AliqPis;
                _basePis.Value = registro.BasePisQuantidade;

                // All fifteen fields are assigned for every record, so no value carries over from
                // the previous record. The base-adjustment fields are assigned even when the
                // shorter layout never registered them.
                _valorAjustesAcrescimoBase.Value =
                    registro.ValorAjusteAcrescimoBaseContribuicao;

                _valorAjustesReducaoBase.Value =
                    registro.ValorAjusteReducaoBaseContribuicao;

                _baseContribuicaoAjustada.Value =
                    registro.ValorBaseCalculoContribuicaoAjustada;

                _valorAliquotaPis.Value = registro.AliqPisQuantidade > 0 ? registro.AliqPisQuantidade : null;
                _valorContribuicaoApurada.Value = registro.ValorTotalContribuicao;

                _valorAjustesAcrescimo.Value = registro.ValorAjusteAcrescimo;
                _valorAjustesReducao.Value = registro.ValorAjusteReducao;
                _valorContribuicaoDiferirPeriodos.Value = registro.ValorContribDiferirPeriodo;
                _valorContribuicaoDiferirPeriodoAnterior.Value =
                    registro.ValorContribDiferirPeriodoAnterior;

                _valorContribuicaoPeriodo.Value = registro.ValorTotalContribPeriodo;

                // The fields must be fully set before this call, which writes the parent line
                // ahead of its children's lines.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child receives the same four lists in a fixed order: M211, M215, M220,
                    // then M230.
                    registroFilho.Append(stringBuilder, new List<object> { registro.M211List, registro.M215List, registro.M220List, registro.M230List });
                }
            }
        }
    }
}
