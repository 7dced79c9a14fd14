/*
 * Maps rows of the table named by Definition.TableName onto typed properties. Each column is a
 * private TableAdapterField built from a FieldsName entry, a FieldsDescription label and either a
 * DbType or an int size. Each property reads through the field's typed getter (GetInt32,
 * GetString, GetDateTime, GetDecimal) and writes a boxed value into Value. The two CPF/CNPJ
 * setters are the only ones that change their input, passing it through RemoverCaracteresDoCpfCnpj
 * before storing it.
 */
using Obberel.DI;
using System;
using System.Text;

namespace GaldeZa.DI.Dimob
{
    public class DimobLocacao : TableAdapter
    {

        /// <summary>
        /// This is the only field built with extra arguments (11, 0, true, true) after its Int32
        /// type. Every other field takes only a name, a description and either a DbType or a size.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);

        /// <summary>
        /// Fields built with an int in place of a DbType back string properties. The int is their
        /// size: 3 here, and 20, 60, 6, 15, 1 and 2 for the other text columns.
        /// </summary>
        private readonly TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 3);

        private readonly TableAdapterField m_CadastroEntidadeId = new TableAdapterField(FieldsName.CadastroEntidadeId, FieldsDescription.CadastroEntidadeId, System.Data.DbType.Int32);

        private readonly TableAdapterField m_AnoCalendario = new TableAdapterField(FieldsName.AnoCalendario, FieldsDescription.AnoCalendario, System.Data.DbType.Int32);

        private readonly TableAdapterField m_SequencialDaLocacao = new TableAdapterField(FieldsName.SequencialDaLocacao, FieldsDescription.SequencialDaLocacao, System.Data.DbType.Int32);

        /// <summary>
        /// The column allows 20 characters, but the setter stores only what
        /// RemoverCaracteresDoCpfCnpj leaves of the input.
        /// </summary>
        private readonly TableAdapterField m_CpfCnpjDoLocador = new TableAdapterField(FieldsName.CpfCnpjDoLocador, FieldsDescription.CpfCnpjDoLocador, 20);

        private readonly TableAdapterField m_NomeEmpresarialDoLocador = new TableAdapterField(FieldsName.NomeEmpresarialDoLocador, FieldsDescription.NomeEmpresarialDoLocador, 60);

        private readonly TableAdapterField m_CpfCnpjDoLocatario = new TableAdapterField(FieldsName.CpfCnpjDoLocatario, FieldsDescription.CpfCnpjDoLocatario, 20);

        private readonly TableAdapterField m_NomeEmpresarialDoLocatario = new TableAdapterField(FieldsName.NomeEmpresarialDoLocatario, FieldsDescription.NomeEmpresarialDoLocatario, 60);

        private readonly TableAdapterField m_NumeroDoContrato = new TableAdapterField(FieldsName.NumeroDoContrato, FieldsDescription.NumeroDoContrato, 6);

        /// <summary>
        /// Both date columns use DbType.DateTime, yet the DataDoContrato property is nullable and
        /// DataDoLancamento is not.
        /// </summary>
        private readonly TableAdapterField m_DataDoContrato = new TableAdapterField(FieldsName.DataDoContrato, FieldsDescription.DataDoContrato, System.Data.DbType.DateTime);

        private readonly TableAdapterField m_DataDoLancamento = new TableAdapterField(FieldsName.DataDoLancamento, FieldsDescription.DataDoLancamento, System.Data.DbType.DateTime);

        /// <summary>
        /// The month is stored as text of up to 15 characters, not as a number.
        /// </summary>
        private readonly TableAdapterField m_Mes = new TableAdapterField(FieldsName.Mes, FieldsDescription.Mes, 15);

        /// <summary>
        /// The three money columns use DbType.Decimal and are read back with GetDecimal.
        /// </summary>
        private readonly TableAdapterField m_ValorDoAluguel = new TableAdapterField(FieldsName.ValorDoAluguel, FieldsDescription.ValorDoAluguel, System.Data.DbType.Decimal);

        private readonly TableAdapterField m_ValorDaComissao = new TableAdapterField(FieldsName.ValorDaComissao, FieldsDescription.ValorDaComissao, System.Data.DbType.Decimal);

        private readonly TableAdapterField m_ValorDoImposto = new TableAdapterField(FieldsName.ValorDoImposto, FieldsDescription.ValorDoImposto, System.Data.DbType.Decimal);

        private readonly TableAdapterField m_TipoDoImovel = new TableAdapterField(FieldsName.TipoDoImovel, FieldsDescription.TipoDoImovel, 1);

        private readonly TableAdapterField m_EnderecoDoImovel = new TableAdapterField(FieldsName.EnderecoDoImovel, FieldsDescription.EnderecoDoImovel, 60);

        /// <summary>
        /// The CEP is stored as Int32, so any leading zero in a postal code is not kept in the
        /// stored value.
        /// </summary>
        private readonly TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, System.Data.DbType.Int32);

        private readonly TableAdapterField m_CodigoDoMunicipio = new TableAdapterField(FieldsName.CodigoDoMunicipio, FieldsDescription.CodigoDoMunicipio, System.Data.DbType.Int32);

        private readonly TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 2);

        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);

        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);

        /// <summary>
        /// In C#, the field initializers above run before the base constructor is called. Every
        /// TableAdapterField therefore already exists when TableAdapter's constructor runs with the
        /// table name and false.
        /// </summary>
        public DimobLocacao() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// GetInt32 converts the stored Value back to int, and the setter boxes the int into Value.
        /// The other int properties below follow the same pattern.
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID.GetInt32();
            }

            set
            {
                m_ID.Value = (object)value;
            }
        }

        public int DocEntry
        {
            get
            {
                return m_DocEntry.GetInt32();
            }

            set
            {
                m_DocEntry.Value = (object)value;
            }
        }

        /// <summary>
        /// String properties return GetString of the stored Value and store the assigned string as
        /// is.
        /// </summary>
        public string Tipo
        {
            get
            {
                return m_Tipo.GetString();
            }

            set
            {
                m_Tipo.Value = (object)value;
            }
        }

        public int CadastroEntidadeId
        {
            get
            {
                return m_CadastroEntidadeId.GetInt32();
            }

            set
            {
                m_CadastroEntidadeId.Value = (object)value;
            }
        }

        public int AnoCalendario
        {
            get
            {
                return m_AnoCalendario.GetInt32();
            }

            set
            {
                m_AnoCalendario.Value = (object)value;
            }
        }

        public int SequencialDaLocacao
        {
            get
            {
                return m_SequencialDaLocacao.GetInt32();
            }

            set
            {
                m_SequencialDaLocacao.Value = (object)value;
            }
        }

        /// <summary>
        /// Because the cleaned string is what gets stored, reading this property back can return
        /// something different from what was assigned.
        /// </summary>
        public string CpfCnpjDoLocador
        {
            get
            {
                return m_CpfCnpjDoLocador.GetString();
            }

            set
            {
                m_CpfCnpjDoLocador.Value = (object)value.RemoverCaracteresDoCpfCnpj();
            }
        }

        public string NomeEmpresarialDoLocador
        {
            get
            {
                return m_NomeEmpresarialDoLocador.GetString();
            }

            set
            {
                m_NomeEmpresarialDoLocador.Value = (object)value;
            }
        }

        /// <summary>
        /// Same cleanup as the locador setter, so the documents of both parties are stored in the
        /// same form.
        /// </summary>
        public string CpfCnpjDoLocatario
        {
            get
            {
                return m_CpfCnpjDoLocatario.GetString();
            }

            set
            {
                m_CpfCnpjDoLocatario.Value = (object)value.RemoverCaracteresDoCpfCnpj();
            }
        }

        public string NomeEmpresarialDoLocatario
        {
            get
            {
                return m_NomeEmpresarialDoLocatario.GetString();
            }

            set
            {
                m_NomeEmpresarialDoLocatario.Value = (object)value;
            }
        }

        public string NumeroDoContrato
        {
            get
            {
                return m_NumeroDoContrato.GetString();
            }

            set
            {
                m_NumeroDoContrato.Value = (object)value;
            }
        }

        /// <summary>
        /// The only nullable property, matching a contract date that may be absent.
        /// </summary>
        public DateTime? DataDoContrato
        {
            get
            {
                return m_DataDoContrato?.GetDateTime();
            }

            set
            {
                // A null DateTime? boxes to a null reference, so assigning null stores null in
                // Value.
                m_DataDoContrato.Value = (object)value;
            }
        }

        /// <summary>
        /// Non-nullable, so callers always get a DateTime from GetDateTime, whatever the column
        /// holds.
        /// </summary>
        public DateTime DataDoLancamento
        {
            get
            {
                return m_DataDoLancamento.GetDateTime();
            }

            set
            {
                m_DataDoLancamento.Value = (object)value;
            }
        }

        /// <summary>
        /// Amounts are passed to Value as boxed decimals, with no rounding or scaling here.
        /// </summary>
        public decimal ValorDoAluguel
        {
            get
            {
                return m_ValorDoAluguel.GetDecimal();
            }

            set
            {
                m_ValorDoAluguel.Value = (object)value;
            }
        }

        public decimal ValorDaComissao
        {
            get
            {
                return m_ValorDaComissao.GetDecimal();
            }

            set
            {
                m_ValorDaComissao.Value = (object)value;
            }
        }

        public decimal ValorDoImposto
        {
            get
            {
                return m_ValorDoImposto.GetDecimal();
            }

            set
            {
                m_ValorDoImposto.Value = (object)value;
            }
        }

        /// <summary>
        /// Kept as free text, so no month range is checked here.
        /// </summary>
        public string Mes
        {
            get
            {
                return m_Mes.GetString();
            }

            set
            {
                m_Mes.Value = (object)value;
            }
        }

        /// <summary>
        /// Single-character column, matching the size of 1 given to m_TipoDoImovel.
        /// </summary>
        public string TipoDoImovel
        {
            get
            {
                return m_TipoDoImovel.GetString();
            }

            set
            {
                m_TipoDoImovel.Value = (object)value;
            }
        }

        public string EnderecoDoImovel
        {
            get
            {
                return m_EnderecoDoImovel.GetString();
            }

            set
            {
                m_EnderecoDoImovel.Value = (object)value;
            }
        }

        /// <summary>
        /// Reads and writes a plain int, so any leading zeros a caller supplies are lost.
        /// </summary>
        public int Cep
        {
            get
            {
                return m_Cep.GetInt32();
            }

            set
            {
                m_Cep.Value = (object)value;
            }
        }

        public int CodigoDoMunicipio
        {
            get
            {
                return m_CodigoDoMunicipio.GetInt32();
            }

            set
            {
                m_CodigoDoMunicipio.Value = (object)value;
            }
        }

        /// <summary>
        /// Two-character column. The value is stored as given, with no case change or trimming.
        /// </summary>
        public string Uf
        {
            get
            {
                return m_Uf.GetString();
            }

            set
            {
                m_Uf.Value = (object)value;
            }
        }

        public int Serial
        {
            get
            {
                return m_Serial.GetInt32();
            }

            set
            {
                m_Serial.Value = (object)value;
            }
        }

        public int ObjType
        {
            get
            {
                return m_ObjType.GetInt32();
            }

            set
            {
                m_ObjType.Value = (object)value;
            }
        }

        /// <summary>
        /// Holds the table name that the constructor passes to TableAdapter.
        /// </summary>
        public struct Definition
        {

            /// <summary>
            /// static readonly, not const, so the value is read at run time instead of being
            /// compiled into callers.
            /// </summary>
            public static readonly string TableName = "DimobLocacao";

        }

        /// <summary>
        /// Column names, each spelled the same as its property. They are the first argument of
        /// every TableAdapterField above.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string ID = "ID";

            public static readonly string DocEntry = "DocEntry";

            public static readonly string Tipo = "Tipo";

            public static readonly string CadastroEntidadeId = "CadastroEntidadeId";

            public static readonly string AnoCalendario = "AnoCalendario";

            public static readonly string SequencialDaLocacao = "SequencialDaLocacao";

            public static readonly string CpfCnpjDoLocador = "CpfCnpjDoLocador";

            public static readonly string NomeEmpresarialDoLocador = "NomeEmpresarialDoLocador";

            public static readonly string CpfCnpjDoLocatario = "CpfCnpjDoLocatario";

            public static readonly string NomeEmpresarialDoLocatario = "NomeEmpresarialDoLocatario";

            public static readonly string NumeroDoContrato = "NumeroDoContrato";

            public static readonly string DataDoContrato = "DataDoContrato";

            public static readonly string DataDoLancamento = "DataDoLancamento";

            public static readonly string ValorDoAluguel = "ValorDoAluguel";

            public static readonly string ValorDaComissao = "ValorDaComissao";

            public static readonly string ValorDoImposto = "ValorDoImposto";

            public static readonly string Mes = "Mes";

            public static readonly string TipoDoImovel = "TipoDoImovel";

            public static readonly string EnderecoDoImovel = "EnderecoDoImovel";

            public static readonly string Cep = "Cep";

            public static readonly string CodigoDoMunicipio = "CodigoDoMunicipio";

            public static readonly string Uf = "Uf";

            public static readonly string Serial = "Serial";

            public static readonly string ObjType = "ObjType";

        }

        /// <summary>
        /// Portuguese display labels passed as the second TableAdapterField argument. Some, such as
        /// ID, Tipo, Mes, Cep and Serial, repeat the column name, while others add accents and
        /// spacing.
        /// </summary>
        public struct FieldsDescription
        {

            public static readonly string ID = "ID";

            /// <summary>
            /// DocEntry is labelled as the document number, while FieldsName keeps the shorter
            /// identifier.
            /// </summary>
            public static readonly string DocEntry = "Nº Do Documento";

            public static readonly string Tipo = "Tipo";

            public static readonly string CadastroEntidadeId = "CadastroEntidadeId";

            public static readonly string AnoCalendario = "Ano-calendário";

            public static readonly string SequencialDaLocacao = "Sequencial da Locação";

            public static readonly string CpfCnpjDoLocador = "CPF/CNPJ do Locador";

            public static readonly string NomeEmpresarialDoLocador = "Nome/Nome Empresarial do Locador";

            public static readonly string CpfCnpjDoLocatario = "CPF/CNPJ do Locatário";

            public static readonly string NomeEmpresarialDoLocatario = "Nome/Nome Empresarial do Locatário";

            public static readonly string NumeroDoContrato = "Número do Contrato";

            public static readonly string DataDoContrato = "Data do Contrato";

            public static readonly string DataDoLancamento = "Data Do Lancamento";

            public static readonly string ValorDoAluguel = "Valor do Aluguel";

            public static readonly string ValorDaComissao = "Valor da Comissão";

            public static readonly string ValorDoImposto = "Valor Do Imposto";

            public static readonly string Mes = "Mes";

            public static readonly string TipoDoImovel = "Tipo Do Imovel";

            public static readonly string EnderecoDoImovel = "Endereço Do Imóvel";

            public static readonly string Cep = "Cep";

            public static readonly string CodigoDoMunicipio = "Código Do Município";

            public static readonly string Uf = "UF";

            public static readonly string Serial = "Serial";

            /// <summary>
            /// ObjType gets a descriptive label even though its column name is the short
            /// identifier.
            /// </summary>
            public static readonly string ObjType = "Tipo Do Objeto";

        }
    }
}
