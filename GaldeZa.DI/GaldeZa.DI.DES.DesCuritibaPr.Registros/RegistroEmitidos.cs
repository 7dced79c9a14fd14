/*
 * Writes one record line per issued, non-cancelled movement into the output buffer, using field
 * objects that the constructor registers with the base record. Append asks the store for its
 * movements, keeps outputs that are not cancelled, and optionally drops those whose IBGE code
 * equals the constant named for Curitiba. For each movement it overwrites every field value and
 * then calls AppendLine. The field objects are reused across iterations, so each value must be
 * reassigned before every AppendLine. The store's NumeroDaLinha counter is shared state: it is
 * incremented per line and written into the sequential field, so numbering carries on from
 * whatever other records already used.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesCuritibaPr.Registros
{
    /// <summary>
    /// Record type identified by "E" in the base constructor; the store gives it movements, service
    /// items, the Curitiba flag and the running line counter.
    /// </summary>
    public class RegistroEmitidos : RegistroDesPr, IRegistroMovimentoDesPr
    {
        private readonly IDesPrStore _desPrRepository;

        /// <summary>
        /// Only when the service identification equals this value is the place-of-service field
        /// filled; any other value leaves that field empty.
        /// </summary>
        private const string IdentificacaoServicoSubstituicaoTributaria = "S";

        /// <summary>
        /// Sentinel produced by the lookup when no service code is found; it is turned into an
        /// empty field rather than written out.
        /// </summary>
        private const string CodigoItemNaoEncontrado = "0";

        /// <summary>
        /// Compared with each movement's CodIBGE only when DesconsiderarNotasDeCuritiba is set on
        /// the store.
        /// </summary>
        private const string CodigoIbgeCuritiba = "4106902";

        private const string CaracterFixoEncerramento = ".";

        private readonly NumericoDataDes _dataDeEmissao = new NumericoDataDes("DataDeEmissao", true, 8);

        private readonly NumericoDes _numeroInicial = new NumericoDes("NumeroInicial", 8, true, true);

        private readonly NumericoDes _numeroFinal = new NumericoDes("NumeroFinal", 8, true, true);

        private readonly AlphaDes _tipoDocumento = new AlphaDes("TipoDocumento", 1, false, false);

        private readonly AlphaDes _serie = new AlphaDes("Serie", 3, false, false);

        private readonly AlphaDes _identificacaoServico = new AlphaDes("IdentificacaoServico", 1, false, false);

        private readonly AlphaDes _localPrestacao = new AlphaDes("LocalPrestacao", 1, false, false);

        private readonly AlphaDes _codigoItem = new AlphaDes("CodigoItem", 4, false, false);

        private readonly NumericoDes _valorContabil = new NumericoDes("valorContabil", 15, true, true, 2);

        private readonly NumericoDes _valorDeducao = new NumericoDes("valorDedicao", 15, true, true, 2);

        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 10, true, true);

        private readonly AlphaDes _cnpjTomador = new AlphaDes("CnpjTomador", 14, false, false);

        private readonly NumericoDes _cpfTomador = new NumericoDes("CpfTomador", 11, true, true);

        private readonly AlphaDes _nomeRazaoSocialTomador = new AlphaDes("NomeRazaoSocialTomador", 100, false, false);

        private readonly AlphaDes _tipoLogradouroTomador = new AlphaDes("TipoLogradouroTomador", 5, false, false);

        private readonly AlphaDes _LogradouroTomador = new AlphaDes("LogradouroTomador", 50, false, false);

        private readonly AlphaDes _numeroTomador = new AlphaDes("NumeroTomador", 6, false, false);

        private readonly AlphaDes _complementoTomador = new AlphaDes("ComplementoTomador", 20, false, false);

        private readonly AlphaDes _bairroTomador = new AlphaDes("BairroTomador", 50, false, false);

        private readonly AlphaDes _cidadeTomador = new AlphaDes("CidadeTomador", 44, false, false);

        private readonly AlphaDes _estadoTomador = new AlphaDes("EstadoTomador", 2, false, false);

        private readonly AlphaDes _cepTomador = new AlphaDes("CepTomador", 8, false, false);

        private readonly NumericoDes _numeroSequencial = new NumericoDes("NumeroSequencial", 6, true, true);

        private readonly NumericoDes _valorPercentualDaAliquota = new NumericoDes("ValorPercentualDaAliquota", 4, true, true, 2);

        private readonly AlphaDes _caracterFixo = new AlphaDes("CaracterFixo ", 1, false, false);

        /// <summary>
        /// Passes "E" to the base record, then registers the fields; Append relies on that
        /// registration having happened here.
        /// </summary>
        public RegistroEmitidos(IDesPrStore desPrRepository)
            : base("E")
        {
            _desPrRepository = desPrRepository;
            AddFields();
        }

        /// <summary>
        /// Registers each field with the base record in this fixed sequence, so reordering these
        /// calls changes the sequence the base class holds for the line.
        /// </summary>
        private void AddFields()
        {
            AddField(_dataDeEmissao);
            AddField(_numeroInicial);
            AddField(_numeroFinal);
            AddField(_tipoDocumento);
            AddField(_serie);
            AddField(_identificacaoServico);
            AddField(_localPrestacao);
            AddField(_codigoItem);
            AddField(_valorContabil);
            AddField(_valorDeducao);
            AddField(_inscricaoMunicipal);
            AddField(_cnpjTomador);
            AddField(_cpfTomador);
            AddField(_nomeRazaoSocialTomador);
            AddField(_tipoLogradouroTomador);
            AddField(_LogradouroTomador);
            AddField(_numeroTomador);
            AddField(_complementoTomador);
            AddField(_bairroTomador);
            AddField(_cidadeTomador);
            AddField(_estadoTomador);
            AddField(_cepTomador);
            AddField(_numeroSequencial);
            AddField(_valorPercentualDaAliquota);
            AddField(_caracterFixo);
        }

        /// <summary>
        /// Writes nothing; lines for this record come only from the two-argument overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder) { }

        /// <summary>
        /// Builds lines from the store's movements rather than from the list argument, so every
        /// call walks the store's current collection.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            ExtensoesDesCuritibaPr extensions = new ExtensoesDesCuritibaPr();

            // The query is deferred: filtering runs when the foreach enumerates, against the
            // store's movements at that moment.
            IEnumerable<Movimento> notas = _desPrRepository.Movimentos
                .SomenteSaidas()
                .Where(c => !c.IsCancelado);

            // Adds a second filter on top of the first, so a movement must be an output, not
            // cancelled and outside the Curitiba code to be written.
            if (_desPrRepository.DesconsiderarNotasDeCuritiba)
                notas = notas.Where(c => c.CodIBGE != CodigoIbgeCuritiba);

            foreach (Movimento mov in notas)
            {
                // Incremented before use, so with a counter at 0 the first line carries 1 and the
                // next 2.
                _desPrRepository.NumeroDaLinha++;

                _dataDeEmissao.Value = mov.DataEntradaSaida;
                _numeroInicial.Value = mov.Serial;
                // The final-number field is always blank; only the initial number carries the
                // movement's serial.
                _numeroFinal.Value = string.Empty;
                _tipoDocumento.Value = extensions.TipoDocumentoDesCuritiba(mov.Model);
                _serie.Value = mov.SeriesStr;
                _identificacaoServico.Value = extensions.IdentificacaoServicoDesCuritibaEmitidos(mov);
                // Example: an identification of "S" fills the place from OrigemIbge; any other
                // result writes an empty value.
                _localPrestacao.Value = _identificacaoServico.Value == IdentificacaoServicoSubstituicaoTributaria ?
                    extensions.LocalPrestacaoDesCuritiba(mov.OrigemIbge) :
                    string.Empty;
                // If no service item matches mov.Item, or its CodigoServico is null, the
                // null-conditional chain yields "0".
                string codigoItem = _desPrRepository.ItensServico.FirstOrDefault(item => item.Codigo == mov.Item)?.CodigoServico?.SomenteNumeros() ?? CodigoItemNaoEncontrado;
                // A "0", whether from the sentinel or from a code that reduces to "0", becomes an
                // empty field.
                _codigoItem.Value = codigoItem == CodigoItemNaoEncontrado ? string.Empty : codigoItem;
                // Situation "02" takes ContabilMod21; every other situation, including null, takes
                // ValorContabil.
                _valorContabil.Value = mov.Situacao == "02" ? mov.ContabilMod21 : mov.ValorContabil;
                // Deduction is always written as zero.
                _valorDeducao.Value = decimal.Zero;
                _inscricaoMunicipal.Value = mov.Participante.Im.SomenteNumeros();
                // CNPJ and CPF are cleaned only when present; a null or empty value becomes an
                // empty field.
                _cnpjTomador.Value = !string.IsNullOrEmpty(mov.Participante.Cnpj) ? mov.Participante.Cnpj.NoSimbols() : string.Empty;
                _cpfTomador.Value = !string.IsNullOrEmpty(mov.Participante.Cpf) ? mov.Participante.Cpf.SomenteNumeros() : string.Empty;
                _nomeRazaoSocialTomador.Value = mov.Participante.Nome;
                _tipoLogradouroTomador.Value = extensions.TipoEnderecoDesCuritiba(mov.Participante.Endereco);
                _LogradouroTomador.Value = mov.Participante.Endereco;
                _numeroTomador.Value = mov.Participante.Numero;
                _complementoTomador.Value = mov.Participante.Complemento;
                _bairroTomador.Value = mov.Participante.Bairro;
                _cidadeTomador.Value = mov.Participante.NomeMunicipio.NoAccents();
                _estadoTomador.Value = mov.Participante.State;
                _cepTomador.Value = mov.Participante.Cep.SomenteNumeros();
                // Reuses the counter already incremented for this movement, so the sequence number
                // matches the line count.
                _numeroSequencial.Value = _desPrRepository.NumeroDaLinha;
                // Issued lines take AliqIssValor as the rate.
                _valorPercentualDaAliquota.Value = mov.AliqIssValor;
                _caracterFixo.Value = CaracterFixoEncerramento;
                // Emits the line from the values just assigned; it must follow every assignment
                // for this movement.
                AppendLine(stringBuilder);
            }
        }
    }
}
