/*
 * Writes the relação of services provided for the Porto Alegre DES layout: one line per outgoing
 * movement, followed by the output of the child movement registers. The constructor registers the
 * field set with the base record and hands it the child registers. Append then reuses those field
 * objects, fills them from each movement taken from the store, and calls AppendLine once per
 * movement. The store is read only when Append runs, so it must be populated by then, while the
 * child list is captured at construction.
 */
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesPortoAlegreRs.Settings;
using GaldeZa.DI.TabelasTemporarias;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Conv;

namespace GaldeZa.DI.DesPortoAlegreRs.Layout.Registos
{
    public class RelacaoServicosPrestados : RegistroDesPortoAlegreRs
    {
        /// <summary>
        /// Source of the movements, service items, start date and escrituração type; it is read
        /// only inside Append.
        /// </summary>
        private readonly IDesPortoAlegreRsStore _desPortoAlegreRsStore;
        /// <summary>
        /// Child registers written after all service lines. The same list reference is kept, so
        /// items added to it later are appended too.
        /// </summary>
        private readonly List<IRegistroMovimentoDesPortoAlegreRs> _movimentoDesPortoAlegreRs;
        public List<Municipio> Municipios { get; set; }

        /// <summary>
        /// Each field object holds one column's description, width and format options. The
        /// instances are shared across all lines, so each pass of Append must overwrite every value
        /// before AppendLine.
        /// </summary>
        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("Inscrição municipal", 8, true, true);
        private readonly NumericoCompetenciaDes _competencia = new NumericoCompetenciaDes("Ano e mês de início competência da declaração. Formato: aaaamm", true, 6);
        private readonly NumericoDes _TipoDeEscrituracao = new NumericoDes("Tipo de escrituração, usar código conforme Tabela 2", 2, true, true);
        private readonly NumericoDes _NumeroSeqDaObra = new NumericoDes("Número seqüencial da obra", 9, true, true);
        private readonly AlphaDes _tipoLancamento = new AlphaDes("Tipo de lançamento", 1, false, false, null);
        private readonly AlphaDes _situacaoDocumento = new AlphaDes("Situação do documento", 1, false, false, null);
        private readonly NumericoDataDes _data = new NumericoDataDes("Data", true, 8);


        private readonly NumericoDes _tipoEspecieDocumento = new NumericoDes("Tipo (espécie) de documento", 2, true, true);
        private readonly AlphaDes _serieDocumento = new AlphaDes("Série do documento", 2, false, false, null);
        private readonly NumericoDes _numeroDocumento = new NumericoDes("Número do documento", 6, true, true);
        private readonly NumericoDes _valorTotalDocumento = new NumericoDes("Valor total do documento", 14, true, true, 2);
        private readonly NumericoDes _alíquota = new NumericoDes("Alíquota", 3, true, true);
        private readonly NumericoDes _impostoRetidoSubstitutoTributario = new NumericoDes("Imposto retido por substituição tributária", 14, true, true, 2);
        private readonly NumericoDes _cnpjSubstitutoTributario = new NumericoDes("CNPJ do substituto tributário", 14, true, true);
        private readonly AlphaDes _numeroTiquete = new AlphaDes("NumeroTiquete", 10, false, false, null);
        private readonly AlphaDes _MunicipioPrestacaServico = new AlphaDes("Município de prestação do serviço", 30, false, false, null);
        private readonly AlphaDes _UFMunicipioPrestacaoServico = new AlphaDes("UF do município de prestação de serviço", 2, false, false, null);
        private readonly NumericoDes _deducaoTurismoPassagensAereas = new NumericoDes("Dedução turismo – passagens aéreas", 14, true, true, 2);
        private readonly NumericoDes _deducaoTurismoDiarias = new NumericoDes("Dedução turismo – diárias", 14, true, true, 2);
        private readonly NumericoDes _percentualReducaoBaseCalculo = new NumericoDes("Percentual de redução de base de calculo", 3, true, true);

        public RelacaoServicosPrestados(IDesPortoAlegreRsStore DesPortoAlegreRsStore, List<IRegistroMovimentoDesPortoAlegreRs> movimentoDesPortoAlegreRs)
        {
            _desPortoAlegreRsStore = DesPortoAlegreRsStore;
            _movimentoDesPortoAlegreRs = movimentoDesPortoAlegreRs;
            AddFields();
            // ToList<IRegistroDesPortoAlegreRs>() builds a new list typed to the base interface,
            // so AddRecords gets a copy while Append iterates the original list.
            AddRecords(movimentoDesPortoAlegreRs.ToList<IRegistroDesPortoAlegreRs>());
        }

        private void AddFields()
        {
            // Each field is registered once, in this sequence, which follows the order of the
            // field declarations above.
            this.AddField(_inscricaoMunicipal);
            this.AddField(_competencia);
            this.AddField(_TipoDeEscrituracao);
            this.AddField(_NumeroSeqDaObra);
            this.AddField(_tipoLancamento);
            this.AddField(_situacaoDocumento);
            this.AddField(_data);

            this.AddField(_tipoEspecieDocumento);
            this.AddField(_serieDocumento);
            this.AddField(_numeroDocumento);
            this.AddField(_valorTotalDocumento);
            this.AddField(_alíquota);
            this.AddField(_impostoRetidoSubstitutoTributario);
            this.AddField(_cnpjSubstitutoTributario);
            this.AddField(_numeroTiquete);
            this.AddField(_MunicipioPrestacaServico);
            this.AddField(_UFMunicipioPrestacaoServico);
            this.AddField(_deducaoTurismoPassagensAereas);
            this.AddField(_deducaoTurismoDiarias);
            this.AddField(_percentualReducaoBaseCalculo);

        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // A new helper is created on each call and supplies the code conversions used below.
            var _extensoesDesPortoAlegreRs = new ExtensoesDesPortoAlegreRs();

            // Only outgoing movements (SomenteSaidas) are written, sorted ascending by SerialNfse
            // so lines come out in document-number order. With no such movements, no service lines
            // are written, but the child registers still follow.
            var movimentos = _desPortoAlegreRsStore.Movimentos.SomenteSaidas().OrderBy(c => c.SerialNfse).ToList();
            var items = _desPortoAlegreRsStore.ItensServico;
            foreach (var movimento in movimentos)
            {
                _inscricaoMunicipal.Value = movimento.Participante.Im;
                _competencia.Value = _desPortoAlegreRsStore.DataInicio;
                _TipoDeEscrituracao.Value = _desPortoAlegreRsStore.TipoEscrituraracao;
                _NumeroSeqDaObra.Value = movimento.CodigoObra;
                // The place-of-service code needs the store's service items as well as the
                // movement.
                _tipoLancamento.Value = _extensoesDesPortoAlegreRs.LocalPrestacaoDesPortoAlegreRs(movimento, items);
                // Cancelled documents are flagged S; all others get N.
                _situacaoDocumento.Value = movimento.IsCancelado ? "S" : "N";
                _data.Value = movimento.DataEntradaSaida;

                _tipoEspecieDocumento.Value = _extensoesDesPortoAlegreRs.TipoDocumentoDesPortoAlegre(movimento.Model);
                _serieDocumento.Value = movimento.SeriesStr;
                _numeroDocumento.Value = movimento.SerialNfse;
                _valorTotalDocumento.Value = movimento.ValorContabil;
                _alíquota.Value = movimento.AliqIssValor;
                _impostoRetidoSubstitutoTributario.Value = movimento.ValorIssRetido;
                // The substitute CNPJ, ticket number, tourism deductions and base reduction are
                // always written empty or zero for provided services.
                _cnpjSubstitutoTributario.Value = string.Empty;
                _numeroTiquete.Value = 0m;
                _MunicipioPrestacaServico.Value = movimento.OrigemIbge;
                _UFMunicipioPrestacaoServico.Value = movimento.UFOrigemIbge;
                _deducaoTurismoPassagensAereas.Value = 0m;
                _deducaoTurismoDiarias.Value = 0m;
                _percentualReducaoBaseCalculo.Value = 0m;
                // Writes one line from the current field values, so it must come after all the
                // assignments above.
                AppendLine(stringBuilder);
            }

            // Child registers are appended only after every service line, so their output always
            // follows this register's lines.
            foreach (var registroMovimentoDesPortoAlegreRs in _movimentoDesPortoAlegreRs)
            {
                registroMovimentoDesPortoAlegreRs.Append(stringBuilder);
            }
        }
    }
}
