/*
 * Produces the DES Japaratinga escrituração export. It loads the Entidade by id, names a
 * timestamped file from the output folder and the entity's municipal registration, and writes one
 * fixed-width line for each (note, tomador) pair using the FileHelpers engine in UTF-8 without a
 * byte-order mark. Every value passes through the N, A and TelefoneA14 helpers, which truncate it
 * and, for N, zero-pad it, before it goes into a RegistroNotaFiscalJaparatinga. ValidarRegistro
 * then checks each record and throws on the first failure, so the file is written only after all
 * records pass. Column widths, alignment and the scaling of money and rates are declared by
 * attributes and converters on the record class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FileHelpers;
using Obberel.DI;
using GaldeZa.DI.DES.DESJaparatingaAL.Registro;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;
using static System.String;

namespace GaldeZa.DI.DES.DESJaparatingaAL.Registros
{
    public class DesEscrituracaoJaparatinga
    {
        /// <summary>
        /// This is instance state set at the start of each GerarArquivoServicos call and read by
        /// ObterArquivoEscrituracaoDesJaparatinga to build the file name.
        /// </summary>
        private Entidade _entidade;

        public string GerarArquivoServicos(string caminhoArquivo, GaldeZa.DI.DESJaparatingaAL.EscrituracaoDesJaparatinga escrituracao)
        {
            // This must run before the file name is built, because the name uses _entidade.IM.
            _entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.EntidadeId, "Entidade");
            var nomeArquivo = ObterArquivoEscrituracaoDesJaparatinga(caminhoArquivo, "Escrituração");

            // Records are kept in memory and nothing is written until every one has been built and
            // validated. A note with two tomadores gives two records that repeat the note's
            // number, date and amounts.
            var records = new List<RegistroNotaFiscalJaparatinga>();

            // percorre as notas iguais o template da prefeitura
            foreach (var nota in escrituracao.NotasDeServicoTomados)
            {
                // geralmente 1
                foreach (var tomador in nota.TomadoresServico)
                {
                    var cnpjLimpo = Num(tomador.Cnpj);
                    var cpfLimpo = Num(tomador.Cpf);

                    // An explicit J or F wins. Otherwise the type is deduced from whichever
                    // cleaned document is present, CNPJ first.
                    var tipo = DefinirTipoPrestador(tomador.TipoRegistro, cnpjLimpo, cpfLimpo);

                    // documento conforme PF/PJ
                    var cnpj14 = (tipo == "J") ? N(cnpjLimpo, 14) : Zeros(14);
                    // The document that does not match the type is written as zeros. For example,
                    // a PF record gets CNPJ "00000000000000" and its CPF zero-padded to 11 digits.
                    var cpf11 = (tipo == "F") ? N(cpfLimpo, 11) : Zeros(11);

                    // optante SN
                    var optanteSN = (tomador.PrestadorServico == 1) ? "1" : "0";
                    // The note's ISS rate goes into the Simples Nacional column only when
                    // PrestadorServico is 1; otherwise 0 is written, which the converter renders
                    // as "00000".
                    var aliquotaSN = (optanteSN == "1") ? nota.AliquotaIss : 0m;

                    // sexo - só PF
                    string sexo = (tipo == "F") ? "0" : "";

                    // The final value is "1" or "2" only for a PF with one of those codes; every
                    // other case, PJ included, ends as "0".
                    if (tipo == "F")
                    {
                        // 0, 1 ou 2 (Não Informado, Feminino, Masculino)
                        if (tomador.Sexo == 1 || tomador.Sexo == 2)
                        {
                            sexo = tomador.Sexo.ToString();
                        }
                        else
                        {
                            sexo = "0";
                        }
                    }
                    else
                    {
                        sexo = "0"; // PJ não tem sexo
                    }

                    // telefone/DDD: padrão quando ausente
                    var codigoDDD = !IsNullOrWhiteSpace(tomador.CodigoDDD) ? N(tomador.CodigoDDD, 5) : "00000";
                    // A missing DDD or phone becomes zeros. A given DDD "47" becomes "00047". A
                    // phone keeps up to 14 digits with no zero padding, so the left-aligned column
                    // pads it with spaces.
                    var telefone = !IsNullOrWhiteSpace(tomador.NumeroTelefone) ? TelefoneA14(tomador.NumeroTelefone) : "00000000000000";
                    // The ramal is passed through raw here; A trims it and cuts it to 5 characters
                    // when the record is filled.
                    var ramal = tomador.RamalTelefone; // opcional

                    // Fantasia/IE: só PJ
                    var nomeFantasia = (tipo == "J") ? A(tomador.NomeFantasiaPN, 120) : "";
                    // For PF, Fantasia and Inscrição Estadual stay empty, so those columns come
                    // out as spaces.
                    var inscEstadual = (tipo == "J") ? A(tomador.InscricaoEstadual, 20) : "";

                    // Endereço
                    var tipoEnd = N(tomador.TipoEndereco.ToString(), 1); // 4 ou 5
                    // A missing CEP becomes "00000000" through N's zero padding, and a CEP given
                    // with a hyphen keeps only its 8 digits.
                    var cep = N(tomador.Cep, 8);
                    var uf = A(tomador.Uf, 2);
                    var municipio = A(tomador.Municipio, 120);
                    var distrito = A(tomador.Distrito, 120);
                    var bairro = A(tomador.Bairro, 120);

                    // A blank code becomes "00000"; the column's own converter later pads and
                    // cleans it again.
                    var codigoTipoLogradouro = !IsNullOrWhiteSpace(tomador.CodigoTipoLogradouro)
                        ? N(tomador.CodigoTipoLogradouro, 5)
                        : "00000";
                    var logradouro = A(tomador.Logradouro, 120);
                    var numero = A(tomador.NumeroLogradouro, 10);
                    var complemento = A(tomador.Complemento, 300);

                    // Note-level values are copied as they are, except that NumeroNota 123 becomes
                    // a 19-character zero-padded string. The four amounts stay decimal and are
                    // scaled to cents by ConvertDinheiroJaparatinga when written.
                    var r = new RegistroNotaFiscalJaparatinga
                    {
                        NumeroNota = N(nota.NumeroNotaFiscal.ToString(), 19),
                        SerieNota = A(nota.SerieNota, 5),
                        DataEmissao = nota.DataEmissao,

                        EstruturaServico = A(nota.EstruturaServico, 60),
                        EstruturalSecundario1 = nota.EstruturalSecundario1,
                        EstruturalSecundario2 = nota.EstruturalSecundario2,

                        ValorTotalServicos = nota.ValorTotalServicos,
                        ValorTotalDescontos = nota.ValorTotalDescontos,
                        ValorTotalRetencoes = nota.ValorTotalRetencoes,
                        ValorTotalDeducoes = nota.ValorTotalDeducoes,


                        OptanteSimples = optanteSN,
                        AliquotaSimplesNacional = aliquotaSN,

                        TipoPrestador = tipo,
                        Cnpj = cnpj14,
                        Cpf = cpf11,
                        NomePrestador = A(tomador.RazaoSocialPN, 120),

                        NomeFantasia = nomeFantasia,
                        InscricaoEstadual = inscEstadual,

                        Sexo = sexo,

                        TipoTelefone = N(tomador.TipoTelefone.ToString(), 1),
                        CodigoDDD = codigoDDD,
                        NumeroTelefone = telefone,
                        RamalTelefone = A(ramal, 5),

                        EmailPrestador = A(tomador.Email, 300),

                        TipoEndereco = tipoEnd,
                        CepPrestador = cep,
                        UfPrestador = uf,
                        NomeMunicipioPrestador = municipio,
                        DistritoPrestador = distrito,
                        Bairro = bairro,

                        CodigoTipoLogradouro = codigoTipoLogradouro,
                        Logradouro = logradouro,
                        NumeroLogradouro = numero,
                        ComplementoFinal = complemento
                    };

                    // Validation happens before the add, so a single bad pair throws and aborts
                    // the whole export with no file written.
                    ValidarRegistro(r);
                    records.Add(r);
                }
            }

            // The file is written once, after the loops, with all records in note and then tomador
            // order.
            GerarArquivo(nomeArquivo, records);
            return nomeArquivo;
        }

        private void GerarArquivo(string nomeArquivo, List<RegistroNotaFiscalJaparatinga> records)
        {
            var engine = new FileHelperEngine<RegistroNotaFiscalJaparatinga>();

            ((EngineBase)engine).Encoding = new UTF8Encoding(false);
            // The encoding set just above is UTF-8 without a byte-order mark, and WriteFile writes
            // the records as lines in list order.
            engine.WriteFile(nomeArquivo, records);
        }

        private string ObterArquivoEscrituracaoDesJaparatinga(string caminhoArquivo, string tipo)
        {
            // The date comes from the database server, not the local clock. The same value fills
            // all four date and time placeholders, giving EXP_DES_Escrituração_<IM
            // digits>_<dd-MM-yyyy>_<HH>h<mm>m<ss>s.txt. Two runs in the same second for the same
            // entity therefore get the same name.
            var dataAtual = DataBaseAdapter.GetServerDate();
            var inscricaoMunicipal = _entidade.IM.SomenteNumeros();

            return string.Format(
                "{0}\\EXP_DES_{1}_{2}_{3:dd-MM-yyyy}_{4:HH}h{5:mm}m{6:ss}s.txt",
                caminhoArquivo,
                tipo,          // Escrituração
                inscricaoMunicipal,
                dataAtual,
                dataAtual,
                dataAtual,
                dataAtual
            );
        }

        // ----------------------------
        // Helpers de formatação/validação
        // ----------------------------

        private static string DefinirTipoPrestador(string tipoRegistro, string cnpjLimpo, string cpfLimpo)
        {
            // tipoRegistro esperado: J / F / N
            var t = (tipoRegistro ?? "").Trim().ToUpperInvariant();

            // "N", blank or null falls through to deduction. With neither document present the
            // result is "J", and ValidarRegistro then rejects it because the CNPJ becomes fourteen
            // zeros.
            if (t == "J" || t == "F")
                return t;

            // se TipoRegistro não veio, deduz pelo documento
            if (!IsNullOrWhiteSpace(cnpjLimpo))
                return "J";

            if (!IsNullOrWhiteSpace(cpfLimpo))
                return "F";

            return "J";
        }

        /// <summary>
        /// Null input becomes "" before digits are extracted, so Num never returns null.
        /// </summary>
        private static string Num(string v) => (v ?? "").OnlyNumbers();

        private static string Zeros(int len) => new string('0', len);

        /// <summary>
        /// N keeps the leftmost digits and then left-pads with zeros: N("7", 5) gives "00007", and
        /// N("1234567", 5) gives "12345".
        /// </summary>
        private static string N(string v, int len)
        {
            var s = Num(v);
            if (s.Length > len) s = s.Substring(0, len);
            return s.PadLeft(len, '0');
        }

        /// <summary>
        /// A only trims and cuts to len; the padding up to the column width is left to the record's
        /// FieldAlign.
        /// </summary>
        private static string A(string v, int len)
        {
            var s = (v ?? "").Trim();
            if (s.Length > len) s = s.Substring(0, len);
            return s;
        }

        /// <summary>
        /// The phone is digits only and cut to 14, with no padding, unlike N.
        /// </summary>
        private static string TelefoneA14(string v)
        {
            var s = Num(v);
            if (s.Length > 14) s = s.Substring(0, 14);
            return s;
        }

        /// <summary>
        /// All checks here throw rather than collect messages, so the first failure stops the
        /// export.
        /// </summary>
        private static void ValidarRegistro(RegistroNotaFiscalJaparatinga r)
        {
            // PF/PJ: evita documento inválido zerado indevidamente
            if (r.TipoPrestador == "F" && r.Cpf == Zeros(11))
                throw new Exception("DES Japaratinga: registro PF sem CPF.");

            // A PJ whose CNPJ normalised to all zeros is rejected, and so is a PF whose CPF did.
            if (r.TipoPrestador == "J" && r.Cnpj == Zeros(14))
                throw new Exception("DES Japaratinga: registro PJ sem CNPJ.");

            // Campos monetários não negativos
            if (r.ValorTotalServicos < 0 || r.ValorTotalDescontos < 0 || r.ValorTotalRetencoes < 0 || r.ValorTotalDeducoes < 0)
                throw new Exception("DES Japaratinga: valores não podem ser negativos.");

            // Deductions equal to the services total are allowed; discounts and retentions are not
            // compared with the total.
            if (r.ValorTotalDeducoes > r.ValorTotalServicos)
                throw new Exception("DES Japaratinga: dedução maior que total de serviços.");
        }
    }

    /// <summary>
    /// The record is fixed width: property order gives the column order, and each FieldFixedLength
    /// gives a column's width. Properties with initialisers keep those defaults unless the builder
    /// sets them.
    /// </summary>
    [FixedLengthRecord()]
    public class RegistroNotaFiscalJaparatinga
    {
        // 1) Número da nota (19) - numérico à direita zeros
        [FieldFixedLength(19)]
        [FieldAlign(AlignMode.Right, '0')]
        public string NumeroNota { get; set; }

        // 2) Série (5) - alfanumérico à esquerda
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string SerieNota { get; set; }

        // 3) Data emissão (8) - AAAAMMDD
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataEmissao { get; set; }

        // 4) Estrutural (60) - alfanumérico à esquerda
        [FieldFixedLength(60)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EstruturaServico { get; set; }

        // 5) Total serviços (13) - dinheiro *100
        [FieldFixedLength(13)]
        [FieldAlign(AlignMode.Right, '0')]
        [FieldConverter(typeof(ConvertDinheiroJaparatinga))]
        public decimal ValorTotalServicos { get; set; }

        // 6) Descontos incondicionados (13) - dinheiro *100
        [FieldFixedLength(13)]
        [FieldAlign(AlignMode.Right, '0')]
        [FieldConverter(typeof(ConvertDinheiroJaparatinga))]
        public decimal ValorTotalDescontos { get; set; }

        // 7) Retenções (13) - dinheiro *100
        [FieldFixedLength(13)]
        [FieldAlign(AlignMode.Right, '0')]
        [FieldConverter(typeof(ConvertDinheiroJaparatinga))]
        public decimal ValorTotalRetencoes { get; set; }

        // 8) Dedução (13) - dinheiro *100
        [FieldFixedLength(13)]
        [FieldAlign(AlignMode.Right, '0')]
        [FieldConverter(typeof(ConvertDinheiroJaparatinga))]
        public decimal ValorTotalDeducoes { get; set; }

        // 9) Alíquota SN (5) - percentual *100
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Right, '0')]
        [FieldConverter(typeof(ConvertAliquotaJaparatinga))]
        public decimal AliquotaSimplesNacional { get; set; }

        // 10) Tipo prestador (1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string TipoPrestador { get; set; }

        // 11) CNPJ (14)
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Cnpj { get; set; }

        // 12) CPF (11)
        [FieldFixedLength(11)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Cpf { get; set; }

        // 13) Nome prestador (120)
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomePrestador { get; set; }

        // 14) Estrutural secundário 1 (40) - alfanumérico à esquerda
        [FieldFixedLength(40)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EstruturalSecundario1 { get; set; } = string.Empty;

        // 15) Estrutural secundário 2 (40) - alfanumérico à esquerda
        [FieldFixedLength(40)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EstruturalSecundario2 { get; set; } = string.Empty;

        // 16) Optante SN (1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string OptanteSimples { get; set; } = "0";

        // 17) Nome fantasia (120) - PJ
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomeFantasia { get; set; } = string.Empty;

        // 18) Inscrição estadual (20) - PJ
        [FieldFixedLength(20)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoEstadual { get; set; } = string.Empty;

        // 19) Sexo (1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Sexo { get; set; } = "0";

        // 20) Tipo telefone (1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string TipoTelefone { get; set; } = "1";

        // 21) DDD (5)
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CodigoDDD { get; set; } = "00000";

        // 22) Número telefone (14)
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NumeroTelefone { get; set; } = string.Empty;

        // 23) Ramal (5)
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string RamalTelefone { get; set; } = string.Empty;

        // 24) E-mail (300)
        [FieldFixedLength(300)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EmailPrestador { get; set; } = string.Empty;

        // 25) Tipo endereço (1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string TipoEndereco { get; set; } = "4";

        // 26) CEP (8)
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CepPrestador { get; set; } = "00000000";

        // 27) UF (2)
        [FieldFixedLength(2)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string UfPrestador { get; set; } = string.Empty;

        // 28) Nome município (120)
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomeMunicipioPrestador { get; set; } = string.Empty;

        // 29) Distrito (120)
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string DistritoPrestador { get; set; } = string.Empty;

        // 30) Bairro (120)
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string Bairro { get; set; } = string.Empty;

        // 31) Tipo logradouro (5)
        [FieldFixedLength(5)]
        [FieldConverter(typeof(ConvertCodigoLogradouroJaparatinga))]
        public string CodigoTipoLogradouro { get; set; } = "00000";

        // 32) Logradouro (120)
        [FieldFixedLength(120)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string Logradouro { get; set; } = string.Empty;

        // 33) Número logradouro (10)
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NumeroLogradouro { get; set; } = string.Empty;

        // 34) Complemento (300)
        [FieldFixedLength(300)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ComplementoFinal { get; set; } = string.Empty;
    }

    /// <summary>
    /// Writes the logradouro code as digits left-padded to 5; null becomes "0" and so "00000". One
    /// literal value is returned with its sign, while OnlyNumbers drops the minus from any other
    /// value. Reading returns the text unchanged.
    /// </summary>
    public class ConvertCodigoLogradouroJaparatinga : ConverterBase
    {
        public override object StringToField(string from)
        {
            return from;
        }

        public override string FieldToString(object from)
        {
            var value = from?.ToString()?.Trim() ?? "0";

            if (value == "-205") return "-0205";

            return value.OnlyNumbers().PadLeft(5, '0');
        }
    }

    /// <summary>
    /// Writes an amount as whole cents, zero-padded to 13 characters. For example, 1234.56 becomes
    /// 123456 and then "0000000123456". Math.Round on a decimal rounds half to even, so 0.005 gives
    /// 0 cents. Reading parses the text back to a decimal without dividing by 100.
    /// </summary>
    public class ConvertDinheiroJaparatinga : ConverterBase
    {
        public override object StringToField(string from)
        {
            return Convert.ToDecimal(from);
        }

        public override string FieldToString(object from)
        {
            var v = (decimal)from;
            var centavos = Math.Round(v * 100m, 0);
            return centavos.ToString().PadLeft(13, '0');
        }
    }

    /// <summary>
    /// Writes a rate as hundredths, zero-padded to 5 characters, so 2.5 becomes "00250". Rates with
    /// more than two decimals round half to even. Reading does not undo the scaling.
    /// </summary>
    public class ConvertAliquotaJaparatinga : ConverterBase
    {
        public override object StringToField(string from)
        {
            return Convert.ToDecimal(from);
        }

        public override string FieldToString(object from)
        {
            var v = (decimal)from;          // 5.00
            var x100 = Math.Round(v * 100m, 0); // 500
            return x100.ToString().PadLeft(5, '0');
        }
    }

}
