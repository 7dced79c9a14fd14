/*
 * Keeps one company header record of the Dimob declaration in its table, together with three child
 * lists: incorporações, intermediações and locações. The constructor wires table events so that
 * each save and delete also covers the children. Before an add or update, contributor data is
 * copied from the Entidade and County properties, so callers must set both first. After the write,
 * each child is stamped with this record's ID and saved. Before a removal, the children are
 * reloaded from the database and deleted first. After a select, the Entidade is loaded from
 * EntidadeId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Counties;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    /// <summary>
    /// Each column is a TableAdapterField declared below, and the table name comes from Definition.
    /// The child lists are plain properties that are persisted only through the event handlers
    /// wired in the constructor.
    /// </summary>
    public class DimobCadastroDaEmpresa : TableAdapter
    {
        /// <summary>
        /// The three lists are created here so that the after-add and after-update handler can
        /// iterate them even if CarregarRegistrosFilhos was never called.
        /// </summary>
        public DimobCadastroDaEmpresa() : base(Definition.TableName, false)
        {
            DimobIncorporacaos = new List<DimobIncorporacao>();
            DimobIntermediacoes = new List<DimobIntermediacao>();
            DimobLocacaos = new List<DimobLocacao>();

            // Child rows are removed before the header itself, so that no child keeps a
            // CadastroEntidadeId pointing to a deleted header.
            OnBeforeRemove += RemoverRegistrosFilhosPrimeiro;
            OnAfterSelect += DimobCadastroDaEmpresa_OnAfterSelect;
            // The same handler runs before both add and update, so contributor data is refreshed
            // from the current Entidade and County on every save.
            OnBeforeAdd += PreencherDadosdeAcordoComAEntidadeSelecionada;
            OnBeforeUpdate += PreencherDadosdeAcordoComAEntidadeSelecionada;
            // This handler runs after the header is written, so the ID it stamps on the children
            // is the one just saved.
            OnAfterAdd += InserirRegistosFilhos;
            OnAfterUpdate += InserirRegistosFilhos;
        }

        /// <summary>
        /// The key of the record. It is written to each child's CadastroEntidadeId and used as the
        /// filter when the children are loaded.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID,
              FieldsDescription.ID,
              DbType.Int32,
              11,
              null,
              true,
              true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
            FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// Three characters wide. It is overwritten with "R01" before every add or update.
        /// </summary>
        private readonly TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo,
            FieldsDescription.Tipo, 3);

        /// <summary>
        /// Twenty characters wide. The property setter strips CPF/CNPJ characters before the value
        /// is stored.
        /// </summary>
        private readonly TableAdapterField m_CnpjDoDeclarante = new TableAdapterField(FieldsName.CnpjDoDeclarante,
            FieldsDescription.CnpjDoDeclarante, 20);

        private readonly TableAdapterField m_AnoCalendario = new TableAdapterField(FieldsName.AnoCalendario,
            FieldsDescription.AnoCalendario, DbType.Int32);

        private readonly TableAdapterField m_DeclaracaoRetificadora = new TableAdapterField(FieldsName.DeclaracaoRetificadora,
            FieldsDescription.DeclaracaoRetificadora, DbType.Boolean);

        private readonly TableAdapterField m_NumeroDoRecibo = new TableAdapterField(FieldsName.NumeroDoRecibo,
            FieldsDescription.NumeroDoRecibo, DbType.Int32);

        private readonly TableAdapterField m_SituacaoEspecial = new TableAdapterField(FieldsName.SituacaoEspecial,
            FieldsDescription.SituacaoEspecial, DbType.Boolean);

        private readonly TableAdapterField m_DataSituacaoEspecial = new TableAdapterField(FieldsName.DataSituacaoEspecial,
            FieldsDescription.DataSituacaoEspecial, DbType.DateTime);

        private readonly TableAdapterField m_DataInicialDoPeriodo = new TableAdapterField(FieldsName.DataInicialDoPeriodo,
            FieldsDescription.DataInicialDoPeriodo, DbType.DateTime);

        private readonly TableAdapterField m_DataFinalDoPeriodo = new TableAdapterField(FieldsName.DataFinalDoPeriodo,
            FieldsDescription.DataFinalDoPeriodo, DbType.DateTime);

        private readonly TableAdapterField m_CodigoDaSituacaoEspecial = new TableAdapterField(FieldsName.CodigoDaSituacaoEspecial,
            FieldsDescription.CodigoDaSituacaoEspecial, DbType.Int32);

        private readonly TableAdapterField m_NomeEmpresarial = new TableAdapterField(FieldsName.NomeEmpresarial,
            FieldsDescription.NomeEmpresarial, 60);

        private readonly TableAdapterField m_CpfDoResponsavel = new TableAdapterField(FieldsName.CpfDoResponsavel,
            FieldsDescription.CpfDoResponsavel, 20);

        private readonly TableAdapterField m_EnderecoDoContribuinte =
            new TableAdapterField(FieldsName.EnderecoDoContribuinte,
                FieldsDescription.EnderecoDoContribuinte, 120);

        /// <summary>
        /// Two characters wide.
        /// </summary>
        private readonly TableAdapterField m_UfDoContribuinte = new TableAdapterField(FieldsName.UfDoContribuinte,
            FieldsDescription.UfDoContribuinte, 2);

        private readonly TableAdapterField m_CodMunicipioDoContribuinte =
            new TableAdapterField(FieldsName.CodMunicipioDoContribuinte,
                FieldsDescription.CodMunicipioDoContribuinte, DbType.Int32);

        private readonly TableAdapterField m_GerarConsolidado =
            new TableAdapterField(FieldsName.GerarConsolidado,
                FieldsDescription.GerarConsolidado, DbType.Boolean);

        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DimobCadastroDaEmpresa";
        }

        /// <summary>
        /// Column names. Child lookups use the matching FieldsName of each child type rather than
        /// these.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Tipo = "Tipo";
            public static readonly string CnpjDoDeclarante = "CnpjDoDeclarante";
            public static readonly string AnoCalendario = "AnoCalendario";
            public static readonly string DeclaracaoRetificadora = "DeclaracaoRetificadora";
            public static readonly string NumeroDoRecibo = "NumeroDoRecibo";
            public static readonly string SituacaoEspecial = "SituacaoEspecial";
            public static readonly string DataInicialDoPeriodo = "DataInicialDoPeriodo";
            public static readonly string DataFinalDoPeriodo = "DataFinalDoPeriodo";
            public static readonly string DataSituacaoEspecial = "DataSituacaoEspecial";
            public static readonly string CodigoDaSituacaoEspecial = "CodigoDaSituacaoEspecial";
            public static readonly string NomeEmpresarial = "NomeEmpresarial";
            public static readonly string CpfDoResponsavel = "CpfDoResponsavel";
            public static readonly string EnderecoDoContribuinte = "EnderecoDoContribuinte";
            public static readonly string UfDoContribuinte = "UfDoContribuinte";
            public static readonly string CodMunicipioDoContribuinte = "CodMunicipioDoContribuinte";
            public static readonly string GerarConsolidado = "GerarConsolidado";
        }

        /// <summary>
        /// Display labels paired with each column in the field declarations above.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Tipo = "Tipo";
            public static readonly string CnpjDoDeclarante = "CNPJ do declarante";
            public static readonly string AnoCalendario = "Ano-calendário ";
            public static readonly string DeclaracaoRetificadora = "Declaração Retificadora";
            public static readonly string NumeroDoRecibo = "Número do Recibo";
            public static readonly string SituacaoEspecial = "Situação Especial";
            public static readonly string DataInicialDoPeriodo = "Data Inicial Do Periodo";
            public static readonly string DataFinalDoPeriodo = "Data Final DoPeriodo";
            public static readonly string DataSituacaoEspecial = "Data do evento situação especial";
            public static readonly string CodigoDaSituacaoEspecial = "Código da situação especial";
            public static readonly string NomeEmpresarial = "Nome Empresarial";
            public static readonly string CpfDoResponsavel = "CPF do Responsável";
            public static readonly string EnderecoDoContribuinte = "Endereço o do contribuinte";
            public static readonly string UfDoContribuinte = "UF";
            public static readonly string CodMunicipioDoContribuinte = "Código do Município";
            public static readonly string GerarConsolidado = "Gerar Consolidado";
        }

        /// <summary>
        /// Keeps Entidade in step with the stored EntidadeId, so later saves copy data from the
        /// right entity.
        /// </summary>
        private void DimobCadastroDaEmpresa_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId);
        }

        /// <summary>
        /// Precondition: County and Entidade must both be set. A null County throws and aborts the
        /// add or update, but Tipo has already been set to "R01" at that point.
        /// </summary>
        private void PreencherDadosdeAcordoComAEntidadeSelecionada(object sender, TableAdapterEventArgs e)
        {
           Tipo = "R01";

           if (County == null)
           {
               throw new Exception("Dados do municipio do contribuinte são inválidos!");
           }
           // County.Code is converted with To<int>, so the code must be numeric text.
           CodMunicipioDoContribuinte = County.Code.To<int>();
           EnderecoDoContribuinte = Entidade.Endereco;
           EntidadeId = Entidade.ID;
           NomeEmpresarial = Entidade.NomeFantasia;

        }

        /// <summary>
        /// Children are reloaded from the database instead of using the in-memory lists. Rows
        /// stored under this ID are deleted even if the lists were changed or never loaded.
        /// </summary>
        private void RemoverRegistrosFilhosPrimeiro(object sender, TableAdapterEventArgs e)
        {
            CarregarRegistrosFilhos();
            DimobIncorporacaos.ForEach(c =>
            {
                c.Remove();
            });

            DimobIntermediacoes.ForEach(c =>
            {
                c.Remove();
            });

            DimobLocacaos.ForEach(c =>
            {
                c.Remove();
            });


        }

        /// <summary>
        /// The three child types are handled in the same way. Each item in a list is stamped with
        /// this ID and has its early contract date cleared, and then the whole list goes to
        /// SaveLines. Because the lists are processed in a fixed order, incorporações are saved
        /// before intermediações, which are saved before locações.
        /// </summary>
        private void InserirRegistosFilhos(object sender, TableAdapterEventArgs e)
        {
            DimobIncorporacaos.ForEach(c =>
            {
                c.CadastroEntidadeId = ID;
                // Any contract date earlier than 1 January 1753 becomes null. For example, an
                // unset DateTime.MinValue (year 1) is stored as null, while any date in or after
                // 1753 is kept.
                if (c.DataDoContrato < new DateTime(1753, 01, 01))
                {
                    c.DataDoContrato = null;
                }
            });

            SaveLines(DimobIncorporacaos);

            DimobIntermediacoes.ForEach(c =>
            {
                c.CadastroEntidadeId = ID;
                if (c.DataDoContrato < new DateTime(1753, 01, 01))
                {
                    c.DataDoContrato = null;
                }
            });

            SaveLines(DimobIntermediacoes);

            DimobLocacaos.ForEach(c =>
            {
                c.CadastroEntidadeId = ID;
                if (c.DataDoContrato < new DateTime(1753, 01, 01))
                {
                    c.DataDoContrato = null;
                }
            });

            SaveLines(DimobLocacaos);
        }

        /// <summary>
        /// Replaces all three lists with the rows whose CadastroEntidadeId equals the current ID.
        /// Any unsaved items in the lists are discarded. A null query result becomes an empty list,
        /// so later ForEach calls still work.
        /// </summary>
        public void CarregarRegistrosFilhos()
        {
            DimobIncorporacaos = PreencherDimobIncorporacaos() ?? new List<DimobIncorporacao>();
            DimobIntermediacoes = PreencherDimobIntermediacaos() ?? new List<DimobIntermediacao>();
            DimobLocacaos = PreencherDimobLocacaos() ?? new List<DimobLocacao>();
        }

        /// <summary>
        /// Filters by CadastroEntidadeId = ID. The same pattern is used in the two methods below.
        /// </summary>
        private List<DimobIncorporacao> PreencherDimobIncorporacaos()
        {
            return DBGaldeZa.GetAll<DimobIncorporacao>(new KeyValuePair<string, object>(
                DimobIncorporacao.FieldsName.CadastroEntidadeId, ID));
        }

        private List<DimobIntermediacao> PreencherDimobIntermediacaos()
        {
            return DBGaldeZa.GetAll<DimobIntermediacao>(new KeyValuePair<string, object>(
                DimobIntermediacao.FieldsName.CadastroEntidadeId, ID));
        }

        private List<DimobLocacao> PreencherDimobLocacaos()
        {
            return DBGaldeZa.GetAll<DimobLocacao>(new KeyValuePair<string, object>(
                DimobLocacao.FieldsName.CadastroEntidadeId, ID));
        }

        /// <summary>
        /// Sets AnoCalendario from the period. For example, a period from March to November of one
        /// year sets AnoCalendario to that year. A period that crosses into the next year throws,
        /// and so does one where either date was never set.
        /// </summary>
        public void ValidarAnoCalendario()
        {
            // The MinValue checks are needed because two unset dates share year 1 and would pass
            // the year comparison. One unset date alone already fails that comparison.
            if (DataInicialDoPeriodo.Year != DataFinalDoPeriodo.Year ||
                DataInicialDoPeriodo == DateTime.MinValue ||
                DataFinalDoPeriodo == DateTime.MinValue)
            {
                throw new Exception("Data do período inválida!");
            }
            AnoCalendario = DataInicialDoPeriodo.Year;
        }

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

        public string CnpjDoDeclarante
        {
            get { return m_CnpjDoDeclarante.GetString(); }
            // Stores only the digits left after the formatting characters are removed, so the
            // getter returns the stripped form, not what was assigned.
            set { m_CnpjDoDeclarante.Value = value.RemoverCaracteresDoCpfCnpj(); }
        }

        public string Tipo
        {
            get { return m_Tipo.GetString(); }
            set { m_Tipo.Value = value; }
        }

        public int AnoCalendario
        {
            get { return m_AnoCalendario.GetInt32(); }
            set { m_AnoCalendario.Value = value; }
        }

        public bool DeclaracaoRetificadora
        {
            get { return m_DeclaracaoRetificadora.GetBool(); }
            set { m_DeclaracaoRetificadora.Value = value; }
        }

        public int NumeroDoRecibo
        {
            get { return m_NumeroDoRecibo.GetInt32(); }
            set { m_NumeroDoRecibo.Value = value; }
        }

        public bool SituacaoEspecial
        {
            get { return m_SituacaoEspecial.GetBool(); }
            set { m_SituacaoEspecial.Value = value; }
        }

        public DateTime DataInicialDoPeriodo
        {
            get { return m_DataInicialDoPeriodo.GetDateTime(); }
            set { m_DataInicialDoPeriodo.Value = value; }
        }

        public DateTime DataSituacaoEspecial
        {
            get { return m_DataSituacaoEspecial.GetDateTime(); }
            set { m_DataSituacaoEspecial.Value = value; }
        }

        public DateTime DataFinalDoPeriodo
        {
            get { return m_DataFinalDoPeriodo.GetDateTime(); }
            set { m_DataFinalDoPeriodo.Value = value; }
        }

        public int CodigoDaSituacaoEspecial
        {
            get { return m_CodigoDaSituacaoEspecial.GetInt32(); }
            set { m_CodigoDaSituacaoEspecial.Value = value; }
        }

        /// <summary>
        /// Maps the stored integer to the enum with a plain cast, so an integer with no matching
        /// member is returned as is and no check is made.
        /// </summary>
        public DimobSituacaoEspecialEnum SituacaoEnum
        {
            get { return (DimobSituacaoEspecialEnum)CodigoDaSituacaoEspecial; }
            set { CodigoDaSituacaoEspecial = value.To<int>(); }
        }

        public string NomeEmpresarial
        {
            get { return m_NomeEmpresarial.GetString(); }
            set { m_NomeEmpresarial.Value = value; }
        }

        public string CpfDoResponsavel
        {
            get { return m_CpfDoResponsavel.GetString(); }
            set { m_CpfDoResponsavel.Value = value; }
        }

        public string EnderecoDoContribuinte
        {
            get { return m_EnderecoDoContribuinte.GetString(); }
            set { m_EnderecoDoContribuinte.Value = value; }
        }

        public string UfDoContribuinte
        {
            get { return m_UfDoContribuinte.GetString(); }
            set { m_UfDoContribuinte.Value = value; }
        }

        public int CodMunicipioDoContribuinte
        {
            get { return m_CodMunicipioDoContribuinte.GetInt32(); }
            set { m_CodMunicipioDoContribuinte.Value = value; }
        }

        public bool GerarConsolidado
        {
            get { return m_GerarConsolidado.GetBool(); }
            set { m_GerarConsolidado.Value = value; }
        }
        /// <summary>
        /// These lists are filled by CarregarRegistrosFilhos or by DimobServico. They are persisted
        /// only when the header is added or updated.
        /// </summary>
        public List<DimobIncorporacao> DimobIncorporacaos { get; set; }
        public List<DimobIntermediacao> DimobIntermediacoes { get; set; }
        public List<DimobLocacao> DimobLocacaos { get; set; }
        /// <summary>
        /// Set by the after-select handler or by the caller. Its ID, Endereco and NomeFantasia are
        /// copied into the record on every add or update.
        /// </summary>
        public Entidade Entidade { get; set; }
        /// <summary>
        /// Not stored as a column. It is read only before an add or update, where a null value
        /// makes the save throw.
        /// </summary>
        public County County { get; set; }

        /// <summary>
        /// Removes each given row and then reloads all three lists from the database, so the lists
        /// reflect what is left after deletion. Any unsaved additions in them are dropped.
        /// </summary>
        public void Remover<T>(List<T> listaParaRemocao) where T : TableAdapter
        {
            listaParaRemocao.ForEach(c =>
            {
                c.Remove();
            });

            CarregarRegistrosFilhos();
        }
    }
}
