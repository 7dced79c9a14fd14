/*
 * Maps one detail row of the DaiSpDetalhe table (document, address, property data and transaction
 * value) through TableAdapter fields. Each property reads from or writes to its field. The code
 * properties also have enum views that share the same stored int. Before add or update, the
 * transaction date is checked against the period of the linked DaiSpCadastro, but only when that
 * reference is set. A private helper marks the stored rows that share this EntidadeId and
 * NumeroIptu as Removed and saves them. DaiSpCadastro fills in EntidadeId and saves these rows in
 * bulk through SaveLines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;


namespace GaldeZa.DI.DAI
{
    /// <summary>
    /// One transaction detail row, filtered by DaiSpCadastro on EntidadeId, DataDaTransacao and
    /// CodDaNatureza.
    /// </summary>
    public class DaiSpDetalhe : TableAdapter
	{
        #region DEFINITION
        public struct Definition
        {
            public static readonly string TableName = "DaiSpDetalhe";
        }
        #endregion
        #region NOMES DOS CAMPOS
        public struct FieldsName
        {
                public static readonly string Id = "Id";
                public static readonly string EntidadeId = "EntidadeId";
                public static readonly string CpfCnpj = "CpfCnpj";
                public static readonly string MatrizFilial = "MatrizFilial";
                public static readonly string DataDaTransacao = "DataDaTransacao";
                public static readonly string CodDaNatureza = "CodDaNatureza";
                public static readonly string CodSitiuacao = "CodSitiuacao";
                public static readonly string NumeroIptu = "NumeroIptu";
                public static readonly string ValorTrasacao = "ValorTrasacao";
                public static readonly string Cep = "Cep";
                public static readonly string Logradouro = "Logradouro";
                public static readonly string Numero = "Numero";
                public static readonly string Complemento = "Complemento";
                public static readonly string Bairro = "Bairro";
                public static readonly string CodTipoImovel = "CodTipoImovel";
                public static readonly string AreaUtilConstruida = "AreaUtilConstruida";
                public static readonly string AreaTotalConstruida = "AreaTotalConstruida";
                public static readonly string AnoConclusao = "AnoConclusao";
                public static readonly string AreaTerreno = "AreaTerreno";
                public static readonly string QtdVagasGaragem = "QtdVagasGaragem";
                public static readonly string QtdDormitorios = "QtdDormitorios";
                public static readonly string QtdBanheiros = "QtdBanheiros";
                public static readonly string NumeroIptuSecundario = "NumeroIptuSecundario";
                public static readonly string Importado = "Importado";
                public static readonly string Usuario = "Usuario";
        }

        #endregion
        #region DESCRICOES DOS CAMPOS
        public struct FieldsDescription
        {
                public static readonly string Id = "Id";
                public static readonly string EntidadeId = "EntidadeId";
                public static readonly string CpfCnpj = "CPF/CNPJ";
                public static readonly string MatrizFilial = "Matriz/Filial";
                public static readonly string DataDaTransacao = "Data Da Transação";
                public static readonly string CodDaNatureza = "Cod. Da Natureza";
                public static readonly string CodSitiuacao = "Cod. Sitiuação";
                public static readonly string NumeroIptu = "Numero Do IPTU";
                public static readonly string ValorTrasacao = "Valor Da Trasação";
                public static readonly string Cep = "CEP";
                public static readonly string Logradouro = "Logradouro";
                public static readonly string Numero = "Numero";
                public static readonly string Complemento = "Complemento";
                public static readonly string Bairro = "Bairro";
                public static readonly string CodTipoImovel = "Cod. Tipo Imóvel";
                public static readonly string AreaUtilConstruida = "Area Util Construída";
                public static readonly string AreaTotalConstruida = "Area Total Construída";
                public static readonly string AnoConclusao = "Ano Conclusão";
                public static readonly string AreaTerreno = "Area Do Terreno";
                public static readonly string QtdVagasGaragem = "Qtd. De Vagas de Garagens";
                public static readonly string QtdDormitorios = "Qtd. De Dormitórios";
                public static readonly string QtdBanheiros = "Qtd. De Banheiros";
                public static readonly string NumeroIptuSecundario = "Número IPTU Secundário";
                public static readonly string Importado = "Importado";
                public static readonly string Usuario = "Usuário";
        }
        #endregion
        #region DECLARATION FIELDS
		
        /// <summary>
        /// Id is the only field declared with the longer argument list; the same pattern appears on
        /// Id in DaiSpCadastro.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Set from DaiSpCadastro.EntidadeId when the header saves its details; used as the filter
        /// key in every query on this table in these files.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_CpfCnpj = new TableAdapterField(FieldsName.CpfCnpj, FieldsDescription.CpfCnpj, 20);
        private readonly TableAdapterField m_MatrizFilial = new TableAdapterField(FieldsName.MatrizFilial, FieldsDescription.MatrizFilial, DbType.Int32);
        /// <summary>
        /// Compared against the header period both here (before save) and in DaiSpCadastro's
        /// queries, with inclusive bounds in both places.
        /// </summary>
        private readonly TableAdapterField m_DataDaTransacao = new TableAdapterField(FieldsName.DataDaTransacao, FieldsDescription.DataDaTransacao, DbType.DateTime);
        /// <summary>
        /// Stored as a plain int; CodNaturezaEnum below is a typed view of it, and DaiSpCadastro
        /// filters on this column.
        /// </summary>
        private readonly TableAdapterField m_CodDaNatureza = new TableAdapterField(FieldsName.CodDaNatureza, FieldsDescription.CodDaNatureza, DbType.Int32);
        private readonly TableAdapterField m_CodSitiuacao = new TableAdapterField(FieldsName.CodSitiuacao, FieldsDescription.CodSitiuacao, DbType.Int32);
        private readonly TableAdapterField m_NumeroIptu = new TableAdapterField(FieldsName.NumeroIptu, FieldsDescription.NumeroIptu, 100);
        /// <summary>
        /// Decimal, like the three area fields, so monetary and area values keep their exact
        /// base-10 digits instead of being rounded to binary floating point.
        /// </summary>
        private readonly TableAdapterField m_ValorTrasacao = new TableAdapterField(FieldsName.ValorTrasacao, FieldsDescription.ValorTrasacao, DbType.Decimal);
        private readonly TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 20);
        private readonly TableAdapterField m_Logradouro = new TableAdapterField(FieldsName.Logradouro, FieldsDescription.Logradouro, 100);
        private readonly TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 20);
        private readonly TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 50);
        private readonly TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 50);
        private readonly TableAdapterField m_CodTipoImovel = new TableAdapterField(FieldsName.CodTipoImovel, FieldsDescription.CodTipoImovel, DbType.Int32);
        private readonly TableAdapterField m_AreaUtilConstruida = new TableAdapterField(FieldsName.AreaUtilConstruida, FieldsDescription.AreaUtilConstruida, DbType.Decimal);
        private readonly TableAdapterField m_AreaTotalConstruida = new TableAdapterField(FieldsName.AreaTotalConstruida, FieldsDescription.AreaTotalConstruida, DbType.Decimal);
        private readonly TableAdapterField m_AnoConclusao = new TableAdapterField(FieldsName.AnoConclusao, FieldsDescription.AnoConclusao, DbType.Int32);
        private readonly TableAdapterField m_AreaTerreno = new TableAdapterField(FieldsName.AreaTerreno, FieldsDescription.AreaTerreno, DbType.Decimal);
        private readonly TableAdapterField m_QtdVagasGaragem = new TableAdapterField(FieldsName.QtdVagasGaragem, FieldsDescription.QtdVagasGaragem, DbType.Int32);
        private readonly TableAdapterField m_QtdDormitorios = new TableAdapterField(FieldsName.QtdDormitorios, FieldsDescription.QtdDormitorios, DbType.Int32);
        private readonly TableAdapterField m_QtdBanheiros = new TableAdapterField(FieldsName.QtdBanheiros, FieldsDescription.QtdBanheiros, DbType.Int32);
        private readonly TableAdapterField m_NumeroIptuSecundario = new TableAdapterField(FieldsName.NumeroIptuSecundario, FieldsDescription.NumeroIptuSecundario, 100);
        /// <summary>
        /// Boolean column marking the row as imported.
        /// </summary>
        private readonly TableAdapterField m_Importado = new TableAdapterField(FieldsName.Importado, FieldsDescription.Importado, DbType.Boolean);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 100);
	    #endregion
        /// <summary>
        /// The same handler is attached to both add and update, so the date check runs on every
        /// save of this object.
        /// </summary>
        public DaiSpDetalhe() : base(Definition.TableName, false)
        {
            OnBeforeAdd += DaiSpDetalhe_AntesDeSalvar;
            OnBeforeUpdate += DaiSpDetalhe_AntesDeSalvar;
        }

        /// <summary>
        /// Validações a serem executadas antes de salvar o item..
        /// </summary>
        private void DaiSpDetalhe_AntesDeSalvar(object sender, TableAdapterEventArgs e)
        {
            // Without a linked DaiSpCadastro the date check is skipped, so a detail saved on its
            // own (for example through SaveLines with the reference left null) is stored with any
            // date.
            if(DaiSpCadastro is not null)
                ValidarDataDaTrasacao();
        }

        /// <summary>
        /// Throws when DataDaTransacao is outside the header period; both bounds are inclusive, so
        /// a date equal to DataInicialDoPeriodo or DataFinalDoPeriodo passes. The message shows
        /// both bounds through DateTime's default formatting, which follows the current culture.
        /// </summary>
        private void ValidarDataDaTrasacao()
        {
            if(DataDaTransacao < DaiSpCadastro.DataInicialDoPeriodo ||
               DataDaTransacao > DaiSpCadastro.DataFinalDoPeriodo)
                throw new Exception("A data da trasação deve estar dentro do período informado" +
                    $" [de {DaiSpCadastro.DataInicialDoPeriodo} a {DaiSpCadastro.DataFinalDoPeriodo}]");
        }


        /// <summary>
        /// Remove registros iguais que foram importados e iram ser substituidos...
        /// </summary>
        private void RemoverRegistroJaExistenteNoBanco()
        {
            // Matches on EntidadeId and NumeroIptu only, with no date filter, so rows from any
            // period with the same IPTU number are picked up, including this row if it is already
            // stored with those values.
            var regsAntigos = DBGaldeZa.GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, EntidadeId),
                                                                 new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.NumeroIptu, NumeroIptu));

            // Nothing stored with that key means there is nothing to remove and no save call is
            // made.
            if (!regsAntigos.Any())
                return;

            // Rows are only flagged here; the delete happens when SaveLines processes the flagged
            // rows.
            regsAntigos.ForEach(c => c.StateRecord = Obberel.DI.eState.Removed);

            // One bulk save for all flagged rows, the same call DaiSpCadastro uses to store its
            // details.
            DBGaldeZa.SaveLines(regsAntigos);
        }

        #region PROPRIEDADES


        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string CpfCnpj
        {
            get { return m_CpfCnpj.GetString(); }
            set { m_CpfCnpj.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int MatrizFilial
        {
            get { return m_MatrizFilial.GetInt32(); }
            set { m_MatrizFilial.Value = value; }
        }

        /// <summary>
        /// Typed view of MatrizFilial. The getter is a plain cast, so a stored int with no matching
        /// enum member comes back as an unnamed enum value and does not throw. The setter converts
        /// with To&lt;int&gt;() and writes through MatrizFilial, so both properties always show the
        /// same stored value.
        /// </summary>
        public MatrizFilialEnum MatrizFilialEnum
        {
            get => (MatrizFilialEnum)this.MatrizFilial;
            set => this.MatrizFilial = value.To<int>();
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public DateTime DataDaTransacao
        {
            get { return m_DataDaTransacao.GetDateTime(); }
            set { m_DataDaTransacao.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int CodDaNatureza
        {
            get { return m_CodDaNatureza.GetInt32(); }
            set { m_CodDaNatureza.Value = value; }
        }

        /// <summary>
        /// Typed view of CodDaNatureza with the same cast and To&lt;int&gt;() round trip;
        /// DaiSpCadastro's natureza filter compares against this column.
        /// </summary>
        public CodNaturezaEnum CodNaturezaEnum 
        { 
            get => (CodNaturezaEnum)CodDaNatureza; 
            set => CodDaNatureza = value.To<int>(); 
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int CodSitiuacao
        {
            get { return m_CodSitiuacao.GetInt32(); }
            set { m_CodSitiuacao.Value = value; }
        }

        /// <summary>
        /// Typed view of CodSitiuacao; it reads and writes the same field as the int property, so
        /// setting either one changes both.
        /// </summary>
        public CodSituacaoEnum CodSituacaoEnum
        {
            get => (CodSituacaoEnum)CodSitiuacao;
            set => CodSitiuacao = value.To<int>();
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string NumeroIptu
        {
            get { return m_NumeroIptu.GetString(); }
            set { m_NumeroIptu.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public decimal ValorTrasacao
        {
            get { return m_ValorTrasacao.GetDecimal(); }
            set { m_ValorTrasacao.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Cep
        {
            get { return m_Cep.GetString(); }
            set { m_Cep.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Logradouro
        {
            get { return m_Logradouro.GetString(); }
            set { m_Logradouro.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int CodTipoImovel
        {
            get { return m_CodTipoImovel.GetInt32(); }
            set { m_CodTipoImovel.Value = value; }
        }

        /// <summary>
        /// Typed view of CodTipoImovel, following the same cast-on-read and
        /// To&lt;int&gt;()-on-write pattern as the other enum properties.
        /// </summary>
        public TipoDeImovelEnum CodTipoImovelEnum
        {
            get => (TipoDeImovelEnum)CodTipoImovel;
            set => CodTipoImovel = value.To<int>();
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public decimal AreaUtilConstruida
        {
            get { return m_AreaUtilConstruida.GetDecimal(); }
            set { m_AreaUtilConstruida.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public decimal AreaTotalConstruida
        {
            get { return m_AreaTotalConstruida.GetDecimal(); }
            set { m_AreaTotalConstruida.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int AnoConclusao
        {
            get { return m_AnoConclusao.GetInt32(); }
            set { m_AnoConclusao.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public decimal AreaTerreno
        {
            get { return m_AreaTerreno.GetDecimal(); }
            set { m_AreaTerreno.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int QtdVagasGaragem
        {
            get { return m_QtdVagasGaragem.GetInt32(); }
            set { m_QtdVagasGaragem.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int QtdDormitorios
        {
            get { return m_QtdDormitorios.GetInt32(); }
            set { m_QtdDormitorios.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int QtdBanheiros
        {
            get { return m_QtdBanheiros.GetInt32(); }
            set { m_QtdBanheiros.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string NumeroIptuSecundario
        {
            get { return m_NumeroIptuSecundario.GetString(); }
            set { m_NumeroIptuSecundario.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public bool Importado
        {
            get { return m_Importado.GetBool(); }
            set { m_Importado.Value = value; }
        }
               

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }
               
        /// <summary>
        /// Not backed by a TableAdapterField, so it is not stored with the row; nothing in these
        /// files fills it in.
        /// </summary>
        public Entidade? Entidade { get; set; }

        /// <summary>
        /// Header whose period bounds DataDaTransacao. It is not a stored field, and the
        /// before-save check reads it only when it is non-null.
        /// </summary>
        public DaiSpCadastro? DaiSpCadastro { get; set; }

        #endregion


    }
}
