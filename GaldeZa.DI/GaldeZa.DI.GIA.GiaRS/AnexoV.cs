/*
 * Builds the fixed-layout GIA/RS record tagged "X05", with one line per CFOP of the outbound
 * movements. The constructor sets the constant values, registers the fields in output order and
 * hands the nested records to the base class. Append keeps only outbound movements, groups them by
 * CFOP in ascending order, fills the header and summed values for each group and then calls
 * AppendLine. The delegate passed to AppendLine forwards that group's movements to every nested
 * record, so nested records only ever see one CFOP at a time.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaPR;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoV : RegistroGiaRS, IRegistroMovimentoGia
    {
        #region Campos Record

        /// <summary>
        /// Supplies the dates, the entity's IE and the sequence counter; it is read again for each
        /// CFOP group.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10, true);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2, true);
        private readonly NumericoCodigoIdentificacaoGiaRS _cfop = new NumericoCodigoIdentificacaoGiaRS("CFOP", 4, true);
        private readonly NumericoGiaRS _valorContabil = new NumericoGiaRS("ValorContabil",13, true, true, 2);
        private readonly NumericoGiaRS _baseCalculo = new NumericoGiaRS("BaseCalculo", 13, true, true, 2);
        private readonly NumericoGiaRS _debito = new NumericoGiaRS("Credito", 13, true, true, 2);
        private readonly NumericoGiaRS _isentasOuNaoTributadas = new NumericoGiaRS("Isentas_N_Tributadas", 13, true, true, 2);
        private readonly NumericoGiaRS _outras = new NumericoGiaRS("Outras", 13, true, true, 2);
        /// <summary>
        /// Declared with width 16, unlike the width 13 of the other amounts in this record.
        /// </summary>
        private readonly NumericoGiaRS _importanciasExcluidas = new NumericoGiaRS("Importancias", 16, true, true, 2);

        /// <summary>
        /// These nested records are the ones that receive each CFOP group's movement list in
        /// Append.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;

        #endregion
        public AnexoV(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;

            SetCamposFixos();
            AddFields();
            // ToList copies the nested records into a new IRegistroGia list for the base class,
            // while the original list is kept for the per-group calls in Append.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X05";
            _qtdeOcorrencia.Value = "01";
        }

        private void AddFields()
        {
            AddField(_tP);
            AddField(_versao);
            AddField(_diaInicialMesReferencia);
            AddField(_diaFinalMesReferência);
            AddField(_mesEAnoDoMesReferencia);
            AddField(_iscricaoEstadual);
            AddField(_sequencia);
            AddField(_idRegistro);
            AddField(_qtdeOcorrencia);
            AddField(_cfop);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_debito);
            AddField(_isentasOuNaoTributadas);
            AddField(_outras);
            AddField(_importanciasExcluidas);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The key is an anonymous type with the single member Cfop. For example, movements
            // with CFOP 5102, 5405 and 5102 give two groups, 5102 with two movements followed by
            // 5405 with one.
            var agrupamento = movimentos.SomenteSaidas().GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop);
            foreach (var grupoMovimento in agrupamento)
            {
                if (grupoMovimento.IsEmpty())
                {
                    return;
                }

                _cfop.Value = grupoMovimento.Key.Cfop;
                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                // A sequence number is taken for each group, so three CFOP groups consume three
                // values from the counter.
                _sequencia.Value = _parametroGiaRs.GetSequencial();
                // Each amount is the sum of that property over all movements in the current CFOP
                // group; _debito receives the summed ValorIcms.
                _valorContabil.Value = grupoMovimento.Sum(c => c.ValorContabil);
                _baseCalculo.Value = grupoMovimento.Sum(c => c.BaseIcms);
                _debito.Value = grupoMovimento.Sum(c => c.ValorIcms);
                _isentasOuNaoTributadas.Value = grupoMovimento.Sum(c => c.ValorIcsmIsentas);
                _outras.Value = grupoMovimento.Sum(c => c.ValorIcmsOutras);
                // Only the group's movements that OutraEntradaMercadoriaNaoEspecificada returns
                // are counted. Each one adds its base, exempt and other amounts, for example 100 +
                // 20 + 5 = 125.
                _importanciasExcluidas.Value = grupoMovimento.OutraEntradaMercadoriaNaoEspecificada().Sum(c => c.BaseIcms + c.ValorIcsmIsentas + c.ValorIcmsOutras);

                // The group is materialised once because the nested Append methods take a
                // List<Movimento>. The same list instance is passed to every nested record for
                // this group.
                var movimentoAgrupado = grupoMovimento.ToList();
                // The lambda passes the builder it receives to each nested record in list order,
                // together with this CFOP's movements.
                AppendLine(stringBuilder, builder => _registroMovimentoGias.ForEach(c => c.Append(builder, movimentoAgrupado)));
            }
        }
    }
}
