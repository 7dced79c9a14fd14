/*
 * Describes the columns of a deduction-document table for the TableAdapter base. It has one struct
 * of column-name constants and one struct of Portuguese display labels, both with the same member
 * names, plus one private TableAdapterField per column built from each name and label pair. The
 * three sets line up member for member, 25 columns each, so adding a column means adding the same
 * identifier to all three. The constructor only hands the table name and false to the base.
 * Nothing in this class reads or writes the fields after construction.
 */
using Obberel.DI;

namespace GaldeZa.DI.DES_BH
{
    public class DocumentoDeDeducaoDesBh : TableAdapter
    {
        /// <summary>
        /// Each value equals its member name, so FieldsName.CNPJEmissor is the string
        /// "CNPJEmissor". These are the keys other code can pass when filtering, as
        /// EscrituracaoDesBh does with its children's FieldsName.EscrituracaoID.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string TipoReg = "TipoReg";
            public static readonly string NumNFSeImport = "NumNFSeImport";
            public static readonly string ValNFSeImport = "ValNFSeImport";
            public static readonly string TipoDeducao = "TipoDeducao";
            public static readonly string DescTipoDeducao = "DescTipoDeducao";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string NumDocumentoDeducao = "NumDocumentoDeducao";
            public static readonly string ValorBrutoDoc = "ValorBrutoDoc";
            public static readonly string ValorMaterial = "ValorMaterial";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string TipoRecolISS = "TipoRecolISS";
            public static readonly string IMDocDeducao = "IMDocDeducao";
            public static readonly string CNPJEmissor = "CNPJEmissor";
            public static readonly string CPFEmissor = "CPFEmissor";
            public static readonly string NomeEmissor = "NomeEmissor";
            public static readonly string LogradouroEmissor = "LogradouroEmissor";
            public static readonly string NumEnderecoEmissor = "NumEnderecoEmissor";
            public static readonly string ComplementoEmissor = "ComplementoEmissor";
            public static readonly string BairroEmissor = "BairroEmissor";
            public static readonly string CidadeEmissor = "CidadeEmissor";
            public static readonly string PaisEmissor = "PaisEmissor";
            public static readonly string CepEmissor = "CepEmissor";
            public static readonly string TelefoneEmissor = "TelefoneEmissor";
            public static readonly string EmailEmissor = "EmailEmissor";
        }

        /// <summary>
        /// Labels pair with FieldsName by identical member names, not by position. ID is the only
        /// label that is identical to its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
			public static readonly string TipoReg = "Tipo do Registro";
			/// <summary>
			/// By their labels, NumNFSeImport and ValNFSeImport identify the imported NFS-e that
			/// carries the deduction, and the columns after them describe the deduction document
			/// itself.
			/// </summary>
			public static readonly string NumNFSeImport = "Nº da NFS-e importada com dedução";
			public static readonly string ValNFSeImport = "Valor da NFS-e importada com dedução";
			public static readonly string TipoDeducao = "Tipo da Dedução";
			public static readonly string DescTipoDeducao = "Descrição do Tipo da Dedução";
			public static readonly string DataEmissao = "Data de emissão da Dedução";
			public static readonly string NumDocumentoDeducao = "Nº documento utilizado da Dedução";
			public static readonly string ValorBrutoDoc = "Valor Bruto do documento na Dedução";
			public static readonly string ValorMaterial = "Valor do material/serviço/repasse";
			public static readonly string Aliquota = "Alíquota";
			public static readonly string TipoRecolISS = "Tipo de recolhimento do ISS";
			public static readonly string IMDocDeducao = "Inscrição municipal do Documento da Dedução";
			/// <summary>
			/// From here on, the columns describe the issuer of the deduction or pass-through
			/// document: its CNPJ or CPF, name, address parts, phone and e-mail.
			/// </summary>
			public static readonly string CNPJEmissor = "CNPJ emissor do documento de Dedução Repasse";
			public static readonly string CPFEmissor = "CPF do emissor do documento de Dedução Repasse";
			public static readonly string NomeEmissor = "Razão Social do emissor do documento de Dedução/Repasse";
			public static readonly string LogradouroEmissor = "Logradouro do emissor do documento de Dedução/Repasse";
			public static readonly string NumEnderecoEmissor = "Nº do endereço emissor do documento de Dedução/Repasse";
			public static readonly string ComplementoEmissor = "Complemento do endereço do emissor de Doc Dedução/Repasse";
			public static readonly string BairroEmissor = "Bairro do emissor do documento de Dedução/Repasse";
			public static readonly string CidadeEmissor = "Cidade do emissor do documento de Dedução/Repasse";
			public static readonly string PaisEmissor = "País do emissor do documento de Dedução/Repasse";
			public static readonly string CepEmissor = "CEP do emissor do documento de Dedução/Repasse";
			public static readonly string TelefoneEmissor = "Telefone do emissor do documento de Dedução/Repasse";
			public static readonly string EmailEmissor = "E-mail do emissor do documento de Dedução/Repasse";
		}

		/// <summary>
		/// Every column here, including ID, the value and date columns and Aliquota, is declared
		/// through the same three-argument overload with 1. EscrituracaoDesBh uses that overload
		/// for its text columns with 60, 9 and 1. No field in this class passes a DbType, so the
		/// third argument is the only per-column setting.
		/// </summary>
		private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, 1);
        private TableAdapterField m_TipoReg = new TableAdapterField(FieldsName.TipoReg, FieldsDescription.TipoReg, 1);
        private TableAdapterField m_NumNFSeImport = new TableAdapterField(FieldsName.NumNFSeImport, FieldsDescription.NumNFSeImport, 1);
        private TableAdapterField m_ValNFSeImport = new TableAdapterField(FieldsName.ValNFSeImport, FieldsDescription.ValNFSeImport, 1);
        private TableAdapterField m_TipoDeducao = new TableAdapterField(FieldsName.TipoDeducao, FieldsDescription.TipoDeducao, 1);
        private TableAdapterField m_DescTipoDeducao = new TableAdapterField(FieldsName.DescTipoDeducao, FieldsDescription.DescTipoDeducao, 1);
        private TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, 1);
        private TableAdapterField m_NumDocumentoDeducao = new TableAdapterField(FieldsName.NumDocumentoDeducao, FieldsDescription.NumDocumentoDeducao, 1);
        private TableAdapterField m_ValorBrutoDoc = new TableAdapterField(FieldsName.ValorBrutoDoc, FieldsDescription.ValorBrutoDoc, 1);
        private TableAdapterField m_ValorMaterial = new TableAdapterField(FieldsName.ValorMaterial, FieldsDescription.ValorMaterial, 1);
        private TableAdapterField m_Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, 1);
        private TableAdapterField m_TipoRecolISS = new TableAdapterField(FieldsName.TipoRecolISS, FieldsDescription.TipoRecolISS, 1);
        private TableAdapterField m_IMDocDeducao = new TableAdapterField(FieldsName.IMDocDeducao, FieldsDescription.IMDocDeducao, 1);
        private TableAdapterField m_CNPJEmissor = new TableAdapterField(FieldsName.CNPJEmissor, FieldsDescription.CNPJEmissor, 1);
        private TableAdapterField m_CPFEmissor = new TableAdapterField(FieldsName.CPFEmissor, FieldsDescription.CPFEmissor, 1);
        private TableAdapterField m_NomeEmissor = new TableAdapterField(FieldsName.NomeEmissor, FieldsDescription.NomeEmissor, 1);
        private TableAdapterField m_LogradouroEmissor = new TableAdapterField(FieldsName.LogradouroEmissor, FieldsDescription.LogradouroEmissor, 1);
        private TableAdapterField m_NumEnderecoEmissor = new TableAdapterField(FieldsName.NumEnderecoEmissor, FieldsDescription.NumEnderecoEmissor, 1);
        private TableAdapterField m_ComplementoEmissor = new TableAdapterField(FieldsName.ComplementoEmissor, FieldsDescription.ComplementoEmissor, 1);
        private TableAdapterField m_BairroEmissor = new TableAdapterField(FieldsName.BairroEmissor, FieldsDescription.BairroEmissor, 1);
        private TableAdapterField m_CidadeEmissor = new TableAdapterField(FieldsName.CidadeEmissor, FieldsDescription.CidadeEmissor, 1);
        private TableAdapterField m_PaisEmissor = new TableAdapterField(FieldsName.PaisEmissor, FieldsDescription.PaisEmissor, 1);
        private TableAdapterField m_CepEmissor = new TableAdapterField(FieldsName.CepEmissor, FieldsDescription.CepEmissor, 1);
        private TableAdapterField m_TelefoneEmissor = new TableAdapterField(FieldsName.TelefoneEmissor, FieldsDescription.TelefoneEmissor, 1);
        private TableAdapterField m_EmailEmissor = new TableAdapterField(FieldsName.EmailEmissor, FieldsDescription.EmailEmissor, 1);

        /// <summary>
        /// The base receives the table name "DocumentoDeDeducaoDesBh", equal to the class name, and
        /// false, the same kinds of arguments EscrituracaoDesBh passes. The body subscribes no
        /// event handlers, so this class starts no child work when its record is added, updated or
        /// removed.
        /// </summary>
        public DocumentoDeDeducaoDesBh() : base("DocumentoDeDeducaoDesBh", false)
        {

        }

    }

}
