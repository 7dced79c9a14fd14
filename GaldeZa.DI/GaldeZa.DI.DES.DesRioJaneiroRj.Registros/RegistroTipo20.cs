/*
 * Builds the type "20" lines of a DES Rio de Janeiro file, one for each movement that
 * SomenteSaidas returns from the shared repository. The constructor registers a fixed set of field
 * objects with the base record once. Each pass of Append then overwrites the values of those same
 * objects from one movement and its Participante, and calls AppendLine to write them. The
 * repository is shared state: it supplies the movements and service items, and its NumeroDaLinha
 * counter is advanced once for each line written.
 */
namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    using GaldeZa.Tipos;
    using GaldeZa.DI.DES.Campos;
    using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using System.Linq;

    public class RegistroTipo20 : RegistroDesRioJaneiroRj, IRegistroMovimentoDesRioJaneiroRj

    {
        /// <summary>
        /// Source of every value written: the movements, the service item table and the running
        /// line counter. Other records that share this repository instance see the counter changes
        /// made here.
        /// </summary>
        private readonly IDesRioJaneiroRjRepository _desRjRepository;

        private readonly NumericoDes _tipoDoRps = new NumericoDes("TipoDoRps", 1, true, true, 0);

        private readonly AlphaDes _serieDoRPS = new AlphaDes("SerieDoRPS", 5);

        private readonly NumericoDes _numerodoRPS = new NumericoDes("NumerodoRPS", 15, true, true, 0);

        private readonly NumericoDataAnoMesDia _datadeEmissaodoRPS = new NumericoDataAnoMesDia("DatadeEmissaodoRPS");

        private readonly NumericoDes _statusdoRPS = new NumericoDes("statusdoRPS", 1, true, true, 0);

        private readonly AlphaDes _tipoCpfOuCnpj = new AlphaDes("TipoCpfOuCnpj", 1);

        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);

        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 15, true, true, 0);

        private readonly NumericoDes _inscricaoEstadual = new NumericoDes("InscricaoEstadual", 15, true, true, 0);

        private readonly AlphaDes _nomeRazaoSocialTomador = new AlphaDes("NomeRazaoSocialTomador", 115);

        private readonly AlphaDes _tipoLogradouroTomador = new AlphaDes("TipoLogradouroTomador", 3);

        private readonly AlphaDes _EnderecoTomador = new AlphaDes("EnderecoTomador", 125);

        private readonly AlphaDes _numeroTomador = new AlphaDes("NumeroTomador", 10);

        private readonly AlphaDes _complementoTomador = new AlphaDes("ComplementoTomador", 60);

        private readonly AlphaDes _bairroTomador = new AlphaDes("BairroTomador", 72);

        private readonly AlphaDes _cidadeTomador = new AlphaDes("CidadeTomador", 50);

        private readonly AlphaDes _estadoTomador = new AlphaDes("EstadoTomador", 2);

        private readonly AlphaDes _cepTomador = new AlphaDes("CepTomador", 8);

        private readonly AlphaDes _telefoneTomador = new AlphaDes("TelefoneTomador", 11);

        private readonly AlphaDes _emailTomador = new AlphaDes("EmailTomador", 80);

        private readonly NumericoDes _tipoTributacaoServicos = new NumericoDes("TipoTributacaoServicos", 2, true, true, 0);

        private readonly AlphaDes _cidadePrestacaoServico = new AlphaDes("CidadePrestacaoServico", 50);

        private readonly AlphaDes _ufPrestacaoServico = new AlphaDes("UfPrestacaoServico", 2);

        private readonly AlphaDes _regimeEspecialTributacao = new AlphaDes("RegimeEspecialTributacao", 2);

        private readonly NumericoDes _opcaoPeloSimples = new NumericoDes("OpcaoPeloSimples", 1, true, true, 0);

        private readonly NumericoDes _incentivoCultural = new NumericoDes("IncentivoCultural", 1, true, true, 0);

        private readonly NumericoDes _codigodoServicoFederal = new NumericoDes("CodigodoServicoFederal", 4, true, true, 0);

        private readonly AlphaDes _reservado = new AlphaDes("Reservado", 6);

        private readonly NumericoDes _codigodoPais = new NumericoDes("CodigodoPais", 5, true, true, 0);

        private readonly NumericoDes _codigodoBeneficio = new NumericoDes("CodigodoBeneficio", 3, true, true, 0);

        private readonly AlphaDes _codigodoServicoMunicipal = new AlphaDes("CodigodoServicoMunicipal", 6);

        private readonly NumericoDes _aliquota = new NumericoDes("Aliquota", 5, true, true, 0);

        private readonly NumericoDes _valordosServicos = new NumericoDes("ValordosServicos", 15, true, true, 2);

        private readonly NumericoDes _valordasDeducoes = new NumericoDes("ValordasDeducoes", 15, true, true, 2);

        private readonly NumericoDes _valorDescontoCondicionado = new NumericoDes("ValorDescontoCondicionado", 15, true, true, 2);

        private readonly NumericoDes _valorDescontoIncondicionado = new NumericoDes("ValorDescontoIncondicionado", 15, true, true, 2);

        private readonly NumericoDes _valorCOFINS = new NumericoDes("ValorCOFINS", 15, true, true, 2);

        private readonly NumericoDes _valorINSS = new NumericoDes("ValorINSS", 15, true, true, 2);

        private readonly NumericoDes _valorIRPJ = new NumericoDes("ValorIRPJ", 15, true, true, 2);

        private readonly NumericoDes _valorPISPASEP = new NumericoDes("valorPISPASEP", 15, true, true, 2);

        private readonly NumericoDes _valorOutrasRetencoesFederais = new NumericoDes("ValorOutrasRetencoesFederais", 15,
            true,
            true, 2);

        private readonly NumericoDes _valordoISS = new NumericoDes("ValordoISS", 15, true, true, 2);

        private readonly NumericoDes _iSSRetido = new NumericoDes("ISSRetido", 1, true, true, 0);

        private readonly NumericoDataAnoMesDia _datadeCompetencia = new NumericoDataAnoMesDia("DatadeCompetencia");

        private readonly AlphaDes _codigodaObra = new AlphaDes("CodigodaObra", 15);

        private readonly AlphaDes _anotacaoResponsabilidadeTecnica = new AlphaDes("AnotacaoResponsabilidadeTecnica", 15);

        private readonly AlphaDes _seriedoRPSSubstituido = new AlphaDes("SeriedoRPSSubstituido", 5);

        private readonly NumericoDes _numerodoRPSSubstituido = new NumericoDes("NumerodoRPSSubstituido", 15, true, true,
            0);

        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 30);

        private readonly AlphaDes _discriminacaodosServicos =
            new AlphaDes("DiscriminacaodosServicos", 4000);

        /// <summary>
        /// Passes "20" to the base as this record's type code. The repository must be set before
        /// AddFields runs, and both happen here, so an instance is ready to append as soon as it is
        /// built.
        /// </summary>
        public RegistroTipo20(
            IDesRioJaneiroRjRepository desRioJaneiroRjRepository) : base("20")
        {
            _desRjRepository = desRioJaneiroRjRepository;
            AddFields();
        }

        /// <summary>
        /// Registers each field object with the base class in a fixed sequence. Append only assigns
        /// values to these same instances, so a field that is declared but never added here would
        /// get a value that the base never sees.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoDoRps);
            AddField(_serieDoRPS);
            AddField(_numerodoRPS);
            AddField(_datadeEmissaodoRPS);
            AddField(_statusdoRPS);
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_inscricaoMunicipal);
            AddField(_inscricaoEstadual);
            AddField(_nomeRazaoSocialTomador);
            AddField(_tipoLogradouroTomador);
            AddField(_EnderecoTomador);
            AddField(_numeroTomador);
            AddField(_complementoTomador);
            AddField(_bairroTomador);
            AddField(_cidadeTomador);
            AddField(_estadoTomador);
            AddField(_cepTomador);
            AddField(_telefoneTomador);
            AddField(_emailTomador);
            AddField(_tipoTributacaoServicos);
            AddField(_cidadePrestacaoServico);
            AddField(_ufPrestacaoServico);
            AddField(_regimeEspecialTributacao);
            AddField(_opcaoPeloSimples);
            AddField(_incentivoCultural);
            AddField(_codigodoServicoFederal);
            AddField(_reservado);
            AddField(_codigodoPais);
            AddField(_codigodoBeneficio);
            AddField(_codigodoServicoMunicipal);
            AddField(_aliquota);
            AddField(_valordosServicos);
            AddField(_valordasDeducoes);
            AddField(_valorDescontoCondicionado);
            AddField(_valorDescontoIncondicionado);
            AddField(_valorCOFINS);
            AddField(_valorINSS);
            AddField(_valorIRPJ);
            AddField(_valorPISPASEP);
            AddField(_valorOutrasRetencoesFederais);
            AddField(_valordoISS);
            AddField(_iSSRetido);
            AddField(_datadeCompetencia);
            AddField(_codigodaObra);
            AddField(_anotacaoResponsabilidadeTecnica);
            AddField(_seriedoRPSSubstituido);
            AddField(_numerodoRPSSubstituido);
            AddField(_brancos);
            AddField(_discriminacaodosServicos);
        }

        /// <summary>
        /// The single-argument entry point forwards to the two-argument overload. Output is the
        /// same either way, because movements are read from the repository.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            Append(stringBuilder, null);
        }

        /// <summary>
        /// Writes one line per movement from the repository. If SomenteSaidas yields nothing, no
        /// line is written and NumeroDaLinha is left unchanged.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            var extensoesDesRioJaneiroRj = new ExtensoesDesRioJaneiroRj();
            var estabelecimento = _desRjRepository.Estabelecimentos;

            // The same field objects are reused for every movement. Each pass therefore reassigns
            // every registered field, so no value from the previous movement can carry into the
            // next line.
            foreach (var mov in _desRjRepository.Movimentos.SomenteSaidas())
            {
                // The counter is advanced before the fields are filled and AppendLine runs, so it
                // already counts this line while the line is built.
                _desRjRepository.NumeroDaLinha += 1;

                _tipoDoRps.Value = 0M;
                _serieDoRPS.Value = mov.SeriesStr;
                _numerodoRPS.Value = mov.Serial;
                _datadeEmissaodoRPS.Value = mov.DocLanc;
                // A cancelled movement gives status 2; any other movement gives 1.
                _statusdoRPS.Value = mov.IsCancelado ? 2 : 1;
                // The type flag and the document value below use the same test. An empty or null
                // Cnpj gives flag 1 with the participant's Cpf; otherwise the flag is 2 with the
                // Cnpj. Keep the two tests in step, or the flag will not match the number written
                // after it.
                _tipoCpfOuCnpj.Value = string.IsNullOrEmpty(mov.Participante.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(mov.Participante.Cnpj)
                    ? mov.Participante.Cpf.SomenteNumeros()
                    : mov.Participante.Cnpj.SomenteNumeros();
                _inscricaoMunicipal.Value = mov.Participante.Im.SomenteNumeros();
                _inscricaoEstadual.Value = mov.Participante.Ie.SomenteNumeros();
                _nomeRazaoSocialTomador.Value = mov.Participante.Nome.NoAccents();
                // The street type comes from the full Endereco text through ObterTipoEndereco. The
                // whole address text is then written again, unchanged apart from NoAccents, in the
                // next field.
                _tipoLogradouroTomador.Value = extensoesDesRioJaneiroRj.ObterTipoEndereco(mov.Participante.Endereco).NoAccents();
                _EnderecoTomador.Value = mov.Participante.Endereco.NoAccents();
                _numeroTomador.Value = mov.Participante.Numero;
                _complementoTomador.Value = mov.Participante.Complemento.NoAccents();
                _bairroTomador.Value = mov.Participante.Bairro.NoAccents();
                _cidadeTomador.Value = mov.Participante.NomeMunicipio.NoAccents();
                _estadoTomador.Value = mov.Participante.State;
                _cepTomador.Value = mov.Participante.Cep;
                _telefoneTomador.Value = mov.Participante.Fone1;
                _emailTomador.Value = mov.Participante.Email;
                // The taxation type is chosen from the movement's OrigemIbge, not from the
                // participant's address.
                _tipoTributacaoServicos.Value = extensoesDesRioJaneiroRj.TributacaodeServicodaNotaRioJaneiroRj(mov.OrigemIbge);
                // The place of service reuses the participant's municipality and state. These two
                // fields always match the city and state fields written for the participant above.
                _cidadePrestacaoServico.Value = mov.Participante.NomeMunicipio.NoAccents();
                _ufPrestacaoServico.Value = mov.Participante.State;
                _regimeEspecialTributacao.Value = extensoesDesRioJaneiroRj.RegimeEspecialTributacaoJaneiroRj(mov.RegimeEspecialTributacao);
                _opcaoPeloSimples.Value = 0;
                _incentivoCultural.Value = string.Empty;
                // Takes the first service item whose Codigo equals mov.Item. When no item matches,
                // FirstOrDefault returns null, the ?. stops there, and the field gets null. The
                // lookup for the municipal code below scans the list a second time with the same
                // test.
                _codigodoServicoFederal.Value = _desRjRepository.ItensServico.Where(item => item.Codigo == mov.Item).FirstOrDefault()?.CodigoServicoFornecimento.SomenteNumeros();
                _reservado.Value = string.Empty;
                _codigodoPais.Value = string.Empty;
                _codigodoBeneficio.Value = string.Empty;
                _codigodoServicoMunicipal.Value = _desRjRepository.ItensServico.Where(item => item.Codigo == mov.Item).FirstOrDefault()?.CodigoDeServicoDaDeclaracaoDeSercvico.SomenteNumeros();
                // The rate is copied as stored on the movement and is not recomputed from the
                // service value and the ISS amount.
                _aliquota.Value = mov.AliqIssValor;
                _valordosServicos.Value = mov.ValorMercadoria;
                // Deductions are derived, not read. They are the service value minus the ISS base.
                // For example, ValorMercadoria 1000.00 with ValorBaseIss 800.00 gives 200.00. When
                // the base equals the goods value, the result is zero.
                _valordasDeducoes.Value = mov.ValorMercadoria - mov.ValorBaseIss;
                // Only the exact, case-sensitive string "Y" writes the discount amount. Any other
                // value, including "y" or null, writes 0 here. The unconditional discount on the
                // next line is always 0.
                _valorDescontoCondicionado.Value = mov.DescontoCondicionado=="Y" ? mov.ValorDesconto : 0;
                _valorDescontoIncondicionado.Value = 0M;
                // Only COFINS and PIS are taken from the movement. INSS, IRPJ and the other
                // federal withholdings are written as zero for every line.
                _valorCOFINS.Value = mov.ValorCofins;
                _valorINSS.Value = 0M;
                _valorIRPJ.Value = 0M;
                _valorPISPASEP.Value = mov.ValorPis;
                _valorOutrasRetencoesFederais.Value = 0M;
                _valordoISS.Value = mov.ValorIss;
                // Any retained ISS amount above zero sets the flag to 1. Zero or a negative amount
                // gives 0.
                _iSSRetido.Value = mov.ValorIssRetido > 0 ? 1 : 0;
                _datadeCompetencia.Value = mov.ValorIssRetido > 0 ? mov.DocDueDate : mov.DocDueDate;
                _codigodaObra.Value = mov.CodigoObra;
                _anotacaoResponsabilidadeTecnica.Value = string.Empty;
                _seriedoRPSSubstituido.Value = string.Empty;
                _numerodoRPSSubstituido.Value = string.Empty;
                _brancos.Value = string.Empty;
                // The last field holds the movement's description with accents removed, after the
                // field registered as "Brancos". AppendLine then writes the completed line to the
                // builder before the next movement begins.
                _discriminacaodosServicos.Value = mov.Descricao.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
