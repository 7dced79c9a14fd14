/*
 * Persists a PisCofins0110 row together with its child PisCofins0111 rows, which are kept in
 * Registros0111. The constructor hooks the base adapter's add, update and remove events, so saving
 * or deleting the parent also writes its children. After an add or update, each child is stamped
 * with the parent's Id and saved. After a remove, the children are reloaded from the database,
 * marked removed and saved. Callers that need the stored children must call CarregarRegistros0111
 * first, because the list starts empty.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Obberel.DI;

    public class PisCofins0110 : TableAdapter
    {
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        TableAdapterField _IncidenciaTributaria = new TableAdapterField(FieldsName.IncidenciaTributaria, FieldsDescription.IncidenciaTributaria, DbType.Int32);
        TableAdapterField _ApropriacaoCredito = new TableAdapterField(FieldsName.ApropriacaoCredito, FieldsDescription.ApropriacaoCredito, DbType.Int32);
        TableAdapterField _TipoContribuicao = new TableAdapterField(FieldsName.TipoContribuicao, FieldsDescription.TipoContribuicao, DbType.Int32);
        TableAdapterField _RegimeCumulativo = new TableAdapterField(FieldsName.RegimeCumulativo, FieldsDescription.RegimeCumulativo, DbType.Int32);
        TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// Starts as an empty list so the save handler's ForEach never runs on null; with no
        /// children, SaveLines receives an empty list.
        /// </summary>
        public List<PisCofins0111> Registros0111 { get; set; } = new List<PisCofins0111>();

        public PisCofins0110() : base(Definition.TableName)
        {
            // Add and update share one handler, so the children are rewritten on both paths.
            OnAfterAdd += PisCofins0110_DepoisDeAdicionar;
            OnAfterUpdate += PisCofins0110_DepoisDeAdicionar;
            OnAfterRemove += PisCofinsM500_OnAfterRemove;
        }


        /// <summary>
        /// Chains to this() so the copy subscribes to the same events before CopyBy fills its
        /// fields.
        /// </summary>
        public PisCofins0110(PisCofins0110 pisCofins0110) : this()
        {
            CopyBy(pisCofins0110);
        }


        /// <summary>
        /// Stamping comes before SaveLines so each child is saved with the parent's current Id.
        /// That Id is read after the add or update, not at the time the child was attached.
        /// </summary>
        void PisCofins0110_DepoisDeAdicionar(object sender, TableAdapterEventArgs e)
        {
            Registros0111.ForEach(m => m.PisCofins0110Id = Id);
            SaveLines<PisCofins0111>(Registros0111);
        }

        /// <summary>
        /// Reloading replaces Registros0111 with what the database holds for this Id. Children that
        /// exist only in memory are dropped and never marked; only the stored ones are set to
        /// Removed and then saved.
        /// </summary>
        void PisCofinsM500_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CarregarRegistros0111();
            Registros0111.SetState(eState.Removed);

            SaveLines<PisCofins0111>(Registros0111);
        }

        /// <summary>
        /// Looks up the children by PisCofins0111.FieldsName.PisCofins0110Id, the same column the
        /// save handler fills. The list object is replaced rather than merged into.
        /// </summary>
        public void CarregarRegistros0111()
        {
            Registros0111 = DBTaxOne.GetAll<PisCofins0111>(new KeyValuePair<string, object>(PisCofins0111.FieldsName.PisCofins0110Id, Id));
        }


        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int EntidadeId
        {
            get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

        public int PisCofinsSettingId
        {
            get => _PisCofinsSettingId.GetInt32();
            set => _PisCofinsSettingId.Value = value;
        }

        public int IncidenciaTributaria
        {
            get => _IncidenciaTributaria.GetInt32();
            set => _IncidenciaTributaria.Value = value;
        }

        public int ApropriacaoCredito
        {
            get => _ApropriacaoCredito.GetInt32();
            set => _ApropriacaoCredito.Value = value;
        }

        public int TipoContribuicao
        {
            get => _TipoContribuicao.GetInt32();
            set => _TipoContribuicao.Value = value;
        }

        public int RegimeCumulativo
        {
            get => _RegimeCumulativo.GetInt32();
            set => _RegimeCumulativo.Value = value;
        }


        public bool GeradoAutomatico
        {
            get => _GeradoAutomatico.GetBool();
            set => _GeradoAutomatico.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "PisCofins0110";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string IncidenciaTributaria = "IncidenciaTributaria";
            public static readonly string ApropriacaoCredito = "ApropriacaoCredito";
            public static readonly string TipoContribuicao = "TipoContribuicao";
            public static readonly string RegimeCumulativo = "RegimeCumulativo";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// These descriptions are passed as the second argument of each TableAdapterField,
        /// separately from the column names in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string IncidenciaTributaria = "Incidência Tributária";
            public static readonly string ApropriacaoCredito = "Apropriação Crédito";
            public static readonly string TipoContribuicao = "Tipo Contribuição";
            public static readonly string RegimeCumulativo = "Regime Cumulativo";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }
    }
}
