namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Values declared const are copied into every calling assembly at compile time, so changing
    /// one needs those callers rebuilt. The static and static readonly fields are read at run time.
    /// Only the const values can serve as switch case labels or attribute arguments.
    /// </summary>
    public static class Consts
    {
        //Código dos tipos de documento
        public const string ModeloNotaFiscal = "01";
        /// <summary>
        /// Model codes are two-character strings, and some contain letters, such as "2D", "1B",
        /// "8B" and "3A", so they cannot be held as numbers. The leading zero is part of the value,
        /// and "1" does not equal "01".
        /// </summary>
        public const string ModeloNotaFiscalConsumidor = "02";
        public const string ModeloCupomFiscalEmitidoPorEcf = "2D";
        public const string ModeloBihetePassagemEmitidoPorEcf = "2E";
        public const string ModeloCupomFiscalEletronico = "59";
        public const string ModeloContaEnergiaEletrica = "06";
        public const string ModeloContaEnergiaEletricaEletronica = "66";
        public const string ModeloContaAguaCanalizada = "29";
        public const string ModeloFornecimentoGas = "28";
        public const string ModeloNotaFiscalAvulsa = "1B";
        public const string ModeloNotaFiscalProdutor = "04";
        public const string ModeloNotaFiscalEletronica = "55";
        public const string ModeloNotaFiscalEletronicaConsumidor = "65";
        public const string ModeloConhecimentoTransporteRodoviarioCargas = "08";
        public const string ModeloConhecimentoTransporteAquaviarioCargas = "09";
        public const string ModeloConhecimentoAereo = "10";
        public const string ModeloNotaFiscalServicoTransporte = "07";
        public const string ModeloConhecimentoTransporteCargasAvulso = "8B";
        public const string ModeloConhecimentoTransporteFerroviarioCargas = "11";
        public const string ModeloBilhetePassagemRodoviario = "13";
        public const string ModeloBilhetePassagemAquaviario = "14";
        public const string ModeloBilhetePassagemNotaBagagem = "15";
        public const string ModeloBilhetePassagemFerroviario = "16";
        public const string ModeloBilhetePassagemManifestodeVoo = "30";
        public const string ModeloBilhetePassagemEletronica = "63";
        public const string ModeloResumoMovimentoDiario = "18";
        public const string ModeloNotaFiscalServicoComunicacao = "21";
        public const string ModeloNotaFiscalServicoTelecomunicacao = "22";
        public const string ModeloConhecimentoTransporteMultimodalCargas = "26";
        public const string ModeloNotaFiscalTransporteFerroviarioCarga = "27";
        /// <summary>
        /// The literals "57" and "67" also appear inside ModelosCTe, which repeats them instead of
        /// referring to these fields. A change here leaves that array as it is.
        /// </summary>
        public const string ModeloConhecimentoTransporteEletronico = "57";
        public const string ModeloConhecimentoTransporteEletronicoOutrosServicos = "67";
        public const string ModeloModeloNotaFiscalEletronicaServico = "99";
        public const string ModeloNotaFiscalServicoEletronicaEmGeral = "03";
        public const string ModeloNotaFiscalServicoEletronicaEmGeral3A = "3A";
        public const string ModeloNotaFiscalServicoEletronicaEmGeral3B = "3B";
        public const string ModeloNotaFiscalFaturaServicoComunicacaoEletronica = "62";
        //outros
        public const string ReciboPagamentoAutonomos = "RP";

        //Esopecífico de informações da NF-e

        public const int TamanhoChaveNFe = 44;

        /// <summary>
        /// MesDocRefMinimo has five digits, one fewer than this length. A six-character value with
        /// a leading zero, such as "012000", parses to 12000, so a length check and a range check
        /// on the same value count digits differently.
        /// </summary>
        public const int TamanhoMesDocRef = 6;
        public const int MesDocRefMinimo = 12000;
        public const int MesDocRefMaximo = 122999;

        //CSTs
        /// <summary>
        /// Base de Cálculo do ICMS Reduzida
        /// </summary>
        public const string CSTReducaoBC = "20";

        /// <summary>
        /// Base de Cálculo do ICMS Reduzida, e cobrança ICMS por substituição tributária
        /// </summary>
        public const string CSTReducaoBCeCobrancaICMSST = "70";

        /// <summary>
        /// Importação
        /// </summary>
        public const char PrefixoCfopImportacao = '3';

        /// <summary>
        /// Exportação
        /// </summary>
        public const char PrefixoCFOPExportacao = '7';

        /// <summary>
        /// Entrada fora do estado
        /// </summary>
        public const string PrefixoCFOPEntradaForaEstado = "2";

        /// <summary>
        /// Saída dentro do estado
        /// </summary>
        public const string PrefixoCFOPSaidaInterna = "5";

        /// <summary>
        /// Saída fora do estado
        /// </summary>
        public const string PrefixoCFOPSaidaForaEstado = "6";



        //Situação documento
        /// <summary>
        /// Situação documento: Cancelada
        /// </summary>
        public const string SituacaoCancelada = "02";
        /// <summary>
        /// Together with SituacaoCancelada, "02" to "05" are the entries of SituacoesCancelamento,
        /// and "03" to "05" are those of SituacoesCancelamentoSemSituacaoCancelada. Both arrays
        /// repeat the literals instead of referring to these fields, so renumbering a situation
        /// here does not carry over to them.
        /// </summary>
        public const string SituacaoEscrituraçãoExtemporaneaCancelado = "03";
        public const string SituacaoDenegada = "04";
        public const string SituacaoInutilizada = "05";
        public const string SituacaoDocumentoRegular = "00";
        public const string SituacaoExtemporaneaDocumentoRegular = "01";
        public const string SituacaoDocumentoFiscalComplementar = "06";
        public const string SituacaoExtemporaneaDocumentoComplementar = "07";
        public const string SituacaoRegimeEspecialNormaEspecifica = "08";
        public const string SituacaoDocumentoIncosistente = "09";

        /// <summary>
        /// Zero is the default value of a short. An unset field of this kind therefore reads as
        /// DadosInformados, or, for the pair below, as SemOperacaoFiscal.
        /// </summary>
        public const short DadosInformados = 0;
        public const short DadosNaoInformados = 1;

        public const short SemOperacaoFiscal = 0;
        public const short ComOperacaoFiscal = 1;

        //TipoMovCiap 	
        public const string TipoMovCiapSaldoInicial = "SI";
        public const string TipoMovCiapImobilizacaoIndividual = "IM";
        public const string TipoMovCiapBaixaBemPeriodo = "BA";
        public const string TipoMovCiapAlienacaoBemPeriodo = "AT";
        public const string TipoMovCiapPerecimentoBemPeriodo = "PE";
        public const string TipoMovCiapOutrasSaidasBemPeriodo = "OT";



        //Tipos de conta
        public const string ContasDeAtivo = "01";
        public const string ContasDePassivo = "02";
        public const string PatrimonioLiquido = "03";
        public const string ContasDeResultado = "04";
        public const string ContasDeCompensacao = "05";
        public const string Outras = "09";

        //functions
        public const int FuncaoContador = 900;

        //Objetos
        public const int ObjectoDocumentoEntrada = 18;
        /// <summary>
        /// Each return object number is one more than its document object number: 18 and 19, 20 and
        /// 21, 13 and 14, 15 and 16.
        /// </summary>
        public const int ObjectoDevDocumentoEntrada = 19;
        public const int ObjectoDocumentoRecebimento = 20;
        public const int ObjectoDevDocumentoRecebimento = 21;
        public const int ObjectoDocumentoSaida = 13;
        public const int ObjectoDevDocumentoSaida = 14;
        public const int ObjectoDocumentoEntrega = 15;
        public const int ObjectoDevDocumentoEntrega = 16;

        //CODIGO DE FINALIDADE
        public const string FinalidadeSubstituicao = "3";
        public const string FinalidadeCredito = "5";
        public const string FinalidadeDebito = "6";

        /// <summary>
        /// These fields are static but neither const nor readonly, so they can be assigned at run
        /// time and every reader then sees the new value. Their numbering 1 to 6 is separate from
        /// the two-digit account type codes above: PlanoContaReceita is 3, while "03" is
        /// PatrimonioLiquido.
        /// </summary>
        public static short PlanoContaAtivo = 1;
        public static short PlanoContaPassivo = 2;
        public static short PlanoContaReceita = 3;
        public static short PlanoContaDespesas = 4;
        public static short PlanoContaCusto = 5;
        public static short PlanoContaCompensacao = 6;

        /// <summary>
        /// These are numerically equal to ContasDeResultado, ContasDeCompensacao and Outras, but
        /// stored as short. Comparing them with those strings needs two-digit formatting; for
        /// example, 4.ToString("00") gives "04".
        /// </summary>
        public static short PlanoContaCodigoContaResultado = 4;
        public static short PlanoContaCodigoCompensacao = 5;
        public static short PlanoContaCodigoContaOutros = 9;

        public static char ContaContabilAnalitica = 'A';
        public static char ContaContabilSintetica = 'S';

        /// <summary>
        /// This is the character '0', code 48. Compared with the int 0, it is not equal.
        /// </summary>
        public static char DocumentoImportacaoNormal = '0';

        public static int ObjTypeMovimentoEcf = 999;

        //Situações de cancelamento
        public static readonly string[] SituacoesCancelamento = {
            "02","03","04","05",
        };

        //Situações de cancelamento
        public static readonly string[] SituacoesCancelamentoSemSituacaoCancelada = {
            "03","04","05",
        };


        /// <summary>
        /// The literal 1.0M keeps one decimal place in its scale. Its text form therefore carries
        /// one decimal digit, "1.0" or "1,0" depending on culture, while it still compares equal to
        /// 1M.
        /// </summary>
        public static readonly decimal QuantidadeMinima = 1.0M;

        /// <summary>
        /// Sim is '0' and Nao is '1'. Both are char, so they are compared with a character, not
        /// with the int 0 or 1.
        /// </summary>
        public static char IndicadorMovimentoSim = '0';
        public static char IndicadorMovimentoNao = '1';

        public static readonly string IndicadorReceitaRecebitaItemVendido = "05";



        //Ressarcimento de ICMS ST Próprio declarante e substituto tributário
        public static readonly int RessarcimentoStStatusAberto = 0;
        /// <summary>
        /// Closed and cancelled are nonzero, so an int left at its default 0 reads as
        /// RessarcimentoStStatusAberto.
        /// </summary>
        public static readonly int RessarcimentoStStatusFechado = 1;
        public static readonly int RessarcimentoStStatusCancelado = 2;

        /// <summary>
        /// Numbering starts at 1, so a default 0 matches none of these three codes.
        /// </summary>
        public static readonly int CodigoResposavelRetencaoRematenteDireto = 1;
        public static readonly int CodigoResposavelRetencaoRemetenteIndireto = 2;
        public static readonly int CodigoResposavelRetencaoProprioDeclarante = 3;


        //codigo do movimento
        public static readonly int CodigoMovimentoDoRessarcimentoOutraUF = 1;
        /// <summary>
        /// Codes run from 1 to 4 and then jump to 9; 5 to 8 have no constant here.
        /// </summary>
        public static readonly int CodigoMovimentoDoRessarcimentoSaidaAmparada = 2;
        public static readonly int CodigoMovimentoDoRessarcimentoPerdaDeterioracao = 3;
        public static readonly int CodigoMovimentoDoRessarcimentoFurtoRoubo = 4;
        public static readonly int CodigoMovimentoDoRessarcimentoOutros = 9;

        //Frete sem operação
        public static readonly int IndicadorFreteSemOperacao = 9;

        public static readonly string ConsumoResidencialPessoaFisica = "30";

        //Interpretação da Lei SEF 488/2018
        public static readonly string CodigoPaisBrasil = "1058";

        //codigo contribuição não cumulativa

        public static readonly int ContribuicaoNaoCumulativaAliquotaBasica = 1;
        public static readonly int ContribuicaoNaoCumulativaAliquotasDiferenciadas = 2;
        public static readonly int ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto = 3;
        public static readonly int ContribuicaoNaoCumulativaAtividadeImobiliária = 4;

        //PisConfins
        //Contribuição Apurada Calculada Mediante Alíquotas Específicas (Por Unidade de Medida de Produto)
        //Operações Tributáveis Entregues a Consumidor ou Usuário Final
        public static readonly int ContribuicaoApuradaSubstituicaoTributaria = 31;

        //Contribuição Apurada Calculada Mediante Alíquotas Específicas (Por Unidade de Medida de Produto)
        //Operações Tributáveis com Direito a Ressarcimento de PIS/Pasep e da Cofins por Saídas para a Zona Franca de Manaus
        public static readonly int ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus = 32;

        //Contribuição Cumulativa Apurada na forma do Art. 8º da Lei nº 10.637/2002 e Art. 10 da Lei nº 10.833/2003
        public static readonly int ContribuicaoCumulativaApuradaAliquotaBasica = 51;

        //Contribuição Cumulativa Apurada na forma do Art. 8º da Lei nº 10.637/2002 e Art. 10 da Lei nº 10.833/2003
        public static readonly int ContribuicaoCumulativaApuradaAliquotasDiferenciadas = 52;

        //Contribuição Cumulativa Apurada na forma do Art. 8º da Lei nº 10.637/2002 e Art. 10 da Lei nº 10.833/2003
        public static readonly int ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto = 53;

        //Contribuição Cumulativa Apurada na forma do Art. 8º da Lei nº 10.637/2002 e Art. 10 da Lei nº 10.833/2003
        public static readonly int ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria = 54;

        //Contribuição Apurada Atividade Imobiliária - RET
        public static readonly int ContribuicaoApuradaAtividadeImobiliariaRET = 70;

        //Contribuição Apurada Suspensão por Incidência Não Cumulativa
        public static readonly int ContribuicaoApuradaSCPIncidenciaNaoCumulativa = 71;

        //Contribuição Apurada Suspensão por Incidência Cumulativa
        public static readonly int ContribuicaoApuradaSCPIncidenciaCumulativa = 72;

        //Contribuição Apurada PIS/PASEP sobre a Folha de Salários"
        public static readonly int ContribuicaoPISPasepFolhaSalarios = 99;



        //-Créditos Vinculados à Receita Tributada no Mercado Interno

        //Aquisição de bens ou serviços utilizados como insumo
        //Alíquota Básica
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoAliquotaBasica = "101";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Alíquotas Diferenciadas
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoAliquotasDiferenciadas = "102";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Alíquota por Unidade de Medida de Produto
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoAliquotaUnidadeProduto = "103";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Estoque de Abertura
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoEstoqueAbertura = "104";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Aquisição de embalagens para revenda
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoAquisicaoEmbalagensRevenda = "105";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Presumido da agroindústria
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoPresumidoAgroindustria = "106";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Outros Créditos Presumidos
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoOutrosCreditosPresumidos = "107";

        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Importação
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoImportacao = "108";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo        
        //Atividade Imobiliária
        public static readonly string CréditoVinculadoRreceitaTributadaMercadoInternoAtividadeImobiliaria = "109";
        //Créditos Vinculados à Receita Tributada no Mercado Interno
        //Aquisição de bens ou serviços utilizados como insumo
        //Outros
        public static readonly string CreditoVinculadoReceitaTributadaMercadoInternoOutros = "199";


        //Créditos Vinculados à Receita Não Tributada no Mercado Interno
         //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Alíquota Básica
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoAliquotaBasica = "201";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Alíquotas Diferenciadas
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoAliquotasDiferenciadas = "202";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Alíquota por Unidade de Medida de Produto
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoAliquotaUnidadeProduto = "203";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Estoque de Abertura
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoEstoqueAbertura = "204";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Aquisição de embalagens para revenda
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoAquisicaoEmbalagensRevenda = "205";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Presumido da agroindústria
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoPresumidoAgroindustria = "206";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Outros Créditos Presumidos
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoOutrosCreditosPresumidos = "207";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
        //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição
         //Importação
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoImportacao = "208";
         //Créditos Vinculados à Receita Não Tributada no Mercado Interno
         //Aquisição de bens ou serviços não sujeitos ao pagamento da contribuição         
         //Outros
        public static readonly string CreditoVinculadoReceitaNaoTributadaMercadoInternoOutros = "299";



         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição         
         //Alíquota Básica
        public static readonly string CreditoVinculadoReceitaExportacaoAliquotaBasica = "301";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição         
         //Alíquotas Diferenciadas
        public static readonly string CreditoVinculadoReceitaExportacaoAliquotasDiferenciadas = "302";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição         
         //Alíquota por Unidade de Medida de Produto
        public static readonly string CreditoVinculadoReceitaExportacaoAliquotaUnidadeProduto = "303";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição
         //Estoque de Abertura
        public static readonly string CreditoVinculadoReceitaExportacaoEstoqueAbertura = "304";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição
         //Aquisição de embalagens para revenda
        public static readonly string CreditoVinculadoReceitaExportacaoAquisicaoEmbalagensRevenda = "305";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição
         //Presumido da agroindústria
        public static readonly string CreditoVinculadoReceitaExportacaoPresumidoAgroindustria = "306";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição
         //Outros Créditos Presumidos
        public static readonly string CreditoVinculadoReceitaExportacaoOutrosCreditosPresumidos = "307";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição
         //Importação
        public static readonly string CreditoVinculadoReceitaExportacaoImportacao = "308";
         //Créditos Vinculados à Receita de Exportação
         //Aquisição de bens ou serviços sujeitos ao pagamento da contribuição         
         //Outros
        public static readonly string CreditoVinculadoReceitaExportacaoOutros = "399";

        //Código Municipio Exterior
        public static readonly string CodigoMunicipioExterior = "9999999";

        //Alta Tensão
        public static readonly string AltaTensao230kVOuMais = "03";

        /// <summary>
        /// Trifasico
        /// </summary>
        public static readonly string Trifasico = "1";

        public static readonly string FinalidadeNormal = "1";

        //Débitos especiais
        public static readonly string DebitoEspeciais = "5";

        public static readonly string TipoLCM = "30";
        public static readonly string DIPAM_24 = "SPDIPAM24";
        /// <summary>
        /// COD_DIPAM_24 repeats the last two characters of DIPAM_24 as its own literal, so changing
        /// one does not change the other.
        /// </summary>
        public static readonly string COD_DIPAM_24 = "24";
        
        //CSTs de CST 
        public static readonly string[] CSTSTributado = { "01", "02", "03", "49" };
        /// <summary>
        /// "49" appears in both CSTSTributado and CSTSNaoTributado, so finding a code in one of
        /// these lists does not rule out the other.
        /// </summary>
        public static readonly string[] CSTSNaoTributado = { "04", "05", "06", "07", "08", "09", "49" };

        /// <summary>
        /// These are four-digit CFOP strings whose first digit matches PrefixoCFOPSaidaInterna or
        /// PrefixoCFOPSaidaForaEstado. Those two prefixes are strings, while the import and export
        /// prefixes are char.
        /// </summary>
        public static readonly string[] CFOPCumulativo = { "5307", "6307" };

        /// <summary>
        /// All four begin with 5 or 6, the same as PrefixoCFOPSaidaInterna and
        /// PrefixoCFOPSaidaForaEstado, not with PrefixoCFOPExportacao '7'. A test on the first
        /// digit alone does not find them.
        /// </summary>
        public static readonly string[] CfopsParaConsiderarComoReceitaExportacao =
        {
            "6501", "6502", "5501", "5502",
        };


        /// <summary>
        /// Lista de Cfops de devolução
        /// </summary>
        public static string[] CfopsDevolucao =
        {
            "1201","1202","1203","1204","1208","1209","1212","1213","1214","1215",
            "1216","1410","1411","1503","1504","1505","1506","1553","1660","1661",
            "1662","1918","1919","2201","2202","2203","2204","2208","2209","2212",
            "2213","2214","2215","2216","2410","2411","2503","2504","2505","2506",
            "2553","2660","2661","2662","2918","2919","3201","3202","3211","3212",
            "3503","3553","5201","5202","5208","5209","5210","5213","5214","5215",
            "5216","5410","5411","5412","5413","5503","5553","5555","5556","5660",
            "5661","5662","5918","5919","5921","6201","6202","6208","6209","6210",
            "6213","6214","6215","6216","6410","6411","6412","6413","6503","6553",
            "6555","6556","6660","6661","6662","6918","6919","6921","7201","7202",
            "7210","7211","7212","7553","7556"
        };

        /// <summary>
        /// Lista de Cfops de devolução de entrada
        /// </summary>
        public static string[] CfopsDevolucaoEntrada =
        {
            "5201","5202","5208","5209","5210","5213","5214","5215",
            "5216","5410","5411","5412","5413","5503","5553","5555","5556","5660",
            "5661","5662","5918","5919","5921","6201","6202","6208","6209","6210",
            "6213","6214","6215","6216","6410","6411","6412","6413","6503","6553",
            "6555","6556","6660","6661","6662","6918","6919","6921","7201","7202",
            "7210","7211","7212","7553","7556"
        };

        //PIS
        public static decimal AliqPISAcumulativa = 0.65M;
        //COFINS
        public static decimal ALiqCOFINSAcumulativa = 3.00M;

        /// <summary>
        /// This struct only holds static fields and declares no instance fields. The codes "0" to
        /// "3" are one-character strings.
        /// </summary>
        public struct TiposCte
        {
            public static readonly string CTeNormal = "0";
            public static readonly string CTeComplementoValores = "1";
            public static readonly string CTeAnulacaoValores = "2";
            public static readonly string CTeSubstituto = "3";
        }

        //Modelos de CTE
        public static string[] ModelosCTe = { "57", "67", "8" };

        //Tamanajo da chave da NFE
        public static int TamanhoChaveNfe = 44;

        /// <summary>
        /// Indicador de consumidor final
        /// </summary>
        public static int IndicadorConsumidorFinal = 1;

        /// <summary>
        /// The codes are 0, 1, 2 and 9, with nothing defined for 3 to 8. An int left at 0 reads as
        /// AVista.
        /// </summary>
        public struct IndicadorPagamentoSped
        {
            /// <summary>
            /// Operação a vista 
            /// </summary>
            public static readonly int AVista = 0;
            /// <summary>
            /// Operação a prazo
            /// </summary>
            public static readonly int APrazo = 1;
            /// <summary>
            /// Outros pagamentos
            /// </summary>
            public static readonly int Outros = 2;

            /// <summary>
            /// Sem pagamento
            /// </summary>
            public static readonly int SemPagamento = 9;
        }


        /// <summary>
        /// '\\' is a single backslash character, so the array holds five symbols: comma, dot,
        /// slash, backslash and hyphen.
        /// </summary>
        public static char[] SIMBOLOS_CONSIDERADOS_ITEM = { ',', '.', '/', '\\', '-' };

        /// <summary>
        /// The values are one-character strings, so "03", or an int 3, will not match "3" in a
        /// string comparison.
        /// </summary>
        public static string[] FinalidadeNFCOMAjuste = {"3","4"};
        public static string[] FinalidadeNFCOMNormal = {"0"};

        //CstIncentivado
        public static string CstIncentivado = "4";
    }
}
