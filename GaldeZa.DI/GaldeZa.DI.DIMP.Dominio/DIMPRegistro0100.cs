/*
 * Maps one row of the DIMPRegistro0100 table to typed properties and links it to its child rows.
 * Each column is a private TableAdapterField built from a FieldsName entry and a FieldsDescription
 * label. Each public property writes through that field's Value and reads back with a typed
 * getter. Once Id holds the row's key, PreencherLinhas fills DIMPRegistros0105 and
 * DIMPRegistros0109 by querying DBTaxOne with that Id against each child's DIMPRegistro0100Id
 * column. ObterColunasExcel pairs column names with the same labels for spreadsheet headers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0100 : TableAdapter
    {
        /// <summary>
        /// The key column is the only field here built with the extra 11, 0, true, true arguments;
        /// the other integer columns pass just a DbType.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the parent escrituração's key; it is stored and exposed as a property but left out
        /// of ObterColunasExcel.
        /// </summary>
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// Text columns use the constructor overload that takes a number where the integer columns
        /// pass a DbType. For the document fields below, the numbers equal the fixed digit counts
        /// of a CNPJ (14), CPF (11), CEP (8) and IBGE municipality code (7), and the two letters of
        /// a UF.
        /// </summary>
        private readonly TableAdapterField _CodigoCliente = new TableAdapterField(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente, 200);
        private readonly TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);
        private readonly TableAdapterField _CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 11);
        private readonly TableAdapterField _NomeFantasia = new TableAdapterField(FieldsName.NomeFantasia, FieldsDescription.NomeFantasia, 200);
        private readonly TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 200);
        private readonly TableAdapterField _CEP = new TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 8);
        private readonly TableAdapterField _CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);
        private readonly TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly TableAdapterField _NomeResponsavel = new TableAdapterField(FieldsName.NomeResponsavel, FieldsDescription.NomeResponsavel, 200);
        private readonly TableAdapterField _Fone = new TableAdapterField(FieldsName.Fone, FieldsDescription.Fone, 50);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 100);
        /// <summary>
        /// The only DateTime column; its property reads the value back through GetDateTime.
        /// </summary>
        private readonly TableAdapterField _DataCredenciamento = new TableAdapterField(FieldsName.DataCredenciamento, FieldsDescription.DataCredenciamento, DbType.DateTime);
        private readonly TableAdapterField _IndicadorOperacaoComercialPagamento = new TableAdapterField(FieldsName.IndicadorOperacaoComercialPagamento, FieldsDescription.IndicadorOperacaoComercialPagamento, DbType.Int32);
        /// <summary>
        /// Both lists start empty, so code that enumerates them before PreencherLinhas sees no rows
        /// instead of a null reference. PreencherLinhas replaces both instances rather than adding
        /// to them.
        /// </summary>
        public List<DIMPRegistro0105> DIMPRegistros0105 { get; set; } = new List<DIMPRegistro0105>();
        public List<DIMPRegistro0109> DIMPRegistros0109 { get; set; } = new List<DIMPRegistro0109>();
        /// <summary>
        /// Hands Definition.TableName to the TableAdapter base, tying this adapter to the
        /// DIMPRegistro0100 table.
        /// </summary>
        public DIMPRegistro0100() : base(Definition.TableName)
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0100";
        }

        /// <summary>
        /// Column names. Each one is used both to build the matching TableAdapterField and as a key
        /// in ObterColunasExcel, so renaming one changes both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CodigoCliente = "CodigoCliente";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string NomeFantasia = "NomeFantasia";
            public static readonly string Endereco = "Endereco";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "NomeResponsavel";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
            public static readonly string DataCredenciamento = "DataCredenciamento";
            public static readonly string IndicadorOperacaoComercialPagamento = "IndicadorOperacaoComercialPagamento";
        }

        /// <summary>
        /// Portuguese labels, given to each field at construction and reused as the values returned
        /// by ObterColunasExcel.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CodigoCliente = "Código Cliente";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string NomeFantasia = "Nome Fantasia";
            public static readonly string Endereco = "Endereço";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "Código Municipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "Nome Responsável";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
            public static readonly string DataCredenciamento = "Data Credenciamento";
            public static readonly string IndicadorOperacaoComercialPagamento = "Indicador Operacao Comercial Pagamento";
        }
        /// <summary>
        /// Each property stores the assigned value in its field's Value. The getter used matches
        /// the field's declared type: GetInt32 for Int32 columns, GetDateTime for the date and
        /// GetString for the text columns.
        /// </summary>
        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }
        public int DIMPEscrituracaoId
        {
            get
            {
                return _DIMPEscrituracaoId.GetInt32();
            }
            set
            {
                _DIMPEscrituracaoId.Value = value;
            }
        }
        public string CodigoCliente
        {
            get
            {
                return _CodigoCliente.GetString();
            }
            set
            {
                _CodigoCliente.Value = value;
            }
        }
        public string CNPJ
        {
            get
            {
                return _CNPJ.GetString();
            }
            set
            {
                _CNPJ.Value = value;
            }
        }
        public string CPF
        {
            get
            {
                return _CPF.GetString();
            }
            set
            {
                _CPF.Value = value;
            }
        }
        public string NomeFantasia
        {
            get
            {
                return _NomeFantasia.GetString();
            }
            set
            {
                _NomeFantasia.Value = value;
            }
        }
        public string Endereco
        {
            get
            {
                return _Endereco.GetString();
            }
            set
            {
                _Endereco.Value = value;
            }
        }
        public string CEP
        {
            get
            {
                return _CEP.GetString();
            }
            set
            {
                _CEP.Value = value;
            }
        }
        public string CodigoMunicipio
        {
            get
            {
                return _CodigoMunicipio.GetString();
            }
            set
            {
                _CodigoMunicipio.Value = value;
            }
        }
        public string UF
        {
            get
            {
                return _UF.GetString();
            }
            set
            {
                _UF.Value = value;
            }
        }
        public string NomeResponsavel
        {
            get
            {
                return _NomeResponsavel.GetString();
            }
            set
            {
                _NomeResponsavel.Value = value;
            }
        }
        public string Fone
        {
            get
            {
                return _Fone.GetString();
            }
            set
            {
                _Fone.Value = value;
            }
        }
        public string Email
        {
            get
            {
                return _Email.GetString();
            }
            set
            {
                _Email.Value = value;
            }
        }
        public DateTime DataCredenciamento
        {
            get
            {
                return _DataCredenciamento.GetDateTime();
            }
            set
            {
                _DataCredenciamento.Value = value;
            }
        }
        public int IndicadorOperacaoComercialPagamento
        {
            get
            {
                return _IndicadorOperacaoComercialPagamento.GetInt32();
            }
            set
            {
                _IndicadorOperacaoComercialPagamento.Value = value;
            }
        }
        /// <summary>
        /// Loads both child collections for this row. Each query passes the current Id and the name
        /// of the child table's column that points back to this record, so Id must already hold the
        /// row's key. Calling it again discards the earlier lists and queries afresh.
        /// </summary>
        public void PreencherLinhas()
        {
            this.DIMPRegistros0105 = DBTaxOne.GetAll<DIMPRegistro0105>(Id, DIMPRegistro0105.FieldsName.DIMPRegistro0100Id).ToList();
            // Runs after the 0105 load has already been assigned, so if this query throws,
            // DIMPRegistros0105 is left refreshed while DIMPRegistros0109 keeps its old list.
            this.DIMPRegistros0109 = DBTaxOne.GetAll<DIMPRegistro0109>(Id, DIMPRegistro0109.FieldsName.DIMPRegistro0100Id).ToList();
        }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change the result freely. Keys
        /// are column names and values are their labels, 14 entries in all. DIMPEscrituracaoId is
        /// the only column of the class left out, while Id is included. The indexer initializer
        /// would let a repeated key overwrite the earlier entry instead of throwing.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            var dicionario = new Dictionary<string, string>
            {
                [FieldsName.Id] = FieldsDescription.Id,
                [FieldsName.CodigoCliente] = FieldsDescription.CodigoCliente,
                [FieldsName.CNPJ] = FieldsDescription.CNPJ,
                [FieldsName.CPF] = FieldsDescription.CPF,
                [FieldsName.NomeFantasia] = FieldsDescription.NomeFantasia,
                [FieldsName.Endereco] = FieldsDescription.Endereco,
                [FieldsName.CEP] = FieldsDescription.CEP,
                [FieldsName.CodigoMunicipio] = FieldsDescription.CodigoMunicipio,
                [FieldsName.UF] = FieldsDescription.UF,
                [FieldsName.NomeResponsavel] = FieldsDescription.NomeResponsavel,
                [FieldsName.Fone] = FieldsDescription.Fone,
                [FieldsName.Email] = FieldsDescription.Email,
                [FieldsName.DataCredenciamento] = FieldsDescription.DataCredenciamento,
                [FieldsName.IndicadorOperacaoComercialPagamento] = FieldsDescription.IndicadorOperacaoComercialPagamento,
            };
            return dicionario;
        }

    }
}
