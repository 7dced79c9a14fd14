/*
 * Writes one DES Barueri line of record type "101" for each outgoing movement held by the
 * repository. The constructor passes the "101" code to the base record and registers the field
 * objects. Append then reuses those same field objects on every iteration: it overwrites their
 * values from the movement, its participant and repository settings, and calls AppendLine to emit
 * the line. The repository is shared state, supplying the movements, operation type and service
 * items and holding the running line counter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo101 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        /// <summary>
        /// Source of the movements, operation type, service item table and the line counter that
        /// Append increments.
        /// </summary>
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _tipoDeOperacao = new NumericoDes("TipoDeOperacao", 1, true, true);
        private readonly NumericoDes _tipoDoDocumento = new NumericoDes("TipoDoDocumento", 3, true, true);
        private readonly AlphaDes _serieDocumento = new AlphaDes("SerieDocumento", 10, isfixed: false);
        private readonly NumericoDes _numeroDocumento = new NumericoDes("NumeroDocumento", 9, true, true);
        private readonly NumericoDes _diaEmissaoDocto = new NumericoDes("DiaEmissaoDocto", 2, true, true);
        private readonly NumericoDes _documentoCancelado = new NumericoDes("DocumentoCancelado", 1, true, true);
        private readonly NumericoDes _tomadorServicoEstrangeiro = new NumericoDes("TomadorServicoEstrangeiro", 1, true, true);
        private readonly NumericoDes _indicadorCPFCNPJ = new NumericoDes("IndicadorCPFCNPJ", 1, true, true);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14, isfixed: false);
        private readonly AlphaDes _razaoSocialTomador = new AlphaDes("RazaoSocialTomador", 100, isfixed: false);
        private readonly AlphaDes _ufTomador = new AlphaDes("UFTomador", 2, isfixed: false);
        private readonly AlphaDes _cidadeTomador = new AlphaDes("CidadeTomador", 40, isfixed: false);
        private readonly NumericoDes _codigodoServicoPrestado = new NumericoDes("CodigodoServicoPrestado", 9, true, true);
        private readonly NumericoDes _exportacao = new NumericoDes("Exportacao", 1, true, true);
        private readonly NumericoDes _valordosServicos = new NumericoDes("ValordosServicos", 15, true, true);
        private readonly NumericoDes _valorNaoInclusoNaBase = new NumericoDes("ValorNaoInclusoNaBase", 15, true, true);
        /// <summary>
        /// Fields must be registered here, before any Append call, because Append only sets values
        /// on objects that AddFields has already added.
        /// </summary>
        public RegistroTipo101(IDesBarueriRepository desBarueriRepository) : base("101")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoDeOperacao);
            AddField(_tipoDoDocumento);
            AddField(_serieDocumento);
            AddField(_numeroDocumento);
            AddField(_diaEmissaoDocto);
            AddField(_documentoCancelado);
            AddField(_tomadorServicoEstrangeiro);
            AddField(_indicadorCPFCNPJ);
            AddField(_cpfOuCnpj);
            AddField(_razaoSocialTomador);
            AddField(_ufTomador);
            AddField(_cidadeTomador);
            AddField(_codigodoServicoPrestado);
            AddField(_cidadeTomador);
            AddField(_exportacao);
            AddField(_valordosServicos);
            AddField(_valorNaoInclusoNaBase);
        }

        /// <summary>
        /// Field values persist between iterations, so each line carries whatever this loop last
        /// assigned to every registered field.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // One instance serves the whole call and maps a document model plus the participant's
            // municipality code to the record's document type.
            var extensoes = new ExtensoesDesBarueri();

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            // Only the repository movements that SomenteSaidas keeps produce lines.
            var registrosSaida = _desBarueriRepository.Movimentos.SomenteSaidas();
            foreach (var movimento in registrosSaida)
            {
                // Incremented before the line is written, so the counter is already one higher
                // when AppendLine runs for this movement.
                _desBarueriRepository.NumeroDaLinha++;

                _tipoDeOperacao.Value = _desBarueriRepository.TipoOperacao;
                _tipoDoDocumento.Value = extensoes.TipoDocumentoDesBarueri(movimento.Model, movimento.Participante.CodigoMunicipio);
                _serieDocumento.Value = movimento.SeriesStr;
                _numeroDocumento.Value = movimento.SerialNfse;
                // Only the day of the date is kept, as two digits; for example, 5 March gives
                // "05".
                _diaEmissaoDocto.Value = movimento.DataEntradaSaida.ToString("dd");
                // A cancelled movement gives 1; any other gives 2.
                _documentoCancelado.Value = movimento.IsCancelado ? 1 : 2;
                // An empty or null CNPJ means 1, and the CPF digits go into the next field;
                // otherwise 2, and the CNPJ without symbols is used.
                _indicadorCPFCNPJ.Value = string.IsNullOrEmpty(movimento.Participante.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(movimento.Participante.Cnpj) ? movimento.Participante.Cpf.SomenteNumeros() : movimento.Participante.Cnpj.NoSimbols();
                _razaoSocialTomador.Value = movimento.Participante.Nome.NoAccents();
                _ufTomador.Value = movimento.Participante.State;
                _cidadeTomador.Value = movimento.Participante.NomeMunicipio.NoAccents();
                _valordosServicos.Value = movimento.ValorBaseIss;
                // When no service item has a Codigo equal to the movement's Item, FirstOrDefault
                // yields null and the ?. operator makes the assigned value null.
                _codigodoServicoPrestado.Value = _desBarueriRepository.ItensServico.Where(item => item.Codigo == movimento.Item)?.FirstOrDefault()?.CodigoServico.SomenteNumeros();

                // Emits the current values of the registered fields as one line in the caller's
                // builder.
                AppendLine(stringBuilder);
            }
        }
    }
}
