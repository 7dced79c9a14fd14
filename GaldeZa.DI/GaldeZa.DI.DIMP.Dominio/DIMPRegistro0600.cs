/*
 * Maps one row of table DIMPRegistro0600 onto typed properties, the widest of these registers.
 * Besides name, address and contact text it has integer, boolean and two DateTime columns. Each
 * property goes through its TableAdapterField: GetInt32, GetString or GetDateTime to read and
 * Value to write, so the fields hold all row state. The nested structs keep the column names and
 * captions that the field initializers, the constructor and ObterColunasExcel share. System is
 * imported here only for DateTime.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0600 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer overload. C# runs these instance initializers
        /// before the base constructor, so all fifteen fields exist when TableAdapter's constructor
        /// runs.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// TipoAutorizacao is stored as a plain integer; this class gives its values no names or
        /// range.
        /// </summary>
        private readonly TableAdapterField _TipoAutorizacao = new TableAdapterField(FieldsName.TipoAutorizacao, FieldsDescription.TipoAutorizacao, DbType.Int32);
        /// <summary>
        /// Text fields take a number in place of a DbType; CNPJ 14, CEP 8, CodigoMunicipio 7 and UF
        /// 2 match those values' fixed formats.
        /// </summary>
        private readonly TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);
        private readonly TableAdapterField _ExisteTransacoes = new TableAdapterField(FieldsName.ExisteTransacoes, FieldsDescription.ExisteTransacoes, DbType.Boolean);
        private readonly TableAdapterField _NomeFantasia = new TableAdapterField(FieldsName.NomeFantasia, FieldsDescription.NomeFantasia, 200);
        private readonly TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 200);
        private readonly TableAdapterField _CEP = new TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 8);
        private readonly TableAdapterField _CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);
        private readonly TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly TableAdapterField _NomeResponsavel = new TableAdapterField(FieldsName.NomeResponsavel, FieldsDescription.NomeResponsavel, 200);
        private readonly TableAdapterField _Fone = new TableAdapterField(FieldsName.Fone, FieldsDescription.Fone, 50);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 50);
        /// <summary>
        /// Both dates are independent DateTime columns; any order between the initial and final
        /// date has to be kept by whoever sets them.
        /// </summary>
        private readonly TableAdapterField _DataInicialAutorizacao = new TableAdapterField(FieldsName.DataInicialAutorizacao, FieldsDescription.DataInicialAutorizacao, DbType.DateTime);
        private readonly TableAdapterField _DataFinalAutorizacao = new TableAdapterField(FieldsName.DataFinalAutorizacao, FieldsDescription.DataFinalAutorizacao, DbType.DateTime);

        /// <summary>
        /// The constructor only names the table; which columns exist is decided by the field
        /// initializers above.
        /// </summary>
        public DIMPRegistro0600() : base(Definition.TableName, false) { }
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPEscrituracaoId { get => _DIMPEscrituracaoId.GetInt32(); set => _DIMPEscrituracaoId.Value = value; }
        public int TipoAutorizacao { get => _TipoAutorizacao.GetInt32(); set => _TipoAutorizacao.Value = value; }
        public string CNPJ { get => _CNPJ.GetString(); set => _CNPJ.Value = value; }
        public int ExisteTransacoes { get => _ExisteTransacoes.GetInt32(); set => _ExisteTransacoes.Value = value; }
        public string NomeFantasia { get => _NomeFantasia.GetString(); set => _NomeFantasia.Value = value; }
        public string Endereco { get => _Endereco.GetString(); set => _Endereco.Value = value; }
        public string CEP { get => _CEP.GetString(); set => _CEP.Value = value; }
        public string CodigoMunicipio { get => _CodigoMunicipio.GetString(); set => _CodigoMunicipio.Value = value; }
        public string UF { get => _UF.GetString(); set => _UF.Value = value; }
        public string NomeResponsavel { get => _NomeResponsavel.GetString(); set => _NomeResponsavel.Value = value; }
        public string Fone { get => _Fone.GetString(); set => _Fone.Value = value; }
        public string Email { get => _Email.GetString(); set => _Email.Value = value; }
        /// <summary>
        /// GetDateTime supplies the read side; the setter stores the DateTime as given.
        /// </summary>
        public DateTime DataInicialAutorizacao { get => _DataInicialAutorizacao.GetDateTime(); set => _DataInicialAutorizacao.Value = value; }
        public DateTime DataFinalAutorizacao { get => _DataFinalAutorizacao.GetDateTime(); set => _DataFinalAutorizacao.Value = value; }

        /// <summary>
        /// Returns thirteen entries, all fifteen columns except Id and DIMPEscrituracaoId, in field
        /// declaration order. Each call builds a new dictionary. .NET does not guarantee Dictionary
        /// enumeration order, and a repeated key would throw ArgumentException while the
        /// initializer runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.TipoAutorizacao, FieldsDescription.TipoAutorizacao },
                { FieldsName.CNPJ, FieldsDescription.CNPJ },
                { FieldsName.ExisteTransacoes, FieldsDescription.ExisteTransacoes },
                { FieldsName.NomeFantasia, FieldsDescription.NomeFantasia },
                { FieldsName.Endereco, FieldsDescription.Endereco },
                { FieldsName.CEP, FieldsDescription.CEP },
                { FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio },
                { FieldsName.UF , FieldsDescription.UF },
                { FieldsName.NomeResponsavel , FieldsDescription.NomeResponsavel },
                { FieldsName.Fone , FieldsDescription.Fone },
                { FieldsName.Email , FieldsDescription.Email },
                { FieldsName.DataInicialAutorizacao , FieldsDescription.DataInicialAutorizacao },
                { FieldsName.DataFinalAutorizacao , FieldsDescription.DataFinalAutorizacao },
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0600";
        }

        /// <summary>
        /// These strings are both column names and ObterColunasExcel keys, so renaming one changes
        /// both, and two equal values would make that method throw.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string TipoAutorizacao = "TipoAutorizacao";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string ExisteTransacoes = "ExisteTransacoes";
            public static readonly string NomeFantasia = "NomeFantasia";
            public static readonly string Endereco = "Endereco";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "NomeResponsavel";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
            public static readonly string DataInicialAutorizacao = "DataInicialAutorizacao";
            public static readonly string DataFinalAutorizacao = "DataFinalAutorizacao";
        }

        /// <summary>
        /// Captions are display text only. NomeResponsavel here reads without the accent used in
        /// the other registers, which affects only what is shown.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string TipoAutorizacao = "Tipo Autorização";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string ExisteTransacoes = "Existe Transações";
            public static readonly string NomeFantasia = "Nome Fantasia";
            public static readonly string Endereco = "Endereço";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "Código Municipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "Nome Responsavel";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
            public static readonly string DataInicialAutorizacao = "Data Inicial Autorização";
            public static readonly string DataFinalAutorizacao = "Data Final Autorização";
        }
    }
}
