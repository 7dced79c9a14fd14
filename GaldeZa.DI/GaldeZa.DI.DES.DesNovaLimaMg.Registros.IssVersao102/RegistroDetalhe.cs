/*
 * Turns the incoming movements of one establishment into fixed-width detail lines of type "1".
 * RegistroHeader calls the two-argument Append once per establishment, passing that
 * establishment's movements. SomenteEntradas keeps the entries. Each group of movements that
 * shares document, participant, date, serial, series and work code becomes one line. The field
 * objects are created once, registered in order by AddFields, and overwritten for every line
 * before AppendLine writes them. Line numbering is shared with the header through the store's
 * NumeroDaLinha counter.
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Registros.IssVersao102
{
    public class RegistroDetalhe : RegistroDesNovaLimaMg, IRegistroMovimentoDesNovaLimaMg
    {
        /// <summary>
        /// Shared with RegistroHeader; its NumeroDaLinha keeps the running line number across
        /// header and detail lines.
        /// </summary>
        private readonly IDesNovaLimaMgStore DesNovaLimaMgStore;

        /// <summary>
        /// These field objects are reused for every line, so each one is reassigned inside the loop
        /// before the line is written.
        /// </summary>
        readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 10, true);
        readonly NumericoDes _cnpjTomador = new NumericoDes("CnpjTomador", 14, true);
        readonly AlphaDes _enquadramentoContribuinte = new AlphaDes("EnquadramentoContribuinte", 1);
        readonly NumericoCompetenciaDes _competencia = new NumericoCompetenciaDes("Competencia", true, 6);
        readonly NumericoDes _notaFiscalInicial = new NumericoDes("NotaFiscalInicial", 8, true);
        readonly AlphaDes _serie = new AlphaDes("Serie", 5);
        readonly NumericoDes _notaFiscalFinal = new NumericoDes("NotaFiscalFinal", 8, true);
        readonly AlphaDes _dia = new AlphaDes("dia", 2);
        readonly AlphaDes _tipoLancamento = new AlphaDes("TipoLancamento", 1);
        readonly NumericoDes _valorNotaFiscal = new NumericoDes("ValorNotaFiscal", 12, true, true, 2);
        readonly NumericoDes _atividadePrefeitura = new NumericoDes("AtividadePrefeitura", 9, true);
        readonly NumericoDes _codigoObra = new NumericoDes("CodigoObra", 5, true);
        readonly AlphaDes _tipoEscrituracao = new AlphaDes("TipoEscrituracao", 1);
        readonly AlphaDes _status = new AlphaDes("Status", 1);
        readonly AlphaDes _mensagem = new AlphaDes("Mensagem", 50);
        readonly AlphaDes _numeroGuiaAvulsa = new AlphaDes("NumeroGuiaAvulsa", 6);
        readonly NumericoDes _aliquotaRefSuperSimples = new NumericoDes("AliquotaRefSuperSimples", 4, true, true, 2);
        readonly AlphaDes _brancos = new AlphaDes("Brancos", 151);
        readonly NumericoDes _sequencialRegistro = new NumericoDes("SequencialRegistro", 5, true);

        /// <summary>
        /// Fields are registered here, so their order is fixed before any line is written.
        /// </summary>
        public RegistroDetalhe(IDesNovaLimaMgStore desNovaLimaMgStore) : base("1")
        {
            DesNovaLimaMgStore = desNovaLimaMgStore;

            AddFields();
        }

        /// <summary>
        /// Fields are added in the order numbered 01 to 18 in Append's comments, followed by the
        /// sequence number.
        /// </summary>
        void AddFields()
        {
            AddField(_inscricaoMunicipal);
            AddField(_cnpjTomador);
            AddField(_enquadramentoContribuinte);
            AddField(_competencia);
            AddField(_notaFiscalInicial);
            AddField(_serie);
            AddField(_notaFiscalFinal);
            AddField(_dia);
            AddField(_tipoLancamento);
            AddField(_valorNotaFiscal);
            AddField(_atividadePrefeitura);
            AddField(_codigoObra);
            AddField(_tipoEscrituracao);
            AddField(_status);
            AddField(_mensagem);
            AddField(_numeroGuiaAvulsa);
            AddField(_aliquotaRefSuperSimples);
            AddField(_brancos);
            AddField(_sequencialRegistro);
        }

        /// <summary>
        /// Writes nothing; detail lines come only from the overload below, which needs the
        /// movements.
        /// </summary>
        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
        }

        /// <summary>
        /// Each group stands for one document, so NotaFiscalInicial and NotaFiscalFinal both get
        /// its Serial, the value is the sum of ValorContabil, and the activity code comes from the
        /// group's highest Item. If none of the movements are entries, no line is written and
        /// NumeroDaLinha stays unchanged.
        /// </summary>
        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, System.Collections.Generic.List<GaldeZa.DI.Sped.Movimento> movimentos)
        {

            // Grouping by the anonymous key merges item rows of the same document into one line.
            // For example, three item rows of one invoice with ValorContabil 100, 50 and 25 yield
            // a single line with ValorNotaFiscal 175.
            foreach (var mov in movimentos.SomenteEntradas().GroupBy(c => new { c.ObjType, c.DocEntry, c.Participante, c.DataEntradaSaida, c.Serial, c.SeriesStr, c.CodigoObra }))
            {
                // Incremented before use, so after a header numbered 1 the first detail line gets
                // 2, the next gets 3, and so on.
                DesNovaLimaMgStore.NumeroDaLinha++;
                // The participant's Im is used only when CodigoMunicipio equals the literal code;
                // any other participant gets the fixed filler. CnpjTomador below takes the digits
                // of Cnpj when it is non-empty, otherwise the digits of Cpf.
                var CNPJPrestadorSomenteNumeros = (mov.Key.Participante.CodigoMunicipio == "3144805") ? mov.Key.Participante.Im : "9999999999";

                // 01 InscriçãoMunicipal N 10
                _inscricaoMunicipal.Value = CNPJPrestadorSomenteNumeros;

                // 02 CnpjTomador N 14
                _cnpjTomador.Value = !string.IsNullOrEmpty(mov.Key.Participante.Cnpj)
                    ? mov.Key.Participante.Cnpj.SomenteNumeros()
                    : mov.Key.Participante.Cpf.SomenteNumeros();

                // 03 EnquadramentoContribuinte A 1 - T Fixo, documento tributado
                _enquadramentoContribuinte.Value = "T";

                // 04 Competencia N 6
                _competencia.Value = mov.Key.DataEntradaSaida;

                // 05 NotaFiscalInicial N 8
                _notaFiscalInicial.Value = mov.Key.Serial;

                // 06 Serie A 5
                _serie.Value = mov.Key.SeriesStr;

                // 07 NotaFiscalFinal N 8
                _notaFiscalFinal.Value = mov.Key.Serial;

                // 08 Dia A 2
                _dia.Value = mov.Key.DataEntradaSaida.ToString("dd");

                // 09 Indicador da Presença de Valores de Retenção 
                // 9.1 Valor ISSQN Tomado 
                // 9.2 Valor ISSQN Retido Pelo Tomador
                // 9.3 Valor PIS Retido Pelo Tomador
                // 9.4 Valor COFINS Retido Pelo Tomador

                _tipoLancamento.Value = ExtensoesDesNovaLimaMg.TipoLancamento(mov);

                // 10 Valor Nota Fiscal N 12, 2 casas decimais
                _valorNotaFiscal.Value = mov.Sum(c => c.ValorContabil);

                // 11. AtividadePrefeitura N 9
                _atividadePrefeitura.Value = ExtensoesDesNovaLimaMg.ObterCodigoDeAtividadeDaDecleracaoDeServico(mov.Max(c => c.Item), DesNovaLimaMgStore);

                // 12. CodigoObra N 5
                _codigoObra.Value = mov.Key.CodigoObra;

                // 13. TipoEscrituracao A 1
                _tipoEscrituracao.Value = ExtensoesDesNovaLimaMg.TipoEscrituracao(mov.Key.CodigoObra);

                // 14. Status A 1
                _status.Value = string.Empty;

                // 15. Mensagem A 50
                _mensagem.Value = string.Empty;

                // 16. NumeroGuiaAvulsa A 6
                _numeroGuiaAvulsa.Value = string.Empty;

                // 17. AliquotaRefSuperSimples N 4, 2 casas decimais
                _aliquotaRefSuperSimples.Value = string.Empty;

                // 18. Brancos A 151
                _brancos.Value = string.Empty;

                // Takes the counter already advanced at the top of this iteration, so the sequence
                // field matches this line's position.
                _sequencialRegistro.Value = DesNovaLimaMgStore.NumeroDaLinha;

                // Writes the line with the values set above; the next group overwrites them.
                AppendLine(stringBuilder);
            }
        }

    }
}
