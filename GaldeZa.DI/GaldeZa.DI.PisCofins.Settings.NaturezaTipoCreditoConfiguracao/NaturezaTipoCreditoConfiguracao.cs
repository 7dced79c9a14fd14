/*
 * Stores one per-entity configuration row (register, CFOP, CST, usage, PIS and COFINS rates,
 * credit-adjustment settings, asset group, apportionment flag) through TableAdapterField columns,
 * together with a list of child TipoCreditoNaturezaConfiguracao rows. The constructor attaches
 * table-adapter event handlers that keep the children in step with the parent: after a select the
 * children are reloaded by this Id, after an add or update each child is stamped with this Id and
 * saved, and after a remove each child is removed. The children are therefore written only as part
 * of the parent's own save or remove cycle. Two helpers read values from the first child in the
 * list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao
{
    public class NaturezaTipoCreditoConfig : TableAdapter
    {
        /// <summary>
        /// Starts as an empty list so the hooks and First-based helpers work before any load;
        /// PreencherLinhas replaces the whole list rather than merging into it.
        /// </summary>
        public List<TipoCreditoNaturezaConfiguracao> TiposCreditosNaturezaConfiguracao { get; set; } =
            new List<TipoCreditoNaturezaConfiguracao>();

        /// <summary>
        /// Key column; it is the value written into every child's NaturezaTipoCreditoConfigId and
        /// used to look children up.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,
            0, true, true);

        private TableAdapterField _EntidadeId =
            new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// The text columns pass a number in place of a DbType, unlike the numeric, decimal and
        /// boolean columns.
        /// </summary>
        private TableAdapterField _Registro =
            new TableAdapterField(FieldsName.Registro, FieldsDescription.Registro, 10);

        private TableAdapterField _Cfop =
            new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 12);

        private TableAdapterField _Cst =
            new TableAdapterField(FieldsName.Cst, FieldsDescription.Cst, 20);

        private TableAdapterField _Utilizacao = new TableAdapterField(FieldsName.Utilizacao,
            FieldsDescription.Utilizacao, DbType.Int32);

        private TableAdapterField _AliqPis =
            new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, DbType.Decimal);

        private TableAdapterField _AliqCofins =
            new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, DbType.Decimal);

        private TableAdapterField _CfopAjusteCredito = new TableAdapterField(FieldsName.CfopAjusteCredito,
            FieldsDescription.CfopAjusteCredito, 12);

        private TableAdapterField _CstAjusteCredito = new TableAdapterField(FieldsName.CstAjusteCredito,
            FieldsDescription.CstAjusteCredito, 20);

        private TableAdapterField _UtilizacaoAjusteCredito = new TableAdapterField(FieldsName.UtilizacaoAjusteCredito,
            FieldsDescription.UtilizacaoAjusteCredito, DbType.Int32);

        private TableAdapterField _TipoAjuste = new TableAdapterField(FieldsName.TipoAjuste,
            FieldsDescription.TipoAjuste, DbType.Int32);

        private TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste,
            FieldsDescription.CodigoAjuste, DbType.Int32);

        private TableAdapterField _CSTOperacaoDetalhada = new TableAdapterField(FieldsName.CSTOperacaoDetalhada,
            FieldsDescription.CSTOperacaoDetalhada, 20);

        private TableAdapterField _BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId,
            FieldsDescription.BensGrupoId, DbType.Int32);

        private TableAdapterField _NaoRatearParcelaBaseCalculo = new TableAdapterField(FieldsName.NaoRatearParcelaBaseCalculo,
            FieldsDescription.NaoRatearParcelaBaseCalculo, DbType.Boolean);

        /// <summary>
        /// Every constructor path runs these subscriptions, because the copy constructor chains to
        /// this one; without them the child list would never be loaded, saved or removed.
        /// </summary>
        public NaturezaTipoCreditoConfig() : base(Definition.TableName, true)
        {
            OnAfterSelect += NaturezaTipoCreditoConfig_DepoisDeSelecionar;
            // Add and update share one handler, so a new record and an edited one save their
            // children the same way.
            OnAfterAdd += NaturezaTipoCreditoConfig_DepoisDeSalvar;
            OnAfterUpdate += NaturezaTipoCreditoConfig_DepoisDeSalvar;
            OnAfterRemove += NaturezaTipoCreditoConfig_DepoisDeRemoVer;
        }

        private void NaturezaTipoCreditoConfig_DepoisDeSelecionar(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// The order matters: the parent Id is copied into each child first so the saved lines
        /// point at this record, then SaveLines writes them, then each is marked NotChanged so the
        /// in-memory state matches what was just written. It reads Id after the parent's own write
        /// has finished, since this runs in an after-add or after-update hook.
        /// </summary>
        private void NaturezaTipoCreditoConfig_DepoisDeSalvar(object sender, TableAdapterEventArgs e)
        {
            TiposCreditosNaturezaConfiguracao.ForEach(c => c.NaturezaTipoCreditoConfigId = Id);

            SaveLines(TiposCreditosNaturezaConfiguracao);

            TiposCreditosNaturezaConfiguracao.ForEach(c => c.StateRecord = eState.NotChanged);
        }

        /// <summary>
        /// Calls Remove on each child currently in the list; children that were never loaded into
        /// the list are not touched, and an empty list does nothing.
        /// </summary>
        private void NaturezaTipoCreditoConfig_DepoisDeRemoVer(object sender, TableAdapterEventArgs e)
        {
            TiposCreditosNaturezaConfiguracao.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs the default constructor first so the fields and event handlers exist before CopyBy
        /// fills in values from the source.
        /// </summary>
        public NaturezaTipoCreditoConfig(NaturezaTipoCreditoConfig naturezaTipoCreditoConfig) : this()
        {
            CopyBy(naturezaTipoCreditoConfig);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        public string Cfop
        {
            get { return _Cfop.GetString(); }
            set { _Cfop.Value = value; }
        }

        public string Cst
        {
            get { return _Cst.GetString(); }
            set { _Cst.Value = value; }
        }

        public int Utilizacao
        {
            get { return _Utilizacao.GetInt32(); }
            set { _Utilizacao.Value = value; }
        }

        public decimal AliqPis
        {
            get { return _AliqPis.GetDecimal(); }
            set { _AliqPis.Value = value; }
        }

        public decimal AliqCofins
        {
            get { return _AliqCofins.GetDecimal(); }
            set { _AliqCofins.Value = value; }
        }

        public string Registro
        {
            get { return _Registro.GetString(); }
            set { _Registro.Value = value; }
        }

        public string CfopAjusteCredito
        {
            get { return _CfopAjusteCredito.GetString(); }
            set { _CfopAjusteCredito.Value = value; }
        }

        public string CstAjusteCredito
        {
            get { return _CstAjusteCredito.GetString(); }
            set { _CstAjusteCredito.Value = value; }
        }

        public int UtilizacaoAjusteCredito
        {
            get { return _UtilizacaoAjusteCredito.GetInt32(); }
            set { _UtilizacaoAjusteCredito.Value = value; }
        }

        public int TipoAjuste
        {
            get { return _TipoAjuste.GetInt32(); }
            set { _TipoAjuste.Value = value; }
        }

        /// <summary>
        /// A plain cast of the stored integer, so a value with no matching enum member still
        /// converts without error and yields an unnamed enum value.
        /// </summary>
        public IndicadorTipoAjusteEnum TipoAjusteEnum => (IndicadorTipoAjusteEnum)_TipoAjuste.GetInt32();

        public int CodigoAjuste
        {
            get { return _CodigoAjuste.GetInt32(); }
            set { _CodigoAjuste.Value = value; }
        }

        /// <summary>
        /// Same cast rule as TipoAjusteEnum: stored integers outside the enum's members pass
        /// through unchanged.
        /// </summary>
        public AjustesContribuicaoCreditosEnum CodigoAjusteEnum =>(AjustesContribuicaoCreditosEnum)_CodigoAjuste.GetInt32();
        
        public string CSTOperacaoDetalhada
        {
            get { return _CSTOperacaoDetalhada.GetString(); }
            set { _CSTOperacaoDetalhada.Value = value; }
        }
        
        public int BensGrupoId
        {
            get { return _BensGrupoId.GetInt32(); }
            set { _BensGrupoId.Value = value; }
        }

        public bool NaoRatearParcelaBaseCalculo
        {
            get { return _NaoRatearParcelaBaseCalculo.GetBool(); }
            set { _NaoRatearParcelaBaseCalculo.Value = value; }
        }

        /// <summary>
        /// Supplies the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "NaturezaTipoCreditoConfig";
        }

        /// <summary>
        /// Column names used when building each TableAdapterField above; the child query in
        /// PreencherLinhas uses the child class's own FieldsName instead.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Cfop = "Cfop";
            public static readonly string Cst = "Cst";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string Registro = "Registro";
            public static readonly string CfopAjusteCredito = "CfopAjusteCredito";
            public static readonly string CstAjusteCredito = "CstAjusteCredito";
            public static readonly string UtilizacaoAjusteCredito = "UtilizacaoAjusteCredito";
            public static readonly string TipoAjuste = "TipoAjuste";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string CSTOperacaoDetalhada = "CSTOperacaoDetalhada";
            public static readonly string BensGrupoId = "BensGrupoId";
            public static readonly string NaoRatearParcelaBaseCalculo = "NaoRatearParcelaBaseCalculo";
        }

        /// <summary>
        /// Display labels paired with each column name in the field declarations.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Id da Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Cst = "CST";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string AliqPis = "Alíquota PIS";
            public static readonly string AliqCofins = "Alíquota COFINS";
            public static readonly string Registro = "Registro";
            public static readonly string CfopAjusteCredito = "CFOP Ajuste Crédito";
            public static readonly string CstAjusteCredito = "CST Ajuste Crédito";
            public static readonly string UtilizacaoAjusteCredito = "Utilização Ajuste Crédito";
            public static readonly string TipoAjuste = "Tipo Ajuste";
            public static readonly string CodigoAjuste = "Código Ajuste";
            public static readonly string CSTOperacaoDetalhada = "CST Operação Detalhada";
            public static readonly string BensGrupoId = "Bens/Grupo";
            public static readonly string NaoRatearParcelaBaseCalculo = "Não Ratear Parcela Base Cálculo";

        }

        /// <summary>
        /// Fetches every child row whose NaturezaTipoCreditoConfigId equals this Id and makes that
        /// result the new list, dropping any unsaved children that were held before. The
        /// after-select hook calls it, so a selected record arrives with its children loaded.
        /// </summary>
        public void PreencherLinhas()
        {
            TiposCreditosNaturezaConfiguracao =
                DBTaxOne.GetAll<TipoCreditoNaturezaConfiguracao>(new[]
                {
                    new KeyValuePair<string, object>(
                        TipoCreditoNaturezaConfiguracao.FieldsName.NaturezaTipoCreditoConfigId, Id)
                });
        }

        /// <summary>
        /// Formats the first child's BaseCalculoCreditoId so that one-character values get a
        /// leading zero: 5 gives "05", 12 gives "12", and -5 gives "-5" because its text already
        /// has two characters. An empty list gives "0", a single character, unlike the "00" that
        /// the child's own BaseCalculoCredito would give for an Id of 0. "First" follows the list
        /// order returned by the load.
        /// </summary>
        public string ObterPrimeiroBaseCalculoCredito()
        {
             if (!TiposCreditosNaturezaConfiguracao.Any())
                 return "0";

            var primeiroBaseCalculoCredito = TiposCreditosNaturezaConfiguracao.First();

            if (primeiroBaseCalculoCredito.BaseCalculoCreditoId.ToString().Length != 1)
                return primeiroBaseCalculoCredito.BaseCalculoCreditoId.ToString();

            return $"0{primeiroBaseCalculoCredito.BaseCalculoCreditoId}";
        }

        /// <summary>
        /// Returns 0 when there are no children, which cannot be told apart from a first child
        /// whose TipoCreditoId is 0.
        /// </summary>
        public int ObterPrimeiroTipoDeCredito()
        {
            if (!TiposCreditosNaturezaConfiguracao.Any())
                return 0;

            return TiposCreditosNaturezaConfiguracao.First().TipoCreditoId;
        }
    }
}
