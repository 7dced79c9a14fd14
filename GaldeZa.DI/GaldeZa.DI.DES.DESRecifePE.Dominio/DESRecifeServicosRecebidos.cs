/*
 * Maps a table of received-service documents into typed properties. Each column is declared once
 * as a readonly TableAdapterField that pairs its FieldsName key with its FieldsDescription label
 * and a type or size argument. Each public property reads through that field's typed getter and
 * writes by assigning the field's Value. The table name in Definition goes to the TableAdapter
 * base constructor. Apart from Id and DESRecifeEscrituracaoId, every column name here matches a
 * field that the DES Recife export copies into its type-40 record.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    /// <summary>
    /// Row values live inside the TableAdapterField instances. Those references are readonly and
    /// never replaced, so only their Value changes, and each property is a view over one field
    /// object.
    /// </summary>
    public class DESRecifeServicosRecebidos : TableAdapter
    {
        #region Definition
        /// <summary>
        /// Holds the table name as a static member. The only reader in this class is the
        /// constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This string is handed to the base constructor. It matches the class name, but the
            /// two are independent, and renaming the class does not change this value.
            /// </summary>
            public readonly static string TableName = "DESRecifeServicosRecebidos";
        }

        /// <summary>
        /// Column keys, each passed as the first argument of the matching field below. They are
        /// static readonly rather than const, so they cannot serve as attribute arguments or switch
        /// case labels.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Key of the only field declared with the extra 11, 0, true, true arguments.
            /// </summary>
            public readonly static string Id = "Id";
            /// <summary>
            /// Column name for the Int32 field that the DESRecifeEscrituracaoId property reads and
            /// writes. It has no counterpart in the type-40 export record.
            /// </summary>
            public readonly static string DESRecifeEscrituracaoId = "DESRecifeEscrituracaoId";
            public readonly static string TipoDocumento = "TipoDocumento";
            public readonly static string SerieDocumento = "SerieDocumento";
            public readonly static string NumeroDocumento = "NumeroDocumento";
            public readonly static string DataEmissao = "DataEmissao";
            public readonly static string StatusDocumento = "StatusDocumento";
            public readonly static string IdentificacaoCPFCNPJPrestador = "IdentificacaoCPFCNPJPrestador";
            public readonly static string CPFCNPJPrestador = "CPFCNPJPrestador";
            public readonly static string InscricaoMunicipalPrestador = "InscricaoMunicipalPrestador";
            public readonly static string InscricaoEstadualPrestador = "InscricaoEstadualPrestador";
            public readonly static string NomeRazaoSocialPrestador = "NomeRazaoSocialPrestador";
            public readonly static string TipoEnderecoPrestador = "TipoEnderecoPrestador";
            public readonly static string EnderecoPrestador = "EnderecoPrestador";
            public readonly static string NumeroEnderecoPrestador = "NumeroEnderecoPrestador";
            public readonly static string ComplementoEnderecoPrestador = "ComplementoEnderecoPrestador";
            public readonly static string BairroPrestador = "BairroPrestador";
            public readonly static string CidadePrestador = "CidadePrestador";
            public readonly static string UFPrestador = "UFPrestador";
            public readonly static string CEPPrestador = "CEPPrestador";
            public readonly static string TelefoneContatoPrestador = "TelefoneContatoPrestador";
            public readonly static string EmailPrestador = "EmailPrestador";
            public readonly static string TipoTributacaoServicos = "TipoTributacaoServicos";
            public readonly static string OpcaoPeloSimples = "OpcaoPeloSimples";
            /// <summary>
            /// This key keeps the LC116_03 suffix, but its FieldsDescription label drops it.
            /// </summary>
            public readonly static string ItemListaServicosLC116_03 = "ItemListaServicosLC116_03";
            public readonly static string CNAE = "CNAE";
            public readonly static string Aliquota = "Aliquota";
            public readonly static string ValorServicos = "ValorServicos";
            public readonly static string ValorDeducoes = "ValorDeducoes";
            public readonly static string ValorISS = "ValorISS";
            public readonly static string ISSRetido = "ISSRetido";
            public readonly static string DataCompetencia = "DataCompetencia";
            public readonly static string CodigoObra = "CodigoObra";
            public readonly static string AnotacaoResponsabilidadeTecnica = "AnotacaoResponsabilidadeTecnica";
            public readonly static string DiscriminacaoServicos = "DiscriminacaoServicos";
        }

        /// <summary>
        /// Labels paired with each column as the second field argument. They may differ from the
        /// keys; for example, the complement label is abbreviated to "Compl." and the service-list
        /// label omits the LC116_03 suffix.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// The key column's label. Only the key and the parent link use "Código" wording.
            /// </summary>
            public readonly static string Id = "Código";
            public readonly static string DESRecifeEscrituracaoId = "Código Escrituração";
            public readonly static string TipoDocumento = "Tipo do Documento";
            public readonly static string SerieDocumento = "Série do Documento";
            public readonly static string NumeroDocumento = "Número do Documento";
            public readonly static string DataEmissao = "Data de Emissão";
            public readonly static string StatusDocumento = "Status do Documento";
            public readonly static string IdentificacaoCPFCNPJPrestador = "Identificação CPF/CNPJ do Prestador";
            public readonly static string CPFCNPJPrestador = "CPF/CNPJ do Prestador";
            public readonly static string InscricaoMunicipalPrestador = "Inscrição Municipal do Prestador";
            public readonly static string InscricaoEstadualPrestador = "Inscrição Estadual do Prestador";
            public readonly static string NomeRazaoSocialPrestador = "Nome/Razão Social do Prestador";
            public readonly static string TipoEnderecoPrestador = "Tipo do Endereço do Prestador";
            public readonly static string EnderecoPrestador = "Endereço do Prestador";
            public readonly static string NumeroEnderecoPrestador = "Número do Endereço do Prestador";
            public readonly static string ComplementoEnderecoPrestador = "Compl. do Endereço do Prestador";
            public readonly static string BairroPrestador = "Bairro do Prestador";
            public readonly static string CidadePrestador = "Cidade do Prestador";
            public readonly static string UFPrestador = "UF do Prestador";
            public readonly static string CEPPrestador = "CEP do Prestador";
            public readonly static string TelefoneContatoPrestador = "Telefone de Contato do Prestador";
            public readonly static string EmailPrestador = "E-mail do Prestador";
            public readonly static string TipoTributacaoServicos = "Tipo de Tributação de Serviços";
            public readonly static string OpcaoPeloSimples = "Opção Pelo Simples";
            public readonly static string ItemListaServicosLC116_03 = "Item Lista de Serviços";
            public readonly static string CNAE = "CNAE";
            public readonly static string Aliquota = "Alíquota";
            public readonly static string ValorServicos = "Valor Serviços";
            public readonly static string ValorDeducoes = "Valor Deduções";
            public readonly static string ValorISS = "Valor ISS";
            public readonly static string ISSRetido = "ISS Retido";
            public readonly static string DataCompetencia = "Data Competência";
            public readonly static string CodigoObra = "Código da Obra";
            public readonly static string AnotacaoResponsabilidadeTecnica = "Anotação Responsabilidade Técnica";
            public readonly static string DiscriminacaoServicos = "Discriminação Serviços";
        }
        #endregion

        /// <summary>
        /// The key column is the only field built with seven arguments: Int32, then 11, 0, true,
        /// true. The other Int32 columns pass only the name, the label and DbType.Int32.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Declared Int32 with no size arguments, like the other integer columns.
        /// </summary>
        private readonly TableAdapterField _DESRecifeEscrituracaoId = new TableAdapterField(FieldsName.DESRecifeEscrituracaoId, FieldsDescription.DESRecifeEscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, DbType.Int32);
        /// <summary>
        /// Fields built with a name, a label and a single number, with no DbType, are the ones read
        /// back through GetString. The number varies per column, from 2 for UF up to 4000 for the
        /// service description.
        /// </summary>
        private readonly TableAdapterField _SerieDocumento = new TableAdapterField(FieldsName.SerieDocumento, FieldsDescription.SerieDocumento, 5);
        private readonly TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// Declared DbType.Date, while the DataEmissao property exchanges a full DateTime.
        /// </summary>
        private readonly TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.Date);
        private readonly TableAdapterField _StatusDocumento = new TableAdapterField(FieldsName.StatusDocumento, FieldsDescription.StatusDocumento, DbType.Int32);
        /// <summary>
        /// Stored as an Int32 code next to the 14-argument CPF/CNPJ text column.
        /// </summary>
        private readonly TableAdapterField _IdentificacaoCPFCNPJPrestador = new TableAdapterField(FieldsName.IdentificacaoCPFCNPJPrestador, FieldsDescription.IdentificacaoCPFCNPJPrestador, DbType.Int32);
        private readonly TableAdapterField _CPFCNPJPrestador = new TableAdapterField(FieldsName.CPFCNPJPrestador, FieldsDescription.CPFCNPJPrestador, 14);
        private readonly TableAdapterField _InscricaoMunicipalPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalPrestador, FieldsDescription.InscricaoMunicipalPrestador, 30);
        private readonly TableAdapterField _InscricaoEstadualPrestador = new TableAdapterField(FieldsName.InscricaoEstadualPrestador, FieldsDescription.InscricaoEstadualPrestador, 30);
        private readonly TableAdapterField _NomeRazaoSocialPrestador = new TableAdapterField(FieldsName.NomeRazaoSocialPrestador, FieldsDescription.NomeRazaoSocialPrestador, 115);
        private readonly TableAdapterField _TipoEnderecoPrestador = new TableAdapterField(FieldsName.TipoEnderecoPrestador, FieldsDescription.TipoEnderecoPrestador, 3);
        private readonly TableAdapterField _EnderecoPrestador = new TableAdapterField(FieldsName.EnderecoPrestador, FieldsDescription.EnderecoPrestador, 125);
        private readonly TableAdapterField _NumeroEnderecoPrestador = new TableAdapterField(FieldsName.NumeroEnderecoPrestador, FieldsDescription.NumeroEnderecoPrestador, 10);
        private readonly TableAdapterField _ComplementoEnderecoPrestador = new TableAdapterField(FieldsName.ComplementoEnderecoPrestador, FieldsDescription.ComplementoEnderecoPrestador, 60);
        private readonly TableAdapterField _BairroPrestador = new TableAdapterField(FieldsName.BairroPrestador, FieldsDescription.BairroPrestador, 72);
        private readonly TableAdapterField _CidadePrestador = new TableAdapterField(FieldsName.CidadePrestador, FieldsDescription.CidadePrestador, 50);
        private readonly TableAdapterField _UFPrestador = new TableAdapterField(FieldsName.UFPrestador, FieldsDescription.UFPrestador, 2);
        private readonly TableAdapterField _CEPPrestador = new TableAdapterField(FieldsName.CEPPrestador, FieldsDescription.CEPPrestador, 10);
        private readonly TableAdapterField _TelefoneContatoPrestador = new TableAdapterField(FieldsName.TelefoneContatoPrestador, FieldsDescription.TelefoneContatoPrestador, 11);
        private readonly TableAdapterField _EmailPrestador = new TableAdapterField(FieldsName.EmailPrestador, FieldsDescription.EmailPrestador, 80);
        private readonly TableAdapterField _TipoTributacaoServicos = new TableAdapterField(FieldsName.TipoTributacaoServicos, FieldsDescription.TipoTributacaoServicos, 2);
        private readonly TableAdapterField _OpcaoPeloSimples = new TableAdapterField(FieldsName.OpcaoPeloSimples, FieldsDescription.OpcaoPeloSimples, DbType.Int32);
        private readonly TableAdapterField _ItemListaServicosLC116_03 = new TableAdapterField(FieldsName.ItemListaServicosLC116_03, FieldsDescription.ItemListaServicosLC116_03, 4);
        private readonly TableAdapterField _CNAE = new TableAdapterField(FieldsName.CNAE, FieldsDescription.CNAE, 20);
        /// <summary>
        /// The rate uses the Decimal form with 5 and 2. The three money columns below use 15 and 2.
        /// </summary>
        private readonly TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal, 5, 2);
        /// <summary>
        /// One of the three money columns, and the only ones built with DbType.Decimal, 15, 2.
        /// </summary>
        private readonly TableAdapterField _ValorServicos = new TableAdapterField(FieldsName.ValorServicos, FieldsDescription.ValorServicos, DbType.Decimal, 15, 2);
        private readonly TableAdapterField _ValorDeducoes = new TableAdapterField(FieldsName.ValorDeducoes, FieldsDescription.ValorDeducoes, DbType.Decimal, 15, 2);
        private readonly TableAdapterField _ValorISS = new TableAdapterField(FieldsName.ValorISS, FieldsDescription.ValorISS, DbType.Decimal, 15, 2);
        /// <summary>
        /// The retention flag is an Int32 code, not a boolean.
        /// </summary>
        private readonly TableAdapterField _ISSRetido = new TableAdapterField(FieldsName.ISSRetido, FieldsDescription.ISSRetido, DbType.Int32);
        /// <summary>
        /// Like DataEmissao, this is a Date-typed column behind a DateTime property.
        /// </summary>
        private readonly TableAdapterField _DataCompetencia = new TableAdapterField(FieldsName.DataCompetencia, FieldsDescription.DataCompetencia, DbType.Date);
        private readonly TableAdapterField _CodigoObra = new TableAdapterField(FieldsName.CodigoObra, FieldsDescription.CodigoObra, 15);
        private readonly TableAdapterField _AnotacaoResponsabilidadeTecnica = new TableAdapterField(FieldsName.AnotacaoResponsabilidadeTecnica, FieldsDescription.AnotacaoResponsabilidadeTecnica, 15);
        /// <summary>
        /// The largest number passed to any text field in this class.
        /// </summary>
        private readonly TableAdapterField _DiscriminacaoServicos = new TableAdapterField(FieldsName.DiscriminacaoServicos, FieldsDescription.DiscriminacaoServicos, 4000);

        /// <summary>
        /// Passes only the table name and a false flag to the base class; every field is
        /// initialised by its own field initialiser.
        /// </summary>
        public DESRecifeServicosRecebidos() : base(Definition.TableName, false) { }

        /// <summary>
        /// Reads through GetInt32 on every access, so the value always reflects the field's current
        /// Value. The int return type gives no way to report an absent key.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Plain int accessor for the parent link, with no check that the referenced escrituração
        /// exists.
        /// </summary>
        public int DESRecifeEscrituracaoId
        {
            get { return _DESRecifeEscrituracaoId.GetInt32(); }
            set { _DESRecifeEscrituracaoId.Value = value; }
        }

        /// <summary>
        /// The integer code is stored as given; no range or allowed values are checked here.
        /// </summary>
        public int TipoDocumento
        {
            get { return _TipoDocumento.GetInt32(); }
            set { _TipoDocumento.Value = value; }
        }

        public string SerieDocumento
        {
            get { return _SerieDocumento.GetString(); }
            set { _SerieDocumento.Value = value; }
        }

        /// <summary>
        /// The document number is an int, unlike SerieDocumento, which is text.
        /// </summary>
        public int NumeroDocumento
        {
            get { return _NumeroDocumento.GetInt32(); }
            set { _NumeroDocumento.Value = value; }
        }

        /// <summary>
        /// The setter stores the whole DateTime in a field declared DbType.Date.
        /// </summary>
        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }

        /// <summary>
        /// The status code passes straight through to the field with no validation.
        /// </summary>
        public int StatusDocumento
        {
            get { return _StatusDocumento.GetInt32(); }
            set { _StatusDocumento.Value = value; }
        }

        /// <summary>
        /// The identification code is stored as supplied. Unlike the export header's contributor
        /// code, it is not derived from the length of CPFCNPJPrestador.
        /// </summary>
        public int IdentificacaoCPFCNPJPrestador
        {
            get { return _IdentificacaoCPFCNPJPrestador.GetInt32(); }
            set { _IdentificacaoCPFCNPJPrestador.Value = value; }
        }

        /// <summary>
        /// Text value; nothing here strips punctuation or checks its length against the field's
        /// number.
        /// </summary>
        public string CPFCNPJPrestador
        {
            get { return _CPFCNPJPrestador.GetString(); }
            set { _CPFCNPJPrestador.Value = value; }
        }

        public string InscricaoMunicipalPrestador
        {
            get { return _InscricaoMunicipalPrestador.GetString(); }
            set { _InscricaoMunicipalPrestador.Value = value; }
        }

        public string InscricaoEstadualPrestador
        {
            get { return _InscricaoEstadualPrestador.GetString(); }
            set { _InscricaoEstadualPrestador.Value = value; }
        }

        public string NomeRazaoSocialPrestador
        {
            get { return _NomeRazaoSocialPrestador.GetString(); }
            set { _NomeRazaoSocialPrestador.Value = value; }
        }

        public string TipoEnderecoPrestador
        {
            get { return _TipoEnderecoPrestador.GetString(); }
            set { _TipoEnderecoPrestador.Value = value; }
        }

        public string EnderecoPrestador
        {
            get { return _EnderecoPrestador.GetString(); }
            set { _EnderecoPrestador.Value = value; }
        }

        /// <summary>
        /// The address number is text, so it can hold values that are not integers.
        /// </summary>
        public string NumeroEnderecoPrestador
        {
            get { return _NumeroEnderecoPrestador.GetString(); }
            set { _NumeroEnderecoPrestador.Value = value; }
        }

        public string ComplementoEnderecoPrestador
        {
            get { return _ComplementoEnderecoPrestador.GetString(); }
            set { _ComplementoEnderecoPrestador.Value = value; }
        }

        public string BairroPrestador
        {
            get { return _BairroPrestador.GetString(); }
            set { _BairroPrestador.Value = value; }
        }

        public string CidadePrestador
        {
            get { return _CidadePrestador.GetString(); }
            set { _CidadePrestador.Value = value; }
        }

        /// <summary>
        /// Read with GetString like every text column; no casing or length rule is enforced by the
        /// accessor.
        /// </summary>
        public string UFPrestador
        {
            get { return _UFPrestador.GetString(); }
            set { _UFPrestador.Value = value; }
        }

        /// <summary>
        /// The postal code is kept as text, so leading zeros survive.
        /// </summary>
        public string CEPPrestador
        {
            get { return _CEPPrestador.GetString(); }
            set { _CEPPrestador.Value = value; }
        }

        public string TelefoneContatoPrestador
        {
            get { return _TelefoneContatoPrestador.GetString(); }
            set { _TelefoneContatoPrestador.Value = value; }
        }

        public string EmailPrestador
        {
            get { return _EmailPrestador.GetString(); }
            set { _EmailPrestador.Value = value; }
        }

        public string TipoTributacaoServicos
        {
            get { return _TipoTributacaoServicos.GetString(); }
            set { _TipoTributacaoServicos.Value = value; }
        }

        /// <summary>
        /// An integer code passed straight to the field. The export copies it unchanged into the
        /// type-40 record.
        /// </summary>
        public int OpcaoPeloSimples
        {
            get { return _OpcaoPeloSimples.GetInt32(); }
            set { _OpcaoPeloSimples.Value = value; }
        }

        public string ItemListaServicosLC116_03
        {
            get { return _ItemListaServicosLC116_03.GetString(); }
            set { _ItemListaServicosLC116_03.Value = value; }
        }

        public string CNAE
        {
            get { return _CNAE.GetString(); }
            set { _CNAE.Value = value; }
        }

        /// <summary>
        /// Exposed as decimal to match the Decimal field; no rounding happens in the accessor.
        /// </summary>
        public decimal Aliquota
        {
            get { return _Aliquota.GetDecimal(); }
            set { _Aliquota.Value = value; }
        }

        /// <summary>
        /// Service value as decimal. Any totals over several rows are not computed in this class.
        /// </summary>
        public decimal ValorServicos
        {
            get { return _ValorServicos.GetDecimal(); }
            set { _ValorServicos.Value = value; }
        }

        public decimal ValorDeducoes
        {
            get { return _ValorDeducoes.GetDecimal(); }
            set { _ValorDeducoes.Value = value; }
        }

        public decimal ValorISS
        {
            get { return _ValorISS.GetDecimal(); }
            set { _ValorISS.Value = value; }
        }

        /// <summary>
        /// An integer code like OpcaoPeloSimples, not a boolean.
        /// </summary>
        public int ISSRetido
        {
            get { return _ISSRetido.GetInt32(); }
            set { _ISSRetido.Value = value; }
        }

        /// <summary>
        /// Same DateTime-over-Date pairing as DataEmissao.
        /// </summary>
        public DateTime DataCompetencia
        {
            get { return _DataCompetencia.GetDateTime(); }
            set { _DataCompetencia.Value = value; }
        }

        public string CodigoObra
        {
            get { return _CodigoObra.GetString(); }
            set { _CodigoObra.Value = value; }
        }

        public string AnotacaoResponsabilidadeTecnica
        {
            get { return _AnotacaoResponsabilidadeTecnica.GetString(); }
            set { _AnotacaoResponsabilidadeTecnica.Value = value; }
        }

        /// <summary>
        /// Free-text description backed by the field with the largest number argument, 4000.
        /// </summary>
        public string DiscriminacaoServicos
        {
            get { return _DiscriminacaoServicos.GetString(); }
            set { _DiscriminacaoServicos.Value = value; }
        }
    }
}
