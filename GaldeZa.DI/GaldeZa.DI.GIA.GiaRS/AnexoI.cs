/*
 * Writes the X01 lines of the GIA-RS. Entry movements are grouped by CFOP and written one line per
 * CFOP, in ascending CFOP order, with summed accounting, base, credit, exempt, other and excluded
 * amounts. Each line takes its period dates, IE and sequence number from the shared
 * IParametroGiaRS. The child registers passed to the constructor write into the same line through
 * the AppendLine callback, and each receives that CFOP's movements. When a group holds movements
 * matched by OutraEntradaMercadoriaNaoEspecificada, an AnexoIC line carrying the excluded amount
 * follows it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaPR;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoI : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// These are the same child registers given to AddRecords. Append hands each of them the
        /// current CFOP group, so they add to the X01 line being built.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4, false, false, null);
        readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2, false, false, null);
        readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4);
        readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4, false, false, null);
        readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia  = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2);
        
        readonly NumericoCodigoIdentificacaoGiaRS _cfop  = new NumericoCodigoIdentificacaoGiaRS("CFOP", 4);
        readonly NumericoGiaRS _valorContabil = new NumericoGiaRS("ValorContabil", 13, true, true, 2);
        readonly NumericoGiaRS _baseCalculo = new NumericoGiaRS("BaseCalculo", 13, true, true, 2);
        readonly NumericoGiaRS _credito = new NumericoGiaRS("Credito", 13, true, true, 2);
        readonly NumericoGiaRS _isentasOuNaoTributadas = new NumericoGiaRS("Isentas_N_Tributadas", 13, true, true, 2);
        readonly NumericoGiaRS _outras = new NumericoGiaRS("Outras", 13, true, true, 2);
        readonly NumericoGiaRS _importanciasExcluidas = new NumericoGiaRS("Importancias", 16, true, true, 2);

        public AnexoI(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;
            // The constant values are set before the fields are registered and the child registers
            // are added. Append overwrites the per-line fields for each group, so one instance
            // serves every CFOP.
            SetCamposFixos();
            AddFields();
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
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
            AddField(_credito);
            AddField(_isentasOuNaoTributadas);
            AddField(_outras);
            AddField(_importanciasExcluidas);
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X01";
            _qtdeOcorrencia.Value = "01";
        }

        /// <summary>
        /// Groups only the movements kept by SomenteEntradas. Each group fills the shared fields,
        /// emits one line and, when flagged, emits one AnexoIC line right after it.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimento in movimentos.SomenteEntradas()
                         .GroupBy(c => new { c.Cfop })
                         .OrderBy(c => c.Key.Cfop))
            {

                // Computed per group. If any movement matches, the credit for this CFOP is forced
                // to zero and an AnexoIC line is written after the X01 line.
                bool possuiOutraEntradaMercadoriaNaoEspecificada =
                    movimento.OutraEntradaMercadoriaNaoEspecificada().Count() > 0;

                if (movimento.IsEmpty())
                    return;

                _cfop.Value = movimento.Key.Cfop;
                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                // The number is drawn per line from the shared parameter, so the AnexoIC line for
                // the same CFOP is given a later number.
                _sequencia.Value = _parametroGiaRs.GetSequencial();
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                _baseCalculo.Value = movimento.Sum(c => c.BaseIcms);
                _credito.Value = possuiOutraEntradaMercadoriaNaoEspecificada == true ? 0 : movimento.Sum(c => c.ValorIcms);
                _isentasOuNaoTributadas.Value = movimento.Sum(c => c.ValorIcsmIsentas);
                _outras.Value = movimento.Sum(c => c.ValorIcmsOutras);
                // Example: one matched movement (BaseIcms 100, exempt 20, other 5) plus one plain
                // movement (ValorIcms 18) gives 125 here. The credit above becomes 0, because the
                // flag discards the 18.
                _importanciasExcluidas.Value = movimento.OutraEntradaMercadoriaNaoEspecificada().Sum( c=>c.BaseIcms + c.ValorIcsmIsentas + c.ValorIcmsOutras);

                // The list is materialised once, so every child register receives the same list
                // for this CFOP.
                var movimentoAgrupado = movimento.ToList();

                AppendLine(stringBuilder, builder =>
                {
                    _registroMovimentos.ForEach(c => c.Append(builder, movimentoAgrupado));
                });

                if (possuiOutraEntradaMercadoriaNaoEspecificada)
                {
                    // The cast relies on the field still holding the decimal sum assigned above
                    // for this same group.
                    AppendAnexoIc(stringBuilder, movimento.Key.Cfop, (decimal) _importanciasExcluidas.Value);
                }
            }
        }
        
        private void AppendAnexoIc(IStringBuilder stringBuilder, string cfop, decimal value)
        {
            var anexoIc = new AnexoIC(_parametroGiaRs, cfop, value);
            anexoIc.Append(stringBuilder);
        }
    }
}
