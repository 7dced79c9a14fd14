/*
 * Maps one row of the BlocoKEstoqueEscriturado table: a stock quantity per item at a closing date,
 * tied to a BlocoKPeriodoId, with optional participant and address data. Each column is a private
 * TableAdapterField built from a FieldsName key. Every public property reads through that field's
 * typed getter and writes to its Value, so the field objects hold all row state. FieldsName and
 * FieldsDescription pair each column key with a display label, and ObterColunasParaExcel picks
 * five of those pairs for a spreadsheet layout. IndicadorEstoque is stored as an int and also
 * exposed as IndicadorEstoqueEnum over the same field.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    /// <summary>
    /// Derives from TableAdapter, which receives the table name from Definition in the constructor;
    /// CopyBy and the field machinery come from that base class.
    /// </summary>
    public class BlocoKEstoqueEscriturado : TableAdapter
    {
        #region Private Properties

        /// <summary>
        /// Id is the only field in this class built with the longer constructor (DbType.Int32, 11,
        /// 0, true, true); the other int fields pass only a DbType. Instance field initializers run
        /// before the base constructor call, so every field object already exists when
        /// TableAdapter's constructor runs.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Links the row to a period by its integer id; nothing in this class checks that such a
        /// period exists.
        /// </summary>
        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        private TableAdapterField m_DataEstoqueFinal = new TableAdapterField(FieldsName.DataEstoqueFinal, FieldsDescription.DataEstoqueFinal, DbType.DateTime);
        /// <summary>
        /// String fields use an overload with an integer in place of a DbType; the setters below
        /// pass values through unchanged, with no trimming or length check in this class.
        /// </summary>
        private TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 240);
        /// <summary>
        /// DbType.Decimal maps to a C# decimal property, so fractional stock amounts are carried
        /// without binary floating-point rounding.
        /// </summary>
        private TableAdapterField m_QuantidadeEstoque = new TableAdapterField(FieldsName.QuantidadeEstoque, FieldsDescription.QuantidadeEstoque, DbType.Decimal);
        /// <summary>
        /// Stored as a plain Int32 column; both IndicadorEstoque and IndicadorEstoqueEnum read and
        /// write this one field.
        /// </summary>
        private TableAdapterField m_IndicadorEstoque = new TableAdapterField(FieldsName.IndicadorEstoque, FieldsDescription.IndicadorEstoque, DbType.Int32);
        private TableAdapterField m_CodigoParticipante = new TableAdapterField(FieldsName.CodigoParticipante, FieldsDescription.CodigoParticipante, 60);
        private TableAdapterField m_DescricaoParticipante = new TableAdapterField(FieldsName.DescricaoParticipante, FieldsDescription.DescricaoParticipante, 240);
        /// <summary>
        /// From here through m_BPCode, the participant registration and address fields pass null as
        /// their description instead of their FieldsDescription entry, so only the FieldsName key
        /// ties them to the structs below.
        /// </summary>
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, null, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, null, 200);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, null, 2);
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, null, 400);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 50);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, null, 60);


        #endregion

        #region Tables and Fiels

        /// <summary>
        /// Holds the table name passed to the base constructor; static readonly strings inside a
        /// struct act as a named constant group, and no instance of the struct is created in this
        /// class.
        /// </summary>
        public struct Definition
        {
            public static readonly String TableName = "BlocoKEstoqueEscriturado";
        }

        /// <summary>
        /// Column keys; each value equals its property name, and these strings become the
        /// dictionary keys in ObterColunasParaExcel.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly String DataEstoqueFinal = "DataEstoqueFinal";
            public static readonly String CodigoItem = "CodigoItem";
            public static readonly String NomeItem = "NomeItem";
            public static readonly String QuantidadeEstoque = "QuantidadeEstoque";
            public static readonly String IndicadorEstoque = "IndicadorEstoque";
            public static readonly String CodigoParticipante = "CodigoParticipante";
            public static readonly String DescricaoParticipante = "DescricaoParticipante";
            public static readonly String CNPJ = "CNPJ";
            public static readonly String CPF = "CPF";
            public static readonly String SUFRAMA = "SUFRAMA";
            public static readonly String IE = "IE";
            public static readonly String UF = "UF";
            public static readonly String PkAddres = "PkAddres";
            public static readonly String Municipio = "Municipio";
            public static readonly String Endereco = "Endereco";
            public static readonly String Numero = "Numero";
            public static readonly String Complemento = "Complemento";
            public static readonly String Bairro = "Bairro";
            public static readonly String Cep = "Cep";
            public static readonly String Pais = "Pais";
            public static readonly String CodIBGE = "CodIBGE";
            public static readonly String BPCode = "BPCode";
        }

        /// <summary>
        /// Display labels under the same member names as FieldsName. Labels need not be unique:
        /// NomeItem and DescricaoParticipante both read Descrição.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly String DataEstoqueFinal = "Data do Estoque Final";
            public static readonly String CodigoItem = "Código do Item";
            public static readonly String NomeItem = "Descrição";
            public static readonly String QuantidadeEstoque = "Quantidade em Estoque";
            public static readonly String IndicadorEstoque = "Indicador do tipo de Estoque";
            public static readonly String CodigoParticipante = "Código do Participante";
            public static readonly String DescricaoParticipante = "Descrição";
            public static readonly String CNPJ = "CNPJ";
            public static readonly String CPF = "CPF";
            public static readonly String SUFRAMA = "SUFRAMA";
            public static readonly String IE = "IE";
            public static readonly String UF = "UF";
            public static readonly String PkAddres = "PkAddres";
            public static readonly String Municipio = "Municipio";
            public static readonly String Endereco = "Endereco";
            public static readonly String Numero = "Numero";
            public static readonly String Complemento = "Complemento";
            public static readonly String Bairro = "Bairro";
            public static readonly String Cep = "Cep";
            public static readonly String Pais = "Pais";
            public static readonly String CodIBGE = "CodIBGE";
            public static readonly String BPCode = "Parceiro";
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to TableAdapter with the table name and false, and sets no column, so each getter
        /// returns whatever its field's typed getter yields for an unset value.
        /// </summary>
        public BlocoKEstoqueEscriturado()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copy constructor: this() runs first, so the table name and fields are in place before
        /// CopyBy reads pBlocoKEstoqueEscriturado into them.
        /// </summary>
        public BlocoKEstoqueEscriturado(BlocoKEstoqueEscriturado pBlocoKEstoqueEscriturado)
            : this()
        {
            CopyBy(pBlocoKEstoqueEscriturado);
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Every property below follows this pattern: the getter converts the stored Value with a
        /// typed getter and the setter stores the new value as is. No property keeps its own
        /// backing variable.
        /// </summary>
        public Int32 Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }

        /// <summary>
        /// DateTime is non-nullable here, so an unset date can only come back as whatever
        /// GetDateTime returns; this property cannot tell unset apart from a real date.
        /// </summary>
        public DateTime DataEstoqueFinal
        {
            get { return m_DataEstoqueFinal.GetDateTime(); }
            set { m_DataEstoqueFinal.Value = value; }
        }

        public String CodigoItem
        {
            get { return m_CodigoItem.GetString(); }
            set { m_CodigoItem.Value = value; }
        }

        public String NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }

        public Decimal QuantidadeEstoque
        {
            get { return m_QuantidadeEstoque.GetDecimal(); }
            set { m_QuantidadeEstoque.Value = value; }
        }

        public int IndicadorEstoque
        {
            get { return m_IndicadorEstoque.GetInt32(); }
            set { m_IndicadorEstoque.Value = value; }
        }

        /// <summary>
        /// Enum view over the same int. The getter casts the stored number, and a number with no
        /// matching member still casts without error: a stored 99 comes back as
        /// (IndicadorEstoqueEnum)99.
        /// </summary>
        public IndicadorEstoqueEnum IndicadorEstoqueEnum
        {
            get { return (IndicadorEstoqueEnum)IndicadorEstoque; }
            // Writes go through the int IndicadorEstoque setter, so setting the enum and then
            // reading IndicadorEstoque returns the same field value.
            set { IndicadorEstoque = value.To<int>(); }
        }

        public String CodigoParticipante
        {
            get { return m_CodigoParticipante.GetString(); }
            set { m_CodigoParticipante.Value = value; }
        }

        public String DescricaoParticipante
        {
            get { return m_DescricaoParticipante.GetString(); }
            set { m_DescricaoParticipante.Value = value; }
        }

        /// <summary>
        /// CNPJ and CPF are separate string columns; neither setter checks format, and nothing here
        /// requires one or the other to be filled.
        /// </summary>
        public String CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }

        public String CPF
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }

        public String SUFRAMA
        {
            get { return m_SUFRAMA.GetString(); }
            set { m_SUFRAMA.Value = value; }
        }

        public String IE
        {
            get { return m_IE.GetString(); }
            set { m_IE.Value = value; }
        }

        public String UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public String PkAddres
        {
            get { return m_PkAddres.GetString(); }
            set { m_PkAddres.Value = value; }
        }

        public String Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }

        public String Endereco
        {
            get { return m_Endereco.GetString(); }
            set { m_Endereco.Value = value; }
        }

        public String Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }

        public String Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }

        public String Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }

        public String Cep
        {
            get { return m_Cep.GetString(); }
            set { m_Cep.Value = value; }
        }

        public String Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }

        public String CodIBGE
        {
            get { return m_CodIBGE.GetString(); }
            set { m_CodIBGE.Value = value; }
        }

        /// <summary>
        /// FieldsDescription labels BPCode as Parceiro, but the field itself was built with a null
        /// description.
        /// </summary>
        public String BPCode
        {
            get { return m_BPCode.GetString(); }
            set { m_BPCode.Value = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new dictionary on every call, so a caller can change it without affecting
        /// others. It maps column key to display label for five columns and leaves out item name,
        /// participant description and all address columns.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            // The collection initializer calls Add for each pair, so two entries with the same
            // FieldsName key would throw ArgumentException when the method runs; the five keys
            // here are distinct.
            return new Dictionary<string, string>()
            {
                { BlocoKEstoqueEscriturado.FieldsName.DataEstoqueFinal, BlocoKEstoqueEscriturado.FieldsDescription.DataEstoqueFinal },
                { BlocoKEstoqueEscriturado.FieldsName.CodigoItem, BlocoKEstoqueEscriturado.FieldsDescription.CodigoItem },
                { BlocoKEstoqueEscriturado.FieldsName.QuantidadeEstoque, BlocoKEstoqueEscriturado.FieldsDescription.QuantidadeEstoque },
                { BlocoKEstoqueEscriturado.FieldsName.IndicadorEstoque, BlocoKEstoqueEscriturado.FieldsDescription.IndicadorEstoque},
                { BlocoKEstoqueEscriturado.FieldsName.CodigoParticipante, BlocoKEstoqueEscriturado.FieldsDescription.CodigoParticipante }
            };
        }

        #endregion
    }

}
