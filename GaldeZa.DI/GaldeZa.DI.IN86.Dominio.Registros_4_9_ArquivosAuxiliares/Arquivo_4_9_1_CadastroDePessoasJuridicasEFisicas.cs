/*
 * Maps one row of the participant registration table to typed properties. Each private
 * TableAdapterField is built from a column name in FieldsName, a display label in Description, and
 * either a DbType or a number. Each public property reads its field through a typed getter and
 * writes by assigning Value. The base TableAdapter receives the table name from Definition at
 * construction, and the copy constructor runs the default constructor first so the fields exist
 * before CopyBy fills them from another instance. When a column is added or renamed, FieldsName,
 * Description, the field and the property must all change together.
 */
using System;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares
{
    public class Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas : TableAdapter
    {
        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true, true; every other field
        /// passes just a name, a label and one more value, so changing these flags affects only
        /// this column's setup.
        /// </summary>
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, Description.ID, System.Data.DbType.Int32, 11, 0, true, true);
        TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, Description.IN86ApuracaoId, System.Data.DbType.Int32);
        /// <summary>
        /// The date column is declared as DbType.Date and read back through GetDateTime, so the
        /// DateTime property type lines up with the declared column type.
        /// </summary>
        TableAdapterField _DataDeAtualizacao = new TableAdapterField(FieldsName.DataDeAtualizacao, Description.DataDeAtualizacao, System.Data.DbType.Date);
        /// <summary>
        /// The text columns pass a number such as 14, 70 or 2 where the other fields pass a DbType,
        /// which selects a different TableAdapterField constructor; each number is set here for its
        /// own column only.
        /// </summary>
        TableAdapterField _CodigoDoParticipante = new TableAdapterField(FieldsName.CodigoDoParticipante, Description.CodigoDoParticipante, 14);
        TableAdapterField _CnpjCpf = new TableAdapterField(FieldsName.CnpjCpf, Description.CnpjCpf, 14);
        TableAdapterField _InscricaoEstadual = new TableAdapterField(FieldsName.InscricaoEstadual, Description.InscricaoEstadual, 14);
        TableAdapterField _InscricaoMunicipal = new TableAdapterField(FieldsName.InscricaoMunicipal, Description.InscricaoMunicipal, 14);
        TableAdapterField _NomeOuRazaoSocial = new TableAdapterField(FieldsName.NomeOuRazaoSocial, Description.NomeOuRazaoSocial, 70);
        TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, Description.Endereco, 60);
        TableAdapterField _Bairro = new TableAdapterField(FieldsName.Bairro, Description.Bairro, 20);
        TableAdapterField _Municipio = new TableAdapterField(FieldsName.Municipio, Description.Municipio, 20);
        TableAdapterField _UnidadeDaFederacao = new TableAdapterField(FieldsName.UnidadeDaFederacao, Description.UnidadeDaFederacao, 2);
        TableAdapterField _Pais = new TableAdapterField(FieldsName.Pais, Description.Pais, 20);
        TableAdapterField _Cep = new TableAdapterField(FieldsName.Cep, Description.Cep, 8);
        /// <summary>
        /// The table name comes from Definition, so the mapping and any lookup by
        /// Definition.TableName share one string; the second base argument is false in each of the
        /// three tables in this document.
        /// </summary>
        public Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas() : base(Definition.TableName, false) { }
        /// <summary>
        /// Chaining to this() runs the field initializers and base setup first, and only then does
        /// CopyBy copy the other instance's values, with the type argument naming this class.
        /// </summary>
        public Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas(Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas) : this() { CopyBy<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas>(arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas); }
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas";
        }
        /// <summary>
        /// Holds the column names handed to each field; each string equals its property name, so a
        /// rename must change both to keep them matching.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DataDeAtualizacao = "DataDeAtualizacao";
            public static readonly string CodigoDoParticipante = "CodigoDoParticipante";
            public static readonly string CnpjCpf = "CnpjCpf";
            public static readonly string InscricaoEstadual = "InscricaoEstadual";
            public static readonly string InscricaoMunicipal = "InscricaoMunicipal";
            public static readonly string NomeOuRazaoSocial = "NomeOuRazaoSocial";
            public static readonly string Endereco = "Endereco";
            public static readonly string Bairro = "Bairro";
            public static readonly string Municipio = "Municipio";
            public static readonly string UnidadeDaFederacao = "UnidadeDaFederacao";
            public static readonly string Pais = "Pais";
            public static readonly string Cep = "Cep";
        }
        /// <summary>
        /// Display labels with accents and spacing, kept apart from the column names; ID and
        /// IN86ApuracaoId reuse the raw name as their label, and UnidadeDaFederacao is shortened to
        /// UF.
        /// </summary>
        public struct Description
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DataDeAtualizacao = "Data de Atualização";
            public static readonly string CodigoDoParticipante = "Código do Participante";
            public static readonly string CnpjCpf = "CNPJ/CPF";
            public static readonly string InscricaoEstadual = "Inscrição Estadual";
            public static readonly string InscricaoMunicipal = "Inscrição Municipal";
            public static readonly string NomeOuRazaoSocial = "Nome ou Razão Social";
            public static readonly string Endereco = "Endereço";
            public static readonly string Bairro = "Bairro";
            public static readonly string Municipio = "Município";
            public static readonly string UnidadeDaFederacao = "UF";
            public static readonly string Pais = "País";
            public static readonly string Cep = "CEP";
        }
        /// <summary>
        /// Properties hold no state of their own: reads go through the field's typed getter and
        /// writes store into the field's Value, so ID and IN86ApuracaoId come back as int via
        /// GetInt32.
        /// </summary>
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int IN86ApuracaoId { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }
        public DateTime DataDeAtualizacao { get { return _DataDeAtualizacao.GetDateTime(); } set { _DataDeAtualizacao.Value = value; } }
        /// <summary>
        /// String columns read through GetString, and the setters assign whatever string is given,
        /// with no trimming or length check in this class.
        /// </summary>
        public string CodigoDoParticipante { get { return _CodigoDoParticipante.GetString(); } set { _CodigoDoParticipante.Value = value; } }
        public string CnpjCpf { get { return _CnpjCpf.GetString(); } set { _CnpjCpf.Value = value; } }
        public string InscricaoEstadual { get { return _InscricaoEstadual.GetString(); } set { _InscricaoEstadual.Value = value; } }
        public string InscricaoMunicipal { get { return _InscricaoMunicipal.GetString(); } set { _InscricaoMunicipal.Value = value; } }
        public string NomeOuRazaoSocial { get { return _NomeOuRazaoSocial.GetString(); } set { _NomeOuRazaoSocial.Value = value; } }
        public string Endereco { get { return _Endereco.GetString(); } set { _Endereco.Value = value; } }
        public string Bairro { get { return _Bairro.GetString(); } set { _Bairro.Value = value; } }
        public string Municipio { get { return _Municipio.GetString(); } set { _Municipio.Value = value; } }
        public string UnidadeDaFederacao { get { return _UnidadeDaFederacao.GetString(); } set { _UnidadeDaFederacao.Value = value; } }
        public string Pais { get { return _Pais.GetString(); } set { _Pais.Value = value; } }
        public string Cep { get { return _Cep.GetString(); } set { _Cep.Value = value; } }
    }
}
