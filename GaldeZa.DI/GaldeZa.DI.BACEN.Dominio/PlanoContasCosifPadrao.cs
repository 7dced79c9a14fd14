/*
 * Maps one row of the PlanoContasCosifPadrao table and owns its VinculoPlanoContas links. The
 * constructor subscribes four handlers to the base events. After add or update, every link in
 * VinculosContas is stamped with this row's Id, passed to SaveLines and marked Unchanged. After
 * remove, Remove is called on each link, and after select the list is reloaded by the
 * PlanoContasCosifPadraoId column. ObterColunasExcel returns a column-to-label map for the four
 * account columns.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class PlanoContasCosifPadrao : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _PlanoContasCosifPeriodoId = new TableAdapterField(FieldsName.PlanoContasCosifPeriodoId,
            FieldsDescription.PlanoContasCosifPeriodo, DbType.Int32);

        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil,
            FieldsDescription.ContaContabil, 20);

        private TableAdapterField _DescricaoContaContabil = new TableAdapterField(FieldsName.DescricaoContaContabil,
            FieldsDescription.DescricaoContaContabil, 100);

        private TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel,
            FieldsDescription.Nivel, 255);

        private TableAdapterField _ContaPai = new TableAdapterField(FieldsName.ContaPai,
            FieldsDescription.ContaPai, 20);

        /// <summary>
        /// Starts as an empty list, so on a fresh instance the remove handler has nothing to delete
        /// until links are added or PreencherVinculos has run.
        /// </summary>
        public List<VinculoPlanoContas> VinculosContas { get; set; } = new List<VinculoPlanoContas>();

        public PlanoContasCosifPadrao() : base(Definition.TableName)
        {
            OnAfterAdd += PlanoContasCosifPadrao_OnAfterAdd;
            OnAfterUpdate += PlanoContasCosifPadrao_OnAfterUpdate;
            OnAfterRemove += PlanoContasCosifPadrao_OnAfterRemove;
            OnAfterSelect += PlanoContasCosifPadrao_OnAfterSelect;
        }

        /// <summary>
        /// Chains to this() so the four handlers are attached before CopyBy runs.
        /// </summary>
        public PlanoContasCosifPadrao(PlanoContasCosifPadrao planoConstasCosif) : this()
        {
            CopyBy(planoConstasCosif);
        }

        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int PlanoContasCosifPeriodoId { get => _PlanoContasCosifPeriodoId.GetInt32(); set => _PlanoContasCosifPeriodoId.Value = value; }
        public string ContaContabil { get => _ContaContabil.GetString(); set => _ContaContabil.Value = value; }
        public string DescricaoContaContabil { get => _DescricaoContaContabil.GetString(); set => _DescricaoContaContabil.Value = value; }
        public string Nivel { get => _Nivel.GetString(); set => _Nivel.Value = value; }
        public string ContaPai { get => _ContaPai.GetString(); set => _ContaPai.Value = value; }

        private void PlanoContasCosifPadrao_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // The parent's Id is copied onto every link before SaveLines, so links built in memory
            // ahead of the parent are saved under the Id this row holds when the handler runs.
            VinculosContas.ForEach(x => x.PlanoContasCosifPadraoId = Id);
            SaveLines(VinculosContas);
            // Each link is set to eState.Unchanged once SaveLines returns; the update handler
            // below repeats the same three steps.
            VinculosContas.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        private void PlanoContasCosifPadrao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Acts only on links currently held in VinculosContas; database rows never loaded into
            // the list are not touched here.
            VinculosContas.ForEach(x => x.Remove());
        }

        private void PlanoContasCosifPadrao_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Replacing the list on every select discards links that were added in memory but not
            // yet saved.
            PreencherVinculos();
        }

        private void PlanoContasCosifPadrao_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            VinculosContas.ForEach(x => x.PlanoContasCosifPadraoId = Id);
            SaveLines(VinculosContas);
            VinculosContas.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Builds a new list of every VinculoPlanoContas whose PlanoContasCosifPadraoId column
        /// equals this Id and assigns it to VinculosContas.
        /// </summary>
        public void PreencherVinculos() =>
            VinculosContas = DBGaldeZa.GetAll<VinculoPlanoContas>(Id, VinculoPlanoContas.FieldsName.PlanoContasCosifPadraoId).ToList();

        /// <summary>
        /// Returns a new map from column name to label for ContaContabil, DescricaoContaContabil,
        /// Nivel and ContaPai, leaving out Id and PlanoContasCosifPeriodoId. The four keys are
        /// distinct, so the initializer never hits a duplicate key.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.ContaContabil, FieldsDescription.ContaContabil },
                { FieldsName.DescricaoContaContabil, FieldsDescription.DescricaoContaContabil },
                { FieldsName.Nivel, FieldsDescription.Nivel },
                { FieldsName.ContaPai, FieldsDescription.ContaPai }
            };
        }

        public new struct Definition
        {
            public static readonly string TableName = "PlanoContasCosifPadrao";
        }

        public new struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PlanoContasCosifPeriodoId = "PlanoContasCosifPeriodoId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string DescricaoContaContabil = "DescricaoContaContabil";
            public static readonly string Nivel = "Nivel";
            public static readonly string ContaPai = "ContaPai";
        }

        /// <summary>
        /// The entry named PlanoContasCosifPeriodo labels the PlanoContasCosifPeriodoId column; no
        /// entry is named PlanoContasCosifPeriodoId.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PlanoContasCosifPeriodo = "Nº Periodo";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string DescricaoContaContabil = "Descrição Conta Contábil";
            public static readonly string Nivel = "Nível";
            public static readonly string ContaPai = "Conta Pai";
        }
    }
}
