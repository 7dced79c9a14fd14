/*
 * Writes the relação of services taken for the Porto Alegre DES layout: one line per incoming
 * movement, followed by the output of the child movement registers. It mirrors the
 * provided-services register, but takes the escrituração type from each movement's special tax
 * regime instead of the store. It also adds payment date, service type and deductible value, and
 * derives the base-reduction percentage from the goods value and ISS base. Field objects are
 * registered once in the constructor and refilled for every movement in Append before each
 * AppendLine.
 */
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesPortoAlegreRs.Settings;
using GaldeZa.DI.TabelasTemporarias;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.DAI;
using GaldeZa.DI.Conv;

namespace GaldeZa.DI.DesPortoAlegreRs.Layout.Registos
{
    public class RelacaoServicosTomados : RegistroDesPortoAlegreRs
    {
        /// <summary>
        /// Supplies the movements, service items and competência start date; it is read only when
        /// Append runs.
        /// </summary>
        private readonly IDesPortoAlegreRsStore _desPortoAlegreRsStore;
        /// <summary>
        /// Child registers appended after all service lines; the original list reference is kept
        /// for Append.
        /// </summary>
        private readonly List<IRegistroMovimentoDesPortoAlegreRs> _movimentoDesPortoAlegreRs;

        public List<Municipio> Municipios { get; set; }

        /// <summary>
        /// Each field pairs a layout description with width and format options, and the instances
        /// are reused for every line written.
        /// </summary>
        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("Inscrição municipal", 8, true, true);
        private readonly NumericoCompetenciaDes _competencia = new NumericoCompetenciaDes("Ano e mês de início competência da declaração. Formato: aaaamm", true, 6);
        private readonly NumericoDes _TipoDeEscrituracao = new NumericoDes("Tipo de escrituração, usar código conforme Tabela 2", 2, true, true);
        private readonly NumericoDes _NumeroSeqDaObra = new NumericoDes("Número seqüencial da obra", 9, true, true);
        private readonly AlphaDes _tipoLancamento = new AlphaDes("Tipo de lançamento", 1, false, false, null);
        /// <summary>
        /// Date columns here use NumericoDataAnoMesDia rather than the NumericoDataDes used for
        /// provided services.
        /// </summary>
        private readonly NumericoDataAnoMesDia _data = new NumericoDataAnoMesDia("Data", true, 8);


        /// <summary>
        /// Filled from the movement's DocDueDate.
        /// </summary>
        private readonly NumericoDataAnoMesDia _dataPagamento = new NumericoDataAnoMesDia("Data de pagamento", true, 8);
        private readonly NumericoDes _tipoEspecieDocumento = new NumericoDes("Tipo (espécie) de documento", 2, true, true);
        private readonly AlphaDes _serieDocumento = new AlphaDes("Série do documento", 2, false, false, null);
        private readonly NumericoDes _numeroDocumento = new NumericoDes("Número do documento", 6, true, true);
        private readonly NumericoDes _tipoServico = new NumericoDes("Tipo de serviço, conforme Tabela 3 ", 2, true, true);
        private readonly NumericoDes _valorTotalDocumento = new NumericoDes("Valor total do documento", 14, true, true, 2);
        private readonly NumericoDes _valorDedutivel = new NumericoDes("Valor dedutível,", 14, true, true, 2);
        private readonly NumericoDes _aliquota = new NumericoDes("Alíquota substituição tributária", 3, true, true);
        private readonly NumericoDes _impostoRetidoSubstitutoTributario = new NumericoDes("Imposto retido por substituição tributária", 14, true, true, 2);
        private readonly NumericoDes _impostoRetidoResponsavilidadeSolidaria = new NumericoDes("Imposto retido por responsabilidade solidária", 14, true, true, 2);
        private readonly NumericoDes _inscricaoMunicipalSubstituídoPrestador = new NumericoDes("nscrição Municipal do substituído/prestador", 12, true, true);
        private readonly NumericoDes _cnpjSubstituidoPrestador = new NumericoDes("CNPJ do substituído/prestador", 14, true, true);
        private readonly AlphaDes _numeroCC = new AlphaDes("Digitar a sigla CC", 2, false, false, null);
        private readonly NumericoDes _matriculaObraCasoConstrucaoCivil = new NumericoDes("Matricula da obra no caso de construção civil ", 8, true, true);
        private readonly NumericoDes _percentualReducaoBaseCalculo = new NumericoDes("Percentual de redução de base de calculo", 3, true, true);
        private readonly NumericoDes _valorMateriasUtilizadosSubempreitada = new NumericoDes("Valor de materiais utilizado pela subempreitada", 14, true, true, 2);
        private readonly NumericoDes _valorTerceirizadoPelaSubempreitada = new NumericoDes("Valor terceirizado pela subempreitada", 14, true, true, 2);
        private readonly NumericoDes _impostoPagoPelasTerceirizadas = new NumericoDes("Imposto pago pelas terceirizadas", 14, true, true, 2);
        private readonly NumericoDes _impostoRetidoPorFaltaCadastroCPOM = new NumericoDes("Imposto retido por falta de cadastro no CPOM", 14, true, true, 2);
        private readonly NumericoDes _aliquotaPorFaltaCadastroCPOM = new NumericoDes("Alíquota de imposto retido por falta de cadastramento no CPOM", 3, true, true);

        public RelacaoServicosTomados(IDesPortoAlegreRsStore DesPortoAlegreRsStore, List<IRegistroMovimentoDesPortoAlegreRs> movimentoDesPortoAlegreRs)
        {
            _desPortoAlegreRsStore = DesPortoAlegreRsStore;
            _movimentoDesPortoAlegreRs = movimentoDesPortoAlegreRs;
            AddFields();
            // AddRecords receives a new list typed to IRegistroDesPortoAlegreRs. Later additions
            // to the caller's list still reach Append through the stored reference.
            AddRecords(movimentoDesPortoAlegreRs.ToList<IRegistroDesPortoAlegreRs>());
        }

        private void AddFields()
        {
            // Fields are registered once per instance, in the same sequence as their declarations;
            // Append only changes their values.
            this.AddField(_inscricaoMunicipal);
            this.AddField(_competencia);
            this.AddField(_TipoDeEscrituracao);
            this.AddField(_NumeroSeqDaObra);
            this.AddField(_tipoLancamento);
            this.AddField(_data);

            this.AddField(_dataPagamento);
            this.AddField(_tipoEspecieDocumento);
            this.AddField(_serieDocumento);
            this.AddField(_numeroDocumento);
            this.AddField(_tipoServico);
            this.AddField(_valorTotalDocumento);
            this.AddField(_valorDedutivel);
            this.AddField(_aliquota);
            this.AddField(_impostoRetidoSubstitutoTributario);
            this.AddField(_impostoRetidoResponsavilidadeSolidaria);
            this.AddField(_inscricaoMunicipalSubstituídoPrestador);
            this.AddField(_cnpjSubstituidoPrestador);
            this.AddField(_numeroCC);
            this.AddField(_matriculaObraCasoConstrucaoCivil);
            this.AddField(_percentualReducaoBaseCalculo);
            this.AddField(_valorMateriasUtilizadosSubempreitada);
            this.AddField(_valorTerceirizadoPelaSubempreitada);
            this.AddField(_impostoPagoPelasTerceirizadas);
            this.AddField(_impostoRetidoPorFaltaCadastroCPOM);
            this.AddField(_aliquotaPorFaltaCadastroCPOM);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var _extensoesDesPortoAlegreRs = new ExtensoesDesPortoAlegreRs();

            // Only incoming movements (SomenteEntradas) are written, ordered ascending by
            // SerialNfse. When there are none, only the child registers produce output.
            var movimentos = _desPortoAlegreRsStore.Movimentos.SomenteEntradas().OrderBy(c => c.SerialNfse).ToList();

            var items = _desPortoAlegreRsStore.ItensServico;

            foreach (var movimento in movimentos)
            {
                _inscricaoMunicipal.Value = movimento.Participante.Im;
                _competencia.Value = _desPortoAlegreRsStore.DataInicio;
                // Unlike provided services, the escrituração type is mapped per movement from
                // RegimeEspecialTributacao, so lines in one file may carry different types.
                _TipoDeEscrituracao.Value = _extensoesDesPortoAlegreRs.TipoDeEscrituracaoDesPortoAlegre(movimento.RegimeEspecialTributacao);
                _NumeroSeqDaObra.Value = movimento.CodigoObra;
                _tipoLancamento.Value = _extensoesDesPortoAlegreRs.LocalPrestacaoDesPortoAlegreRs(movimento, items);
                _data.Value = movimento.DataEntradaSaida;

                _dataPagamento.Value = movimento.DocDueDate;
                // Document type and service type are both derived from the movement's Model.
                _tipoEspecieDocumento.Value = _extensoesDesPortoAlegreRs.TipoDocumentoDesPortoAlegre(movimento.Model);
                _serieDocumento.Value = movimento.SeriesStr;
                _numeroDocumento.Value = movimento.SerialNfse;
                _tipoServico.Value = _extensoesDesPortoAlegreRs.TipoServicoDesPortoAlegre(movimento.Model);
                _valorTotalDocumento.Value = movimento.ValorContabil;
                // The deductible value is the part of the contábil value outside the ISS base:
                // ValorContabil 1000 and ValorBaseIss 800 give 200.
                _valorDedutivel.Value = movimento.ValorContabil - movimento.ValorBaseIss;
                _aliquota.Value = movimento.AliqIssValor;
                _impostoRetidoSubstitutoTributario.Value = movimento.ValorIssRetido;
                // Solidary-liability tax and the substitute's municipal registration and CNPJ are
                // always written as zero.
                _impostoRetidoResponsavilidadeSolidaria.Value = 0m;
                _inscricaoMunicipalSubstituídoPrestador.Value = 0m;
                _cnpjSubstituidoPrestador.Value = 0m;
                // This column always carries the literal CC.
                _numeroCC.Value = "CC";
                _matriculaObraCasoConstrucaoCivil.Value = movimento.CodigoCei;
                // A zero ISS base is tested first and means full reduction, 100, even when
                // ValorMercadoria is also zero.
                if (movimento.ValorBaseIss == 0)
                {
                    _percentualReducaoBaseCalculo.Value = 100;
                }
                else if (movimento.ValorMercadoria == 0)
                {
                    // A zero goods value with a nonzero base yields 0, which also keeps the
                    // division below from dividing by zero.
                    _percentualReducaoBaseCalculo.Value = 0m;
                }
                else
                {
                    // The reduction is taken as a share of the goods value: ValorMercadoria 1000
                    // and ValorBaseIss 800 give (1000 - 800) / 1000 * 100 = 20.
                    _percentualReducaoBaseCalculo.Value = (movimento.ValorMercadoria - movimento.ValorBaseIss) / movimento.ValorMercadoria * 100;
                }

                // The subcontracting and CPOM columns are always zero for taken services.
                _valorMateriasUtilizadosSubempreitada.Value = 0m;
                _valorTerceirizadoPelaSubempreitada.Value = 0m;
                _impostoPagoPelasTerceirizadas.Value = 0m;
                _impostoRetidoPorFaltaCadastroCPOM.Value = 0m;
                _aliquotaPorFaltaCadastroCPOM.Value = 0m;
                // Writes the line from the values just assigned. Every field is set in each pass,
                // so nothing carries over from the previous movement.
                AppendLine(stringBuilder);
            }
 
            // Child registers follow all service lines, in list order.
            foreach (var registroMovimentoDesPortoAlegreRs in _movimentoDesPortoAlegreRs)
            {
                registroMovimentoDesPortoAlegreRs.Append(stringBuilder);
            }
        }
    }
}
