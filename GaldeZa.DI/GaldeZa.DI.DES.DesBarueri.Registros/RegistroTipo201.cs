/*
 * Writes one fixed-width line of record type 201 for each entry movement held by the repository,
 * covering the document, the service provider and the service amounts. The constructor registers
 * the field objects once, in output order. Append then reuses those same instances for every
 * movement: it overwrites each field's Value and calls AppendLine to serialize the current values
 * into the builder. Because the fields are shared instance state, any field not reassigned inside
 * the loop would keep the previous movement's value.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using Item = GaldeZa.DI.Sped.Item;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo201 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        /// <summary>
        /// Each field carries a name and a width: 3 here, 1 for single-digit flags, 9 for document
        /// numbers and codes, and 15 for money amounts.
        /// </summary>
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _tipoDeOperacao = new NumericoDes("TipoDeOperacao", 1, true, true);
        private readonly NumericoDes _tipoDoDocumento = new NumericoDes("TipoDoDocumento", 3, true, true);
        private readonly AlphaDes _serieDocumento = new AlphaDes("SerieDocumento", 10, false, false);
        private readonly NumericoDes _numeroDocumento = new NumericoDes("NumeroDocumento", 9, true, true);
        private readonly NumericoDes _diaEmissaoDocto = new NumericoDes("DiaEmissaoDocto", 2, true, true);
        private readonly NumericoDes _reservado = new NumericoDes("reservado", 1, true, true);
        private readonly NumericoDes _prestadorServicoEstrangeiro = new NumericoDes("PrestadorServicoEstrangeiro", 1, true, true);
        private readonly NumericoDes _indicadorCPFCNPJ = new NumericoDes("IndicadorCPFCNPJ", 1, true, true);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14, false, false);
        private readonly AlphaDes _razaoSocialPrestador = new AlphaDes("RazaoSocialPrestador", 100, false, false);
        private readonly AlphaDes _ufPrestador = new AlphaDes("UFPrestador", 2, false, false);
        private readonly AlphaDes _cidadePrestador = new AlphaDes("CidadePrestador", 40, false, false);
        private readonly NumericoDes _codigodoServicoTomado = new NumericoDes("CodigodoServicoTomado", 9, true, true);
        private readonly NumericoDes _importacao = new NumericoDes("Importacao", 1, true, true);
        private readonly NumericoDes _valordosServicos = new NumericoDes("ValordosServicos", 15, true, true);
        private readonly NumericoDes _valorNaoInclusoNaBase = new NumericoDes("ValorNaoInclusoNaBase", 15, true, true);
        private readonly NumericoDes _impostoRetido = new NumericoDes("ImpostoRetido", 1, true, true);


        public RegistroTipo201(IDesBarueriRepository desBarueriRepository) : base("201")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();

        }

        private void AddFields()
        {
            // The order of these calls fixes the column order of the line, so moving one shifts
            // every later column.
            AddField(_tipoDeOperacao);
            AddField(_tipoDoDocumento);
            AddField(_serieDocumento);
            AddField(_numeroDocumento);
            AddField(_diaEmissaoDocto);
            AddField(_reservado);
            AddField(_prestadorServicoEstrangeiro);
            AddField(_indicadorCPFCNPJ);
            AddField(_cpfOuCnpj);
            AddField(_razaoSocialPrestador);
            AddField(_ufPrestador);
            AddField(_cidadePrestador);
            AddField(_codigodoServicoTomado);
            AddField(_importacao);
            AddField(_valordosServicos);
            AddField(_valorNaoInclusoNaBase);
            AddField(_impostoRetido);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var ExtencoesSettings = new ExtensoesDesBarueri();
            var estabelecimentos = _desBarueriRepository.Estabelecimentos;
            // The movements come from the repository filtered by SomenteEntradas, not from the
            // movimentos argument.
            var entradas = _desBarueriRepository.Movimentos.SomenteEntradas();
            foreach (Movimento movimento in entradas)
            {
                _tipoDeOperacao.Value = _desBarueriRepository.TipoOperacao;
                _tipoDoDocumento.Value = "001";
                _serieDocumento.Value = movimento.SeriesStr;
                _numeroDocumento.Value = movimento.SerialNfse;
                // Only the day of DataEntradaSaida is written, as two digits, so 5 March becomes
                // "05".
                _diaEmissaoDocto.Value = movimento.DataEntradaSaida.ToString("dd");
                _reservado.Value = 0;
                // IsImportacao gives 1 and anything else gives 2; the same test also feeds
                // _importacao.
                _prestadorServicoEstrangeiro.Value = movimento.IsImportacao() ? 1 : 2;
                // A null or empty Cnpj selects indicator 1 and the participant's Cpf; a filled
                // Cnpj selects 2 and the Cnpj itself.
                _indicadorCPFCNPJ.Value = string.IsNullOrEmpty(movimento.Participante.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(movimento.Participante.Cnpj) ?
                                     movimento.Participante.Cpf.SomenteNumeros() :
                                     movimento.Participante.Cnpj.NoSimbols();
                // Name and city pass through NoAccents before they are written.
                _razaoSocialPrestador.Value = movimento.Participante.Nome.NoAccents();
                _ufPrestador.Value = movimento.Participante.State;
                _cidadePrestador.Value = movimento.Participante.NomeMunicipio.NoAccents();
                // Finds the service item whose Codigo equals movimento.Item. When no item matches,
                // FirstOrDefault returns null, the ?. stops the chain and the field receives null.
                _codigodoServicoTomado.Value = _desBarueriRepository.ItensServico.Where(item => item.Codigo == movimento.Item).FirstOrDefault()?.Codigo.SomenteNumeros();
                _importacao.Value = movimento.IsImportacao() ? 1 : 2;
                _valordosServicos.Value = movimento.ValorMercadoria;
                // Gives the amount left outside the ISS base, for example 1000.00 goods minus
                // 800.00 base gives 200.00. A base larger than the goods value gives a negative
                // amount.
                _valorNaoInclusoNaBase.Value = movimento.ValorMercadoria - movimento.ValorBaseIss;
                // The retained-tax flag comes from IdentificacaoServicoDesBarueri applied to
                // ValorIssRetido.
                _impostoRetido.Value = ExtencoesSettings.IdentificacaoServicoDesBarueri(movimento.ValorIssRetido);
                // Serializes the values just assigned as one line, before the next movement
                // overwrites them.
                AppendLine(stringBuilder);
            }
        }
    }
}
