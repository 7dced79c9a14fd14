/*
 * Maps one row of the "ECF" table onto typed properties through the TableAdapter base, and holds a
 * list of the MovEcf rows that belong to it. The constructor wires three base-class events. After
 * an add or update, ValidField checks the header and SaveLinesMovECF then stamps the in-memory
 * MovEcfs with this header's ID and saves them. Before a remove, ValidateConstraintRemove throws
 * while any MovEcf row still references this ID. Call FillLines to load the existing children, and
 * their own lines, before editing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI;
using GaldeZa.Tipos;

// Classe de dados da Tabela ECF

namespace GaldeZa.DI.ImpressoraFiscal
{
    /// <summary>
    /// Esta classe representa a tabela: "ECF"
    /// </summary>
    public class ECF : TableAdapter
    {
        /// <summary>
        /// Each private field pairs a column name from FieldsName with a label from
        /// FieldsDescription; ID is the only field built with the extra numeric and boolean
        /// arguments.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Fields built with a number in place of a DbType are read back as text through GetString;
        /// that number is 20 here, 2 for UF and 400 for both directory paths.
        /// </summary>
        private TableAdapterField m_NSerie = new TableAdapterField(FieldsName.NSerie, FieldsDescription.NSerie, 20);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_Loja = new TableAdapterField(FieldsName.Loja, FieldsDescription.Loja, DbType.Int32);
        private TableAdapterField m_NECF = new TableAdapterField(FieldsName.NECF, FieldsDescription.NECF, DbType.Int32);
        private TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, 30);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private TableAdapterField m_Caixa = new TableAdapterField(FieldsName.Caixa, FieldsDescription.Caixa, DbType.Int32);
        private TableAdapterField m_ModeloEcf = new TableAdapterField(FieldsName.ModeloEcf, FieldsDescription.ModeloEcf, 20);
        private TableAdapterField m_ModeloDocumentos = new TableAdapterField(FieldsName.ModeloDocumentos, FieldsDescription.ModeloDocumentos, 2);
        private TableAdapterField m_EcfTipoImpostoId = new TableAdapterField(FieldsName.EcfTipoImpostoId, FieldsDescription.EcfTipoImpostoId, DbType.Int32);
        private TableAdapterField m_AtualizarAutomaticamente = new TableAdapterField(FieldsName.AtualizarAutomaticamente, FieldsDescription.AtualizarAutomaticamente, DbType.Boolean);
        private TableAdapterField m_Parceiro = new TableAdapterField(FieldsName.Parceiro, FieldsDescription.Parceiro, 20);
        private TableAdapterField m_ParceiroNome = new TableAdapterField(FieldsName.ParceiroNome, FieldsDescription.ParceiroNome, 200);
        private TableAdapterField m_Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, DbType.Int32);
        private TableAdapterField m_RemoverZeroEsquerda = new TableAdapterField(FieldsName.RemoverZeroEsquerda, FieldsDescription.RemoverZeroEsquerda, DbType.Boolean);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 50);
        private TableAdapterField m_DistribuirAcrescimo = new TableAdapterField(FieldsName.DistribuirAcrescimo, FieldsDescription.DistribuirAcrescimo, DbType.Boolean);
        private TableAdapterField m_DistribuirDesconto = new TableAdapterField(FieldsName.DistribuirDesconto, FieldsDescription.DistribuirDesconto, DbType.Boolean);
        private TableAdapterField m_AbaterIcmsDaBsePisCofins = new TableAdapterField(FieldsName.AbaterIcmsDaBsePisCofins, FieldsDescription.AbaterIcmsDaBsePisCofins, DbType.Boolean);
        private TableAdapterField m_ImportarViaServico = new TableAdapterField(FieldsName.ImportarViaServico, FieldsDescription.ImportarViaServico, DbType.Boolean);
        private TableAdapterField m_CaminhoCat52 = new TableAdapterField(FieldsName.CaminhoCat52, FieldsDescription.CaminhoCat52, 400);
        private TableAdapterField m_CaminhoNfceSat = new TableAdapterField(FieldsName.CaminhoNfceSat, FieldsDescription.CaminhoNfceSat, 400);
        private TableAdapterField m_ItemPorCatalogoDoParceiro = new TableAdapterField(FieldsName.ItemPorCatalogoDoParceiro, FieldsDescription.ItemPorCatalogoDoParceiro, DbType.Boolean);

        // Construtor
        public ECF() : base("ECF")
        {
            // Starts as an empty list so the save handlers can call ForEach even when FillLines
            // was never run; the list must be non-null whenever the header is added or updated, or
            // ForEach throws.
            MovEcfs = new List<MovEcf>();

            // The add and update handlers run the same two steps, so a header saved either way
            // gets the same checks and the same child save.
            OnAfterAdd += ECF_OnAfterAdd;
            OnAfterUpdate += ECF_OnAfterUpdate;
            OnBeforeRemove += ECF_OnBeforeRemove;
        }

        /// <summary>
        /// Delegates to ValidateConstraintRemove, which throws while any MovEcf row references this
        /// ID.
        /// </summary>
        private void ECF_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            ValidateConstraintRemove();
        }

        /// <summary>
        /// ValidField runs first, so a header that fails validation throws before SaveLinesMovECF
        /// touches the child rows.
        /// </summary>
        private void ECF_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
            SaveLinesMovECF();
        }

        /// <summary>
        /// Same sequence as the update handler: validate, then stamp and save the child rows.
        /// </summary>
        private void ECF_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
            SaveLinesMovECF();
        }

        #region Propriedades

        /// <summary>
        /// Key used by SaveLinesMovECF, FillLines and ValidateConstraintRemove to link or find
        /// MovEcf rows; MovEcfService skips its account update while it is 0.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Required by ValidField except when ModeloDocumentos is "65" or "55".
        /// </summary>
        public string NSerie
        {
            get { return m_NSerie.GetString(); }
            set { m_NSerie.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public int Loja
        {
            get { return m_Loja.GetInt32(); }
            set { m_Loja.Value = value; }
        }

        /// <summary>
        /// Required by ValidField unless ModeloDocumentos is "65", "59", "60" or "55".
        /// </summary>
        public int NECF
        {
            get { return m_NECF.GetInt32(); }
            set { m_NECF.Value = value; }
        }

        public string Agencia
        {
            get { return m_Agencia.GetString(); }
            set { m_Agencia.Value = value; }
        }

        /// <summary>
        /// ValidField reports this field as [Estado] when it is empty.
        /// </summary>
        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public int Caixa
        {
            get { return m_Caixa.GetInt32(); }
            set { m_Caixa.Value = value; }
        }

        public string ModeloEcf
        {
            get { return m_ModeloEcf.GetString(); }
            set { m_ModeloEcf.Value = value; }
        }

        /// <summary>
        /// Code compared by ValidField with fixed string literals to decide whether NECF and NSerie
        /// are required; the comparison is exact, so extra spaces or a different length match none
        /// of them.
        /// </summary>
        public string ModeloDocumentos
        {
            get { return m_ModeloDocumentos.GetString(); }
            set { m_ModeloDocumentos.Value = value; }
        }

        public int EcfTipoImpostoId
        {
            get { return m_EcfTipoImpostoId.GetInt32(); }
            set { m_EcfTipoImpostoId.Value = value; }
        }
        /// <summary>
        /// Typed view over EcfTipoImpostoId with no storage of its own: reading casts the stored
        /// int, and writing converts the enum through To&lt;int&gt;() and goes through the
        /// EcfTipoImpostoId setter.
        /// </summary>
        public EcfTipoImpostoEnum EcfTipoImpostoEnum
        {
            get
            {
                // A C# enum cast does not check range, so an int with no matching member comes
                // back as an unnamed enum value instead of failing.
                return (EcfTipoImpostoEnum)this.EcfTipoImpostoId;
            }
            set
            {
                EcfTipoImpostoId = value.To<int>();
            }
        }

        public bool AtualizarAutomaticamente
        {
            get { return m_AtualizarAutomaticamente.GetBoolean(); }
            set { m_AtualizarAutomaticamente.Value = value; }
        }

        public string Parceiro
        {
            get { return m_Parceiro.GetString(); }
            set { m_Parceiro.Value = value; }
        }

        public string ParceiroNome
        {
            get { return m_ParceiroNome.GetString(); }
            set { m_ParceiroNome.Value = value; }
        }

        public int Utilizacao
        {
            get { return m_Utilizacao.GetInt32(); }
            set { m_Utilizacao.Value = value; }
        }

        public bool RemoverZeroEsquerda
        {
            get { return m_RemoverZeroEsquerda.GetBoolean(); }
            set { m_RemoverZeroEsquerda.Value = value; }
        }

        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }

        public bool DistribuirAcrescimo
        {
            get { return m_DistribuirAcrescimo.GetBoolean(); }
            set { m_DistribuirAcrescimo.Value = value; }
        }

        public bool DistribuirDesconto
        {
            get { return m_DistribuirDesconto.GetBoolean(); }
            set { m_DistribuirDesconto.Value = value; }
        }

        /// <summary>
        /// Read by MovEcfService when it computes PIS/COFINS: when true, the item's ICMS value is
        /// subtracted from both bases.
        /// </summary>
        public bool AbaterIcmsDaBsePisCofins
        {
            get { return m_AbaterIcmsDaBsePisCofins.GetBoolean(); }
            set { m_AbaterIcmsDaBsePisCofins.Value = value; }
        }

        public bool ImportarViaServico
        {
            get { return m_ImportarViaServico.GetBoolean(); }
            set { m_ImportarViaServico.Value = value; }
        }

        public string CaminhoCat52
        {
            get { return m_CaminhoCat52.GetString(); }
            set { m_CaminhoCat52.Value = value; }
        }

        public string CaminhoNfceSat
        {
            get { return m_CaminhoNfceSat.GetString(); }
            set { m_CaminhoNfceSat.Value = value; }
        }

        public bool ItemPorCatalogoDoParceiro
        {
            get { return m_ItemPorCatalogoDoParceiro.GetBoolean(); }
            set { m_ItemPorCatalogoDoParceiro.Value = value; }
        }

        #endregion


        /// <summary>
        /// Column names given as the first argument of each TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            // Nomes dos campos
            public static readonly string ID = "ID";
            public static readonly string NSerie = "NSerie";
            public static readonly string CompanyDb = "CompanyDb";
            public static readonly string Entidade = "Entidade";
            public static readonly string Loja = "Loja";
            public static readonly string NECF = "NECF";
            public static readonly string Agencia = "Agencia";
            public static readonly string UF = "UF";
            public static readonly string Caixa = "Caixa";
            public static readonly string ModeloEcf = "ModeloEcf";
            public static readonly string ModeloDocumentos = "ModeloDocumentos";
            public static readonly string EcfTipoImpostoId = "EcfTipoImpostoId";
            public static readonly string AtualizarAutomaticamente = "AtualizarAutomaticamente";
            public static readonly string Parceiro = "Parceiro";
            public static readonly string ParceiroNome = "ParceiroNome";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string RemoverZeroEsquerda = "RemoverZeroEsquerda";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string DistribuirAcrescimo = "DistribuirAcrescimo";
            public static readonly string DistribuirDesconto = "DistribuirDesconto";
            public static readonly string AbaterIcmsDaBsePisCofins = "AbaterIcmsDaBsePisCofins";
            public static readonly string ImportarViaServico = "ImportarViaServico";
            public static readonly string CaminhoCat52 = "CaminhoCat52";
            public static readonly string CaminhoNfceSat = "CaminhoNfceSat";
            public static readonly string ItemPorCatalogoDoParceiro = "ItemPorCatalogoDoParceiro";
        }

        /// <summary>
        /// Labels given as the second argument of each field; the longer ones spell out what each
        /// boolean option switches on.
        /// </summary>
        public struct FieldsDescription
        {
            // Descrição dos campos
            public static readonly string ID = "Código";
            public static readonly string NSerie = "Número de Série";
            public static readonly string Entidade = "Entidade";
            public static readonly string Loja = "Loja";
            public static readonly string NECF = "Nº ECF";
            public static readonly string Agencia = "Agência";
            public static readonly string UF = "UF";
            public static readonly string Caixa = "Caixa";
            public static readonly string ModeloEcf = "Modelo da ECF";
            public static readonly string ModeloDocumentos = "Modelo dos Documentos";
            public static readonly string EcfTipoImpostoId = "EcfTipoImpostoId";
            public static readonly string AtualizarAutomaticamente = "Atualizar impostos Automaticamente?";
            public static readonly string Parceiro = "Parceiro";
            public static readonly string ParceiroNome = "Nome Parceiro";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string RemoverZeroEsquerda = "Remover zeros a esquerda";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string DistribuirAcrescimo = "Distribuir valor do acréscimo do registro E14 nos itens do CAT 52";
            public static readonly string DistribuirDesconto = "Distribuir valor do desconto do registro E14 nos itens do CAT 52";
            public static readonly string AbaterIcmsDaBsePisCofins = "Abater ICMS da base de cálculo do PIS / COFINS";
            public static readonly string ImportarViaServico = "Importar arquivos Cat 52 / NFC-e / SAT via serviço";
            public static readonly string CaminhoCat52 = "Diretório CAT 52 ";
            public static readonly string CaminhoNfceSat = "Diretório NFC-e SAT";
            public static readonly string ItemPorCatalogoDoParceiro = "Identificar o item através do catálogo de parceiro de negócio do SAP";
        }

        /// <summary>
        /// Child movement rows of this header, filled by FillLines or by callers and saved under
        /// this header's ID by SaveLinesMovECF.
        /// </summary>
        public List<MovEcf> MovEcfs { get; set; }


        /// <summary>
        /// Throws a plain Exception at the first failing rule, in the order NECF, NSerie, Entidade,
        /// UF, so each save reports only one message.
        /// </summary>
        private void ValidField()
        {
           // False when the model is "65", "59", "60" or "55", which exempts those four models
           // from the NECF rule; for example, "59" allows NECF to be 0.
           bool modExcecao = ModeloDocumentos != "65" && ModeloDocumentos != "59" && ModeloDocumentos != "60" && ModeloDocumentos != "55";

            if (NECF == 0 && modExcecao) // NFCE
               throw new Exception("Valor inválido para [Número da ECF]");

            // Only "65" and "55" are exempt here, so a model of "59" with an empty NSerie still
            // throws, even though its NECF of 0 was accepted above.
            if (String.IsNullOrEmpty(NSerie) && ModeloDocumentos != "65" && ModeloDocumentos != "55") // NFCE
                throw new Exception("Valor inválido para [Número de Série]");

            if (Entidade == 0)
                throw new Exception("O Campo [Entidade] deve ser preenchido");

            // IsNullOrEmpty lets a value of only spaces through.
            if (String.IsNullOrEmpty(UF))
                throw new Exception("O Campo [Estado] não pode ficar em branco");
        }

        /// <summary>
        /// Creates a MovEcf through DBGaldeZa only to run GetByEcf, and throws if that returns any
        /// row; it never deletes or reassigns the rows itself.
        /// </summary>
        private void ValidateConstraintRemove()
        {
            MovEcf movEcf = DBGaldeZa.CreateObject<MovEcf>();

            if (movEcf.GetByEcf(ID).Count > 0)
                throw new Exception("Existem movimentos");
        }

        /// <summary>
        /// Preenche a lista MovEcfs
        /// </summary>
        public void FillLines()
        {
            MovEcf movEcf = DBGaldeZa.CreateObject<MovEcf>();

            // Replaces the list rather than merging, so entries added in memory before this call
            // are dropped.
            MovEcfs = movEcf.GetByEcf(ID);
            // Each child's FillLines runs in list order after the header list is set.
            MovEcfs.ForEach(c => c.FillLines());
        }

        /// <summary>
        /// Salva as linhas da lista na tabela
        /// </summary>
        private void SaveLinesMovECF()
        {
            // Overwrites every child's ECF link with this header's ID before saving, so children
            // added without a link, or taken from another header, are saved under this one.
            MovEcfs.ForEach(c => c.ECF = ID);
            // The whole list goes to DBGaldeZa.SaveLines in a single call.
            DBGaldeZa.SaveLines(MovEcfs);
        }
    }
}
