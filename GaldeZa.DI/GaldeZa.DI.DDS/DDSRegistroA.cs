/*
 * Maps one DDSRegistroA row: each column is a TableAdapterField built from a FieldsName key and a
 * FieldsDescription label, and each public property reads its field through a typed getter
 * (GetInt32, GetString, GetDateTime) and writes by assigning Value. The table name in Definition
 * goes to the base constructor, so adding a column means adding a field, its name and description
 * entries, and a property.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DDS
{
    public class DDSRegistroA : TableAdapter
    {
        /// <summary>
        /// The ID column is the only field here marked requiredField: true.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(
              FieldsName.ID,
              FieldsDescription.ID,
              DbType.Int32,
              11,
              0,
              true,
              requiredField: true);

        /// <summary>
        /// Non-string fields pass a DbType; text fields instead pass a number after the
        /// description, 100 for RazaoSocial and 20 for InscricaoMunicipal.
        /// </summary>
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 100);
        TableAdapterField m_InscricaoMunicipal = new TableAdapterField(FieldsName.InscricaoMunicipal, FieldsDescription.InscricaoMunicipal, 20);
        TableAdapterField m_Competencia = new TableAdapterField(FieldsName.Competencia, FieldsDescription.Competencia, DbType.DateTime);
        /// <summary>
        /// TipoDDS, IndicacaoMovimento and TipoServico are stored as plain Int32 values; nothing in
        /// this class checks them against the DDSTipo, DDSIndicacaoMovimento or DDSTipoServico
        /// domains.
        /// </summary>
        TableAdapterField m_TipoDDS = new TableAdapterField(FieldsName.TipoDDS, FieldsDescription.TipoDDS, DbType.Int32);
        TableAdapterField m_DataGeracao = new TableAdapterField(FieldsName.DataGeracao, FieldsDescription.DataGeracao, DbType.DateTime);
        TableAdapterField m_CodigoVersao = new TableAdapterField(FieldsName.CodigoVersao, FieldsDescription.CodigoVersao, DbType.Int32);
        /// <summary>
        /// Sized 4, the same length as Const.CodigoDaPrefeitura ("NATA"); EspecieDDS below is sized
        /// 2, matching Const.EspecieDeDDS ("EM").
        /// </summary>
        TableAdapterField m_CodigoPrefeitura = new TableAdapterField(FieldsName.CodigoPrefeitura, FieldsDescription.CodigoPrefeitura,4);
        TableAdapterField m_EspecieDDS = new TableAdapterField(FieldsName.EspecieDDS, FieldsDescription.EspecieDDS, 2);
        TableAdapterField m_IndicacaoMovimento = new TableAdapterField(FieldsName.IndicacaoMovimento, FieldsDescription.IndicacaoMovimento, DbType.Int32);
        TableAdapterField m_TipoServico = new TableAdapterField(FieldsName.TipoServico, FieldsDescription.TipoServico, DbType.Int32);

        /// <summary>
        /// Its TableName is what the constructor hands to the base class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DDSRegistroA";
        }

        /// <summary>
        /// Column keys passed as the first argument of each TableAdapterField; renaming one changes
        /// the name the field is created with.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string InscricaoMunicipal = "InscricaoMunicipal";
            public static readonly string Competencia = "Competencia";
            public static readonly string TipoDDS = "TipoDDS";
            public static readonly string DataGeracao = "DataGeracao";
            public static readonly string CodigoVersao = "CodigoVersao";
            public static readonly string CodigoPrefeitura = "CodigoPrefeitura";
            public static readonly string EspecieDDS = "EspecieDDS";
            public static readonly string IndicacaoMovimento = "IndicacaoMovimento";
            public static readonly string TipoServico = "TipoServico";
        }

        /// <summary>
        /// Portuguese labels passed as each field's second argument; they are kept apart from the
        /// keys in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string InscricaoMunicipal = "Inscrição Municipal";
            public static readonly string Competencia = "Competência";
            public static readonly string TipoDDS = "Tipo da DDS";
            public static readonly string DataGeracao = "Data Geração";
            public static readonly string CodigoVersao = "Versão";
            public static readonly string CodigoPrefeitura = "Código da Prefeitura";
            public static readonly string EspecieDDS = "Espécie de DDS";
            public static readonly string IndicacaoMovimento = "Indicação de Movimento";
            public static readonly string TipoServico = "Tipo de Serviço";
        }

        
        /// <summary>
        /// Only forwards the table name and false to TableAdapter; the fields above are initialised
        /// by their declarations.
        /// </summary>
        public DDSRegistroA() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Every property follows this pattern: the getter converts through the matching Get method
        /// and the setter assigns the raw value to the field's Value.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public string RazaoSocial
        {
            get { return m_RazaoSocial.GetString(); }
            set { m_RazaoSocial.Value = value; }
        }

        public string InscricaoMunicipal
        {
            get { return m_InscricaoMunicipal.GetString(); }
            set { m_InscricaoMunicipal.Value = value; }
        }

        public DateTime Competencia
        {
            get { return m_Competencia.GetDateTime(); }
            set { m_Competencia.Value = value; }
        }

        public int TipoDDS
        {
            get { return m_TipoDDS.GetInt32(); }
            set { m_TipoDDS.Value = value; }
        }

        public DateTime DataGeracao
        {
            get { return m_DataGeracao.GetDateTime(); }
            set { m_DataGeracao.Value = value; }
        }

        public int CodigoVersao
        {
            get { return m_CodigoVersao.GetInt32(); }
            set { m_CodigoVersao.Value = value; }
        }

        public string CodigoPrefeitura
        {
            get { return m_CodigoPrefeitura.GetString(); }
            set { m_CodigoPrefeitura.Value = value; }
        }

        public string EspecieDDS
        {
            get { return m_EspecieDDS.GetString(); }
            set { m_EspecieDDS.Value = value; }
        }

        public int IndicacaoMovimento
        {
            get { return m_IndicacaoMovimento.GetInt32(); }
            set { m_IndicacaoMovimento.Value = value; }
        }

        public int TipoServico
        {
            get { return m_TipoServico.GetInt32(); }
            set { m_TipoServico.Value = value; }
        }

    }
}
