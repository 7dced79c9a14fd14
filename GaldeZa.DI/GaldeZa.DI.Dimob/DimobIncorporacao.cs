using System;
using System.Data;
using System.Text;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    /// <summary>
    /// Typed row of the DimobIncorporacao table. Each column is defined in three places that must
    /// stay in step: its FieldsName constant, its FieldsDescription label and its m_ field
    /// initializer, which the matching property reads and writes.
    /// </summary>
    public class DimobIncorporacao : TableAdapter
    {
        /// <summary>
        /// The table name comes from the static Definition struct, so the same string is available
        /// without creating an instance.
        /// </summary>
        public DimobIncorporacao()
            : base(Definition.TableName, false)
        { }

        public struct Definition
        {
            /// <summary>
            /// Changing this value changes the table every instance binds to. DimobIntermediacao
            /// uses its own table name.
            /// </summary>
            public static readonly string TableName = "DimobIncorporacao";
        }

        /// <summary>
        /// Column names as stored in the table. Each constant equals its own identifier, so
        /// renaming one here also requires renaming the database column. This class uses
        /// "SequencialVenda", while DimobIntermediacao uses "SequencialDaVenda". Code that handles
        /// both types must read the name from each class's own FieldsName.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CadastroEntidadeId = "CadastroEntidadeId";
            public static readonly string Tipo = "Tipo";
            public static readonly string AnoCalendario = "AnoCalendario";
            public static readonly string SequencialVenda = "SequencialVenda";
            public static readonly string CpfCnpjDoComprador = "CpfCnpjDoComprador";
            public static readonly string NomeEmpresarialDoComprador = "NomeEmpresarialDoComprador";
            public static readonly string NumeroDoContrato = "NumeroDoContrato";
            public static readonly string DataDoContrato = "DataDoContrato";
            public static readonly string ValorDaOperacao = "ValorDaOperacao";
            public static readonly string ValorPagoNoAno = "ValorPagoNoAno";
            public static readonly string TipoDoImovel = "TipoDoImovel";
            public static readonly string EnderecoDoImovel = "EnderecoDoImovel";
            public static readonly string Cep = "Cep";
            public static readonly string CodigoDoMunicipio = "CodigoDoMunicipio";
            public static readonly string Uf = "Uf";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Display labels only. They are passed as the second argument of each TableAdapterField
        /// and are never used as column names, so they may contain spaces, accents and punctuation.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string DocEntry = "Nº Do Documento";
            public static readonly string CadastroEntidadeId = "CadastroEntidadeId";
            public static readonly string Tipo = "Tipo";
            public static readonly string AnoCalendario = "Ano-calendário";
            public static readonly string SequencialVenda = "Sequencial da Venda";
            public static readonly string CpfCnpjDoComprador = "CPF/CNPJ do Comprador";
            public static readonly string NomeEmpresarialDoComprador = "Nome/Nome Empresarial do Comprador ";
            public static readonly string NumeroDoContrato = "Número do Contrato";
            public static readonly string DataDoContrato = "Data do Contrato";
            public static readonly string ValorDaOperacao = "Valor da Operação";
            public static readonly string ValorPagoNoAno = "Valor Pago no Ano";
            public static readonly string TipoDoImovel = "Tipo do Imóvel";
            public static readonly string EnderecoDoImovel = "Endereço do Imóvel";
            public static readonly string Cep = "CEP";
            public static readonly string CodigoDoMunicipio = "Código do Município do Imóvel";
            public static readonly string Uf = "UF";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "Tipo Do Objeto";
        }

        /// <summary>
        /// This is the only field created with the extra arguments 11, 0, true, true. The ID
        /// summary describes it as the auto-increment primary key. All other fields use the shorter
        /// constructors.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        readonly TableAdapterField m_CadastroEntidadeId = new TableAdapterField(FieldsName.CadastroEntidadeId, FieldsDescription.CadastroEntidadeId, DbType.Int32);
        /// <summary>
        /// String columns take an integer where typed columns take a DbType. The integers match the
        /// codes these columns hold: 3 fits "IN2" or "LC2", 2 fits a UF such as "SP", and 1 fits
        /// one property-type letter.
        /// </summary>
        readonly TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 3);
        readonly TableAdapterField m_AnoCalendario = new TableAdapterField(FieldsName.AnoCalendario, FieldsDescription.AnoCalendario, DbType.Int32);
        readonly TableAdapterField m_SequencialVenda = new TableAdapterField(FieldsName.SequencialVenda, FieldsDescription.SequencialVenda, DbType.Int32);
        /// <summary>
        /// A width of 20 leaves room for the stored value. The setter turns "00.000.000/0001-00"
        /// (18 characters) into 14 digits, and a formatted CPF into 11 digits.
        /// </summary>
        readonly TableAdapterField m_CpfCnpjDoComprador = new TableAdapterField(FieldsName.CpfCnpjDoComprador, FieldsDescription.CpfCnpjDoComprador, 20);
        readonly TableAdapterField m_NomeEmpresarialDoComprador = new TableAdapterField(FieldsName.NomeEmpresarialDoComprador, FieldsDescription.NomeEmpresarialDoComprador, 60);
        /// <summary>
        /// A width of 6 matches the six-digit example "123456" in the NumeroDoContrato summary.
        /// </summary>
        readonly TableAdapterField m_NumeroDoContrato = new TableAdapterField(FieldsName.NumeroDoContrato, FieldsDescription.NumeroDoContrato, 6);
        /// <summary>
        /// The only date column. Its property is DateTime?, so a contract date may be left empty.
        /// </summary>
        readonly TableAdapterField m_DataDoContrato = new TableAdapterField(FieldsName.DataDoContrato, FieldsDescription.DataDoContrato, DbType.DateTime);
        readonly TableAdapterField m_ValorDaOperacao = new TableAdapterField(FieldsName.ValorDaOperacao, FieldsDescription.ValorDaOperacao, DbType.Decimal);
        readonly TableAdapterField m_ValorPagoNoAno = new TableAdapterField(FieldsName.ValorPagoNoAno, FieldsDescription.ValorPagoNoAno, DbType.Decimal);
        readonly TableAdapterField m_TipoDoImovel = new TableAdapterField(FieldsName.TipoDoImovel, FieldsDescription.TipoDoImovel, 1);
        readonly TableAdapterField m_EnderecoDoImovel = new TableAdapterField(FieldsName.EnderecoDoImovel, FieldsDescription.EnderecoDoImovel, 60);
        /// <summary>
        /// A width of 8 equals the digit count of a CEP. The Cep setter stores the value as given;
        /// only the CPF/CNPJ setter removes separators.
        /// </summary>
        readonly TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 8);
        readonly TableAdapterField m_CodigoDoMunicipio = new TableAdapterField(FieldsName.CodigoDoMunicipio, FieldsDescription.CodigoDoMunicipio, 4);
        readonly TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 2);
        readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Chave primária da tabela (auto incremento).
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID.GetInt32();
            }
            set
            {
                this.m_ID.Value = value;
            }
        }

        /// <summary>
        ///  O DocEntry do documento de saída que possui a entidade com menor ID na tabela de cadastro de entidades.
        /// Em outras palavras, o documento de saída da primeira entidade do cadastro.
        /// </summary>
        public int DocEntry
        {
            get
            {
                return m_DocEntry.GetInt32();
            }
            set
            {
                this.m_DocEntry.Value = value;
            }
        }

        /// <summary>
        ///  O ID da entidade na tabela de cadastro de entidades.
        /// </summary>
        public int CadastroEntidadeId
        {
            get
            {
                return m_CadastroEntidadeId.GetInt32();
            }
            set
            {
                this.m_CadastroEntidadeId.Value = value;
            }
        }

        /// <summary>
        /// Tipo de registro DIMOB: IN2 = Incorporação Imobiliária, LC2 = Locação de Imóveis
        /// </summary>
        public string Tipo
        {
            get
            {
                return m_Tipo.GetString();
            }
            set
            {
                // Any string is accepted. Nothing in this class compares it with "IN2" or "LC2" or
                // checks it against the width of 3.
                this.m_Tipo.Value = value;
            }
        }

        /// <summary>
        /// Ano-Calendário: O atributo valor tem como preenchimento obrigatório o ano calendário utilizado nas informações apresentadas, compreendido no intervalo de 1984 até o exercício atual.
        /// </summary>
        public int AnoCalendario
        {
            get
            {
                return m_AnoCalendario.GetInt32();
            }
            set
            {
                this.m_AnoCalendario.Value = value;
            }
        }

        /// <summary>
        /// Sequencial da Venda: o atributo valor tem como preenchimento obrigatório o número de ordem do registro, iniciado em cada ano-calendário e somente para as operações do IN2. Ex.: situação 1: a pessoa jurídica efetuou 150 operações no ano; esta informação será distribuída em 2 documentos. No documento 1 será registrado o sequencial de 1 até 149, no documento 2 o registro será 150. Ex.: situação 2: foram efetuadas 3 operações, 2 referentes ao empreendimento imobiliário 46 e 1 referente ao empreendimento imobiliário 47. Numa situação similar à anterior, cada sequencial referente ao empreendimento será do tipo 1, 2 e 3.
        /// </summary>
        public int SequencialVenda
        {
            get
            {
                return m_SequencialVenda.GetInt32();
            }
            set
            {
                this.m_SequencialVenda.Value = value;
            }
        }

        /// <summary>
        /// CPF/CNPJ do Comprador: O atributo valor deve ser preenchido com o CPF/CNPJ do comprador, seguindo um dos seguintes pressupostos, de acordo com a flag "presente".
        /// </summary>
        public string CpfCnpjDoComprador
        {
            // Returns the stripped form written by the setter. The original formatting is not
            // kept, so display code must reformat it if needed.
            get
            {
                return m_CpfCnpjDoComprador.GetString();
            }
            // Only digits reach the field: "123.456.789-09" is stored as "12345678909". A null or
            // empty value is stored unchanged, because RemoverCaracteresDoCpfCnpj returns such
            // input as is. Extension methods may be called on a null string, so no exception is
            // raised here.
            set
            {
                this.m_CpfCnpjDoComprador.Value = value.RemoverCaracteresDoCpfCnpj();
            }
        }

        /// <summary>
        /// Nome/Nome Empresarial do Comprador
        /// </summary>
        public string NomeEmpresarialDoComprador
        {
            get
            {
                return m_NomeEmpresarialDoComprador.GetString();
            }
            set
            {
                this.m_NomeEmpresarialDoComprador.Value = value;
            }
        }

        /// <summary>
        /// Número do Contrato: Ex.: 123456.
        /// </summary>
        public string NumeroDoContrato
        {
            get
            {
                return m_NumeroDoContrato.GetString();
            }
            set
            {
                this.m_NumeroDoContrato.Value = value;
            }
        }

        /// <summary>
        /// Data do Contrato: O atributo valor deve ser preenchido com a data da compra da unidade, sendo que ela não deve ser menor que 01/01/1964. Ex.:25102011.
        /// </summary>
        public DateTime? DataDoContrato
        {
            get
            {
                // The result is nullable. Callers that write it in the "ddMMyyyy" form of the
                // summary example (25102011) must handle a missing date.
                return m_DataDoContrato.GetDateTime();
            }
            set
            {
                this.m_DataDoContrato.Value = value;
            }
        }

        /// <summary>
        /// Valor da Operação: Para venda a vista: o atributo valor terá o total pago pelo comprador.
        /// Para venda a prazo normal em parcela única: para vendas até 13 de setembro de 2012, o atributo valor deverá ser preenchido com o total financiado. Ex.: valor da aquisição do imóvel R$ 120.000,00; entrada R$ 10.000,00 e 1 parcela única de R$ 110.000,00. O atributo valor deverá ser preenchido com R$ 120.000,00. Caso esta parcela tenha sido paga antes de 14 de setembro de 2012, devem ser utilizados os atributos VNR-PAGO-NO-ANO e NÚMERO-DA-PARCELA.
        /// Para vendas a partir de 14 de setembro de 2012, caso a venda seja realizada numa parcela única, o atributo valor deve ser preenchido com o valor de aquisição, pois o fato gerador ocorrerá na entrada do sinal, não constando no atributo as parcelas financiadas e efetuadas antes da data da entrega.
        /// Para venda a prazo normal: o atributo valor terá o total das parcelas. Ex.: valor de aquisição do imóvel: R$ 120.000,00; entrada: R$ 10.000,00 e 110 parcelas de R$ 1.000,00 -> o atributo valor deverá ser de R$ 120.000,00. Caso parte destas parcelas tenha sido paga antes de 14 de setembro de 2012, devem ser utilizados os atributos VNR-PAGO-NO-ANO e NÚMERO-DA-PARCELA. Ex.: R$ 60.000,00 foram pagos em 2010. Deve-se utilizar VNR-PAGO-NO-ANO em 2011 e 2012. Em 2010 VNR-PAGO-NO-ANO será de R$ 60.000,00 e NÚMERO-DA-PARCELA igual a 1 .60 e em 2011 e 2012 VNR-PAGO-NO-ANO será de R$ 50.000,00 e NÚMERO-DA-PARCELA igual a 61.
        /// Para vendas a partir de 14 de setembro de 2012, caso a venda seja uma venda a prazo normal o atributo valor deve ser preenchido com o valor do total das parcelas, pois o fato gerador ocorrerá na entrada do sinal de entrega. Exemplificando melhor: venda normal com 120 parcelas de R$ 1.000,00 totalizando R$ 120.000,00. Caso a parcela 04/120 seja efetuada de 01/01/2013 a 31/12/2013 e as demais na mesma data de 2012, temos:
        /// - Para o ano de 2012 (120 parcelas): Valor da operação -> RI$ 120.000,00
        /// - Para o ano de 2013 (119 parcelas): Valor da operação -> RI$ 113.000,00
        /// - Para o ano de 2013 (1 parcela paga no ano): valor pago no ano -> RI$ 1.000,00 - Número da parcela -> 4
        /// No caso de venda a prazo normal antes de 13 de setembro de 2012: o atributo valor terá o total das parcelas. Ex.: valor de aquisição do imóvel: R$ 120.000,00; entrada: R$ 10.000,00 e 110 parcelas de R$ 1.000,00 -> o atributo valor deverá ser de R$ 120.000,00. Caso parte destas parcelas tenha sido paga antes de 14 de setembro de 2012, devem ser utilizados os atributos VNR-PAGO-NO-ANO e NÚMERO-DA-PARCELA. Ex.: R$ 60.000,00 foram pagos em 2010. Deve-se utilizar VNR-PAGO-NO-ANO em 2011 e 2012. Em 2010 VNR-PAGO-NO-ANO será de R$ 60.000,00 e NÚMERO-DA-PARCELA igual a 1.60 e em 2011 e 2012 VNR-PAGO-NO-ANO será de R$ 50.000,00 e NÚMERO-DA-PARCELA igual a 61.
        /// Ou seja, o valor da operação deverá ser igual ao valor da aquisição. Para vendas a partir de 14 de setembro de 2012, caso a venda seja uma venda a prazo normal o atributo valor deve ser preenchido com o valor do total das parcelas, pois o fato gerador ocorrerá na entrada do sinal de entrega. Exemplificando melhor: venda normal com 120 parcelas de R$ 1.000,00 totalizando R$ 120.000,00. Caso a parcela 04/120 seja efetuada de 01/01/2013 a 31/12/2013 e as demais na mesma data de 2012, temos:
        /// - Para o ano de 2012 (120 parcelas): Valor da operação -> RI$ 120.000,00
        /// - Para o ano de 2013 (119 parcelas): Valor da operação -> RI$ 113.000,00
        /// - Para o ano de 2013 (1 parcela paga no ano): valor pago no ano -> RI$ 1.000,00 - Número da parcela -> 4
        /// Ou seja, o valor da operação deverá ser igual ao valor da aquisição.
        /// </summary>
        public decimal ValorDaOperacao
        {
            get
            {
                return m_ValorDaOperacao.GetDecimal();
            }
            set
            {
                // Amounts are decimal, so a value such as 120000.00 from the summary examples
                // keeps its cents exactly, without binary floating-point rounding.
                this.m_ValorDaOperacao.Value = value;
            }
        }

        /// <summary>
        /// Valor Pago no Ano: o atributo valor tem como preenchimento obrigatório o total pago no ano calendário conforme dispõe a tabela 239 do apêndice XIV. Caso se refira a aquisição concluída, a indicação do valor de aquisição, este atributo deverá conter o mesmo valor do outro atributo, ou seja, a aquisição concluída que estiver na DIMOB de 2012 diferente de zero deverá estar na DIMOB de 2013 com valor diferente de zero.
        /// </summary>
        public decimal ValorPagoNoAno
        {
            get
            {
                return m_ValorPagoNoAno.GetDecimal();
            }
            set
            {
                this.m_ValorPagoNoAno.Value = value;
            }
        }

        /// <summary>
        /// Tipo do Imóvel: O atributo valor deve ser preenchido com: A = Apartamento C = Casa L = Loja R = Calçada H = Hipermercados P = Prédio T = Terreno O = Outros
        /// </summary>
        public string TipoDoImovel
        {
            get
            {
                return m_TipoDoImovel.GetString();
            }
            set
            {
                // Stored as given. Nothing here checks the value against the letter codes in the
                // summary or trims it to the width of 1.
                this.m_TipoDoImovel.Value = value;
            }
        }

        /// <summary>
        /// Endereço do Imóvel: Este elemento tem como preenchimento obrigatório o endereço completo, com tipo de logradouro, logradouro, número e complemento.
        /// </summary>
        public string EnderecoDoImovel
        {
            get
            {
                return m_EnderecoDoImovel.GetString();
            }
            set
            {
                this.m_EnderecoDoImovel.Value = value;
            }
        }

        /// <summary>
        /// CEP: Código de Endereçamento Postal do imóvel vendido.
        /// </summary>
        public string Cep
        {
            get
            {
                return m_Cep.GetString();
            }
            set
            {
                this.m_Cep.Value = value;
            }
        }

        /// <summary>
        /// Código do Município do Imóvel: Este elemento tem como preenchimento obrigatório o código do município do Imóvel conforme tabela 3 do apêndice IV
        /// </summary>
        public string CodigoDoMunicipio
        {
            get
            {
                return m_CodigoDoMunicipio.GetString();
            }
            set
            {
                this.m_CodigoDoMunicipio.Value = value;
            }
        }

        /// <summary>
        /// UF: O atributo valor tem como preenchimento obrigatório a sigla da Unidade de Federação onde fica localizado o imóvel. Ex.: SP.
        /// </summary>
        public string Uf
        {
            get
            {
                return m_Uf.GetString();
            }
            set
            {
                // Stored as given. Nothing here checks the two-letter form shown in the summary.
                this.m_Uf.Value = value;
            }
        }

        /// <summary>
        /// Serial: Identifica o Tipo de Registro: 10.001.XXX = Doc. Saída - 10.002.XXX = Entrada - 10.003.XXX = Devolução
        /// </summary>
        public int Serial
        {
            get
            {
                return m_Serial.GetInt32();
            }
            set
            {
                this.m_Serial.Value = value;
            }
        }

        /// <summary>
        /// Tipo Do Objeto.
        /// </summary>
        public int ObjType
        {
            get
            {
                return m_ObjType.GetInt32();
            }
            set
            {
                this.m_ObjType.Value = value;
            }
        }
    }
}
