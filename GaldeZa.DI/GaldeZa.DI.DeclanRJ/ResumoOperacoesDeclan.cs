/*
 * Represents one row of an operations summary as typed columns, each backed by a
 * TableAdapterField, and keeps a list of DistribuicaoDeclan child lines in step with that row.
 * LoadDistribuicoes fills DistribuicoesVA with children whose ResumoOperacoesID equals this ID.
 * The constructor hooks the base adapter's after-add, after-update and after-remove events, so
 * saving the parent writes the live children with the current ID and removing the parent removes
 * them. The merchandise and service totals are worked out on each read from three stored parts
 * each. Reload passes the whole object to a repository. The FieldsName and FieldsDescription
 * structs supply the keys and labels every field is built with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GaldeZa.DI.DeclanRJ
{
    /// <summary>
    /// Row object over the base TableAdapter. All persisted state lives in the private m_ fields,
    /// and the public properties only convert to and from each field's Value. Adding a column
    /// therefore needs four pieces that must agree: a FieldsName entry, a FieldsDescription entry,
    /// an m_ field built from both, and a property wrapping that field.
    /// </summary>
    public class ResumoOperacoesDeclan : TableAdapter
    {
        #region Propriedades

        /// <summary>
        /// Child lines of this summary. The field starts null and is filled only by
        /// LoadDistribuicoes or by outside assignment. The save and remove handlers enumerate it
        /// with no null check, so it must hold a list, possibly empty, before the adapter raises
        /// add, update or remove. Lines marked Removed stay in the list and still reach SaveLines.
        /// </summary>
        public List<DistribuicaoDeclan> DistribuicoesVA;

        #endregion

        #region Construtores

        /// <summary>
        /// The base adapter receives the literal ResumoOperacoesDeclan and false, whose meaning is
        /// defined by TableAdapter. C# runs instance field initializers before the base constructor
        /// call, so every m_ TableAdapterField below already exists when TableAdapter's constructor
        /// body runs.
        /// </summary>
        public ResumoOperacoesDeclan() : base("ResumoOperacoesDeclan", false)
        {
            // Updates and adds share one handler, so in this class edits to DistribuicoesVA are
            // persisted only as a side effect of a parent add or update, never on their own.
            OnAfterUpdate += ResumoOperacoesDeclan_OnAfterSave;
            // Hooking the add event as well matters for a new summary. The handler reads ID after
            // the add has finished, so the children get the ID the parent holds at that point
            // rather than any value they carried before.
            OnAfterAdd += ResumoOperacoesDeclan_OnAfterSave;
            // Removal cascades through the list: after the parent is removed, each child in
            // DistribuicoesVA gets its own Remove call.
            OnAfterRemove += ResumoOperacoesDeclan_OnAfterRemove;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Replaces DistribuicoesVA with a new list from DBGaldeZa.GetAll, filtered so the child
        /// column ResumoOperacoesID equals this ID. Any earlier list is discarded rather than
        /// merged, including unsaved edits and lines already marked Removed. Call it only after ID
        /// holds the stored key, because the filter uses whatever ID returns at call time.
        /// </summary>
        public void LoadDistribuicoes()
        {
            // The filter is a single name/value pair. Its key comes from
            // DistribuicaoDeclan.FieldsName, so it matches the child class's own column key, and
            // its dynamic value is the int read from ID at this moment.
            DistribuicoesVA = DBGaldeZa.GetAll<DistribuicaoDeclan>(new KeyValuePair<string, dynamic>(DistribuicaoDeclan.FieldsName.ResumoOperacoesID, ID));
        }

        #endregion

        #region Eventos        

        /// <summary>
        /// Runs after the parent row is removed. It calls Remove on each entry in DistribuicoesVA,
        /// including entries already marked Removed, and leaves the list itself in place. If
        /// DistribuicoesVA is null when the event fires, the ForEach call throws
        /// NullReferenceException.
        /// </summary>
        private void ResumoOperacoesDeclan_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // List.ForEach visits entries in list order. An exception from one child's Remove ends
            // the loop, so the children after it are not removed.
            DistribuicoesVA.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs after both an add and an update. It marks the parent as saved, stamps each child
        /// that is not Removed with the modify state and the parent's current ID, then passes the
        /// whole list to SaveLines. Example: children A (unchanged), B (edited) and C (Removed)
        /// with ID 42. A and B both get ResumoOperacoesID 42 and the modify state, C keeps Removed,
        /// and all three reach SaveLines.
        /// </summary>
        private void ResumoOperacoesDeclan_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // The parent is set to Unmodified before the children are touched. While SaveLines
            // runs, this row already reads as saved; moving this line after SaveLines would change
            // the state the parent shows during the child save.
            StateRecord = eState.Unmodified;

            // Removed lines are filtered out so that SetModifyState does not overwrite their
            // Removed state. ToList is needed because ForEach is a List method, and it also fixes
            // the set of filtered entries before the lambda changes their states.
            DistribuicoesVA.Where(c => c.StateRecord != eState.Removed).ToList().ForEach(c =>
            {
                // Every live child is put in the modify state, even one with no edits of its own.
                // None of them goes into SaveLines as Unmodified, even when its only change is the
                // ID assigned on the next line.
                c.SetModifyState();
                // Copies the parent key into each live child. Because this runs in the
                // after-event, it uses the ID the parent holds once the add or update has
                // completed.
                c.ResumoOperacoesID = ID;
            });

            // The full list goes to SaveLines, Removed entries included. What SaveLines does for
            // each state is defined by TableAdapter.
            SaveLines(DistribuicoesVA);
        }

        #endregion
        #region Accessors

        #region ID

        /// <summary>
        /// Key column, and the only field here built with the extra arguments 11, 0, true, true;
        /// their meaning is set by TableAdapterField. LoadDistribuicoes filters child lines on this
        /// value, and the save handler copies it into each live child.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Reads through GetInt32 and writes by boxing the int into Value. LoadDistribuicoes and
        /// the save handler both read it at call time, so it must hold the stored key before either
        /// runs.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        #endregion
        #region EscrituracaoID

        /// <summary>
        /// Integer column declared with only name, description and DbType.Int32, unlike m_ID.
        /// Nothing in this class uses it apart from its property, so its value comes from callers
        /// or from what Reload's repository writes.
        /// </summary>
        private TableAdapterField m_EscrituracaoID = new TableAdapterField(FieldsName.EscrituracaoID, FieldsDescription.EscrituracaoID, DbType.Int32);
        /// <summary>
        /// As with every accessor in this class, get converts the stored object and set replaces
        /// it. The TableAdapterField holds the only copy of the data, and the property keeps no
        /// separate cache.
        /// </summary>
        public int EscrituracaoID
        {
            get { return m_EscrituracaoID.GetInt32(); }
            set { m_EscrituracaoID.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaEntradaEstado

        /// <summary>
        /// First of six stored merchandise amounts, split by Entrada and Saida and by Estado,
        /// OutrosEstados and Exterior. Each is a decimal column read through GetDecimal; what it
        /// returns for an empty value is defined by TableAdapterField.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaEntradaEstado = new TableAdapterField(FieldsName.ResumoMercadoriaEntradaEstado, FieldsDescription.ResumoMercadoriaEntradaEstado, DbType.Decimal);
        /// <summary>
        /// One of the three addends of ResumoMercadoriaEntradaTotal, so setting it changes that
        /// total on the next read, with no extra step.
        /// </summary>
        public decimal ResumoMercadoriaEntradaEstado
        {
            get { return m_ResumoMercadoriaEntradaEstado.GetDecimal(); }
            set { m_ResumoMercadoriaEntradaEstado.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaSaidaEstado

        /// <summary>
        /// Stored decimal that feeds ResumoMercadoriaSaidaTotal together with the OutrosEstados and
        /// Exterior exit amounts.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaSaidaEstado = new TableAdapterField(FieldsName.ResumoMercadoriaSaidaEstado, FieldsDescription.ResumoMercadoriaSaidaEstado, DbType.Decimal);
        /// <summary>
        /// Its label in FieldsDescription, Saida Estado, is the same text used for
        /// ResumoServicoSaidaEstado. Any screen or message keyed on the description cannot tell the
        /// two apart.
        /// </summary>
        public decimal ResumoMercadoriaSaidaEstado
        {
            get { return m_ResumoMercadoriaSaidaEstado.GetDecimal(); }
            set { m_ResumoMercadoriaSaidaEstado.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaEntradaOutrosEstados

        /// <summary>
        /// Second addend of ResumoMercadoriaEntradaTotal; it is stored in its own column and read
        /// back through GetDecimal.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaEntradaOutrosEstados = new TableAdapterField(FieldsName.ResumoMercadoriaEntradaOutrosEstados, FieldsDescription.ResumoMercadoriaEntradaOutrosEstados, DbType.Decimal);
        public decimal ResumoMercadoriaEntradaOutrosEstados
        {
            get { return m_ResumoMercadoriaEntradaOutrosEstados.GetDecimal(); }
            set { m_ResumoMercadoriaEntradaOutrosEstados.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaSaidaOutrosEstados

        /// <summary>
        /// Second addend of ResumoMercadoriaSaidaTotal; it is stored independently of the entry
        /// amount with the same suffix, and nothing here compares the two.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaSaidaOutrosEstados = new TableAdapterField(FieldsName.ResumoMercadoriaSaidaOutrosEstados, FieldsDescription.ResumoMercadoriaSaidaOutrosEstados, DbType.Decimal);
        public decimal ResumoMercadoriaSaidaOutrosEstados
        {
            get { return m_ResumoMercadoriaSaidaOutrosEstados.GetDecimal(); }
            set { m_ResumoMercadoriaSaidaOutrosEstados.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaEntradaExterior

        /// <summary>
        /// Third addend of ResumoMercadoriaEntradaTotal; a value left unset contributes whatever
        /// GetDecimal yields for an empty field.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaEntradaExterior = new TableAdapterField(FieldsName.ResumoMercadoriaEntradaExterior, FieldsDescription.ResumoMercadoriaEntradaExterior, DbType.Decimal);
        public decimal ResumoMercadoriaEntradaExterior
        {
            get { return m_ResumoMercadoriaEntradaExterior.GetDecimal(); }
            set { m_ResumoMercadoriaEntradaExterior.Value = value; }
        }

        #endregion
        #region ResumoMercadoriaSaidaExterior

        /// <summary>
        /// Third addend of ResumoMercadoriaSaidaTotal. With the five fields above, it completes the
        /// six stored merchandise amounts.
        /// </summary>
        private TableAdapterField m_ResumoMercadoriaSaidaExterior = new TableAdapterField(FieldsName.ResumoMercadoriaSaidaExterior, FieldsDescription.ResumoMercadoriaSaidaExterior, DbType.Decimal);
        public decimal ResumoMercadoriaSaidaExterior
        {
            get { return m_ResumoMercadoriaSaidaExterior.GetDecimal(); }
            set { m_ResumoMercadoriaSaidaExterior.Value = value; }
        }
        #endregion
        #region ResumoServicoEntradaEstado

        /// <summary>
        /// The service amounts mirror the merchandise ones: six stored decimals split the same way
        /// and summed by ResumoServicoEntradaTotal and ResumoServicoSaidaTotal. Their labels are
        /// identical to the merchandise labels, so only FieldsName separates, for example,
        /// ResumoServicoEntradaEstado from ResumoMercadoriaEntradaEstado.
        /// </summary>
        private TableAdapterField m_ResumoServicoEntradaEstado = new TableAdapterField(FieldsName.ResumoServicoEntradaEstado, FieldsDescription.ResumoServicoEntradaEstado, DbType.Decimal);
        public decimal ResumoServicoEntradaEstado
        {
            get { return m_ResumoServicoEntradaEstado.GetDecimal(); }
            set { m_ResumoServicoEntradaEstado.Value = value; }
        }

        #endregion
        #region ResumoServicoSaidaEstado

        /// <summary>
        /// First addend of ResumoServicoSaidaTotal, stored as a decimal column.
        /// </summary>
        private TableAdapterField m_ResumoServicoSaidaEstado = new TableAdapterField(FieldsName.ResumoServicoSaidaEstado, FieldsDescription.ResumoServicoSaidaEstado, DbType.Decimal);
        public decimal ResumoServicoSaidaEstado
        {
            get { return m_ResumoServicoSaidaEstado.GetDecimal(); }
            set { m_ResumoServicoSaidaEstado.Value = value; }
        }

        #endregion
        #region ResumoServicoEntradaOutrosEstados

        /// <summary>
        /// Second addend of ResumoServicoEntradaTotal.
        /// </summary>
        private TableAdapterField m_ResumoServicoEntradaOutrosEstados = new TableAdapterField(FieldsName.ResumoServicoEntradaOutrosEstados, FieldsDescription.ResumoServicoEntradaOutrosEstados, DbType.Decimal);
        public decimal ResumoServicoEntradaOutrosEstados
        {
            get { return m_ResumoServicoEntradaOutrosEstados.GetDecimal(); }
            set { m_ResumoServicoEntradaOutrosEstados.Value = value; }
        }

        #endregion
        #region ResumoServicoSaidaOutrosEstados

        /// <summary>
        /// Second addend of ResumoServicoSaidaTotal.
        /// </summary>
        private TableAdapterField m_ResumoServicoSaidaOutrosEstados = new TableAdapterField(FieldsName.ResumoServicoSaidaOutrosEstados, FieldsDescription.ResumoServicoSaidaOutrosEstados, DbType.Decimal);
        public decimal ResumoServicoSaidaOutrosEstados
        {
            get { return m_ResumoServicoSaidaOutrosEstados.GetDecimal(); }
            set { m_ResumoServicoSaidaOutrosEstados.Value = value; }
        }

        #endregion
        #region ResumoServicoEntradaExterior

        /// <summary>
        /// Third addend of ResumoServicoEntradaTotal.
        /// </summary>
        private TableAdapterField m_ResumoServicoEntradaExterior = new TableAdapterField(FieldsName.ResumoServicoEntradaExterior, FieldsDescription.ResumoServicoEntradaExterior, DbType.Decimal);
        public decimal ResumoServicoEntradaExterior
        {
            get { return m_ResumoServicoEntradaExterior.GetDecimal(); }
            set { m_ResumoServicoEntradaExterior.Value = value; }
        }

        #endregion
        #region ResumoServicoSaidaExterior

        /// <summary>
        /// Third addend of ResumoServicoSaidaTotal, and the last of the six stored service amounts.
        /// </summary>
        private TableAdapterField m_ResumoServicoSaidaExterior = new TableAdapterField(FieldsName.ResumoServicoSaidaExterior, FieldsDescription.ResumoServicoSaidaExterior, DbType.Decimal);
        public decimal ResumoServicoSaidaExterior
        {
            get { return m_ResumoServicoSaidaExterior.GetDecimal(); }
            set { m_ResumoServicoSaidaExterior.Value = value; }
        }
        #endregion
        #region ResumoServicoEntradaTotal

        /// <summary>
        /// Computed on every read and not backed by a TableAdapterField. It has no setter and no
        /// FieldsName entry, so to change it you change one of its three parts. Example: Estado
        /// 1000.00, OutrosEstados 250.50 and Exterior 0 give 1250.50.
        /// </summary>
        public decimal ResumoServicoEntradaTotal
        {
            // Decimal addition keeps the parts' scale exactly, with no binary rounding. The sum
            // throws OverflowException only beyond decimal's range of about 7.9e28.
            get { return ResumoServicoEntradaEstado + ResumoServicoEntradaOutrosEstados + ResumoServicoEntradaExterior; }            
        }

        #endregion
        #region ResumoServicoSaidaTotal

        /// <summary>
        /// Same pattern for service exits. For example, 300 + 0 + 45.10 gives 345.10, recomputed
        /// each time the property is read, so it never lags behind its parts.
        /// </summary>
        public decimal ResumoServicoSaidaTotal
        {
            get { return ResumoServicoSaidaEstado + ResumoServicoSaidaOutrosEstados + ResumoServicoSaidaExterior; }            
        }

        #endregion
        #region ResumoMercadoriaEntradaTotal

        /// <summary>
        /// Merchandise entry total from the three stored entry amounts. It has no field of its own,
        /// so nothing about it is held between reads.
        /// </summary>
        public decimal ResumoMercadoriaEntradaTotal
        {
            get { return ResumoMercadoriaEntradaEstado + ResumoMercadoriaEntradaOutrosEstados + ResumoMercadoriaEntradaExterior; }            
        }

        #endregion
        #region ResumoMercadoriaSaidaTotal

        /// <summary>
        /// Merchandise exit total. Like the other three totals it has only a getter, so assigning
        /// to it does not compile.
        /// </summary>
        public decimal ResumoMercadoriaSaidaTotal
        {
            get { return ResumoMercadoriaSaidaEstado + ResumoMercadoriaSaidaOutrosEstados + ResumoMercadoriaSaidaExterior; }
        }

        #endregion
        #region EntradaOpRelativasAtivoImobilizado

        /// <summary>
        /// The Entrada adjustment amounts start here: five decimal columns, each a plain stored
        /// value with no derived logic in this class. This one shares its label text with
        /// SaidaOpRelativasAtivoImobilizado.
        /// </summary>
        private TableAdapterField m_EntradaOpRelativasAtivoImobilizado = new TableAdapterField(FieldsName.EntradaOpRelativasAtivoImobilizado, FieldsDescription.EntradaOpRelativasAtivoImobilizado, DbType.Decimal);
        public decimal EntradaOpRelativasAtivoImobilizado
        {
            get { return m_EntradaOpRelativasAtivoImobilizado.GetDecimal(); }
            set { m_EntradaOpRelativasAtivoImobilizado.Value = value; }
        }

        #endregion
        #region EntradaOpRelativasUsoConsumo

        /// <summary>
        /// Shares its label, Operações Relativas ao Uso ou Consumo, with
        /// SaidaOpRelativasUsoConsumo; identify it by its FieldsName key.
        /// </summary>
        private TableAdapterField m_EntradaOpRelativasUsoConsumo = new TableAdapterField(FieldsName.EntradaOpRelativasUsoConsumo, FieldsDescription.EntradaOpRelativasUsoConsumo, DbType.Decimal);
        public decimal EntradaOpRelativasUsoConsumo
        {
            get { return m_EntradaOpRelativasUsoConsumo.GetDecimal(); }
            set { m_EntradaOpRelativasUsoConsumo.Value = value; }
        }

        #endregion
        #region EntradaIPIEntradaMateriaPrima

        /// <summary>
        /// Has no matching column on the Saida side. That group instead has two IPI columns,
        /// SaidaIPINaoIntegraBaseICMS and SaidaIPIIntegraBaseICMS.
        /// </summary>
        private TableAdapterField m_EntradaIPIEntradaMateriaPrima = new TableAdapterField(FieldsName.EntradaIPIEntradaMateriaPrima, FieldsDescription.EntradaIPIEntradaMateriaPrima, DbType.Decimal);
        public decimal EntradaIPIEntradaMateriaPrima
        {
            get { return m_EntradaIPIEntradaMateriaPrima.GetDecimal(); }
            set { m_EntradaIPIEntradaMateriaPrima.Value = value; }
        }

        #endregion
        #region EntradaOpqueNaoSaoFGdoICMS

        /// <summary>
        /// Its long label is word for word the one used for SaidaOpqueNaoSaoFGdoICMS, so only the
        /// column key tells the two apart.
        /// </summary>
        private TableAdapterField m_EntradaOpqueNaoSaoFGdoICMS = new TableAdapterField(FieldsName.EntradaOpqueNaoSaoFGdoICMS, FieldsDescription.EntradaOpqueNaoSaoFGdoICMS, DbType.Decimal);
        public decimal EntradaOpqueNaoSaoFGdoICMS
        {
            get { return m_EntradaOpqueNaoSaoFGdoICMS.GetDecimal(); }
            set { m_EntradaOpqueNaoSaoFGdoICMS.Value = value; }
        }

        #endregion
        #region EntradaICMSRetidoSubstTributaria

        /// <summary>
        /// Last of the five Entrada adjustments. It shares its label text with
        /// SaidaICMSRetidoSubstTributaria.
        /// </summary>
        private TableAdapterField m_EntradaICMSRetidoSubstTributaria = new TableAdapterField(FieldsName.EntradaICMSRetidoSubstTributaria, FieldsDescription.EntradaICMSRetidoSubstTributaria, DbType.Decimal);
        public decimal EntradaICMSRetidoSubstTributaria
        {
            get { return m_EntradaICMSRetidoSubstTributaria.GetDecimal(); }
            set { m_EntradaICMSRetidoSubstTributaria.Value = value; }
        }

        #endregion
        #region SaidaOpRelativasAtivoImobilizado

        /// <summary>
        /// The Saida adjustment amounts: six decimal columns, one more than the Entrada group
        /// because the IPI amount is split into two columns.
        /// </summary>
        private TableAdapterField m_SaidaOpRelativasAtivoImobilizado = new TableAdapterField(FieldsName.SaidaOpRelativasAtivoImobilizado, FieldsDescription.SaidaOpRelativasAtivoImobilizado, DbType.Decimal);
        public decimal SaidaOpRelativasAtivoImobilizado
        {
            get { return m_SaidaOpRelativasAtivoImobilizado.GetDecimal(); }
            set { m_SaidaOpRelativasAtivoImobilizado.Value = value; }
        }

        #endregion
        #region SaidaOpRelativasUsoConsumo

        /// <summary>
        /// Counterpart of EntradaOpRelativasUsoConsumo with the same label. The two are stored
        /// separately, and nothing here nets one against the other.
        /// </summary>
        private TableAdapterField m_SaidaOpRelativasUsoConsumo = new TableAdapterField(FieldsName.SaidaOpRelativasUsoConsumo, FieldsDescription.SaidaOpRelativasUsoConsumo, DbType.Decimal);
        public decimal SaidaOpRelativasUsoConsumo
        {
            get { return m_SaidaOpRelativasUsoConsumo.GetDecimal(); }
            set { m_SaidaOpRelativasUsoConsumo.Value = value; }
        }

        #endregion
        #region SaidaIPINaoIntegraBaseICMS

        /// <summary>
        /// Paired with SaidaIPIIntegraBaseICMS. They are independent columns, and no code in this
        /// class sums or cross-checks them.
        /// </summary>
        private TableAdapterField m_SaidaIPINaoIntegraBaseICMS = new TableAdapterField(FieldsName.SaidaIPINaoIntegraBaseICMS, FieldsDescription.SaidaIPINaoIntegraBaseICMS, DbType.Decimal);
        public decimal SaidaIPINaoIntegraBaseICMS
        {
            get { return m_SaidaIPINaoIntegraBaseICMS.GetDecimal(); }
            set { m_SaidaIPINaoIntegraBaseICMS.Value = value; }
        }

        #endregion
        #region SaidaIPIIntegraBaseICMS

        /// <summary>
        /// Second of the two IPI exit columns, read with GetDecimal like the rest of the group.
        /// </summary>
        private TableAdapterField m_SaidaIPIIntegraBaseICMS = new TableAdapterField(FieldsName.SaidaIPIIntegraBaseICMS, FieldsDescription.SaidaIPIIntegraBaseICMS, DbType.Decimal);
        public decimal SaidaIPIIntegraBaseICMS
        {
            get { return m_SaidaIPIIntegraBaseICMS.GetDecimal(); }
            set { m_SaidaIPIIntegraBaseICMS.Value = value; }
        }

        #endregion
        #region SaidaOpqueNaoSaoFGdoICMS

        /// <summary>
        /// Shares its long label with EntradaOpqueNaoSaoFGdoICMS.
        /// </summary>
        private TableAdapterField m_SaidaOpqueNaoSaoFGdoICMS = new TableAdapterField(FieldsName.SaidaOpqueNaoSaoFGdoICMS, FieldsDescription.SaidaOpqueNaoSaoFGdoICMS, DbType.Decimal);
        public decimal SaidaOpqueNaoSaoFGdoICMS
        {
            get { return m_SaidaOpqueNaoSaoFGdoICMS.GetDecimal(); }
            set { m_SaidaOpqueNaoSaoFGdoICMS.Value = value; }
        }

        #endregion
        #region SaidaICMSRetidoSubstTributaria

        /// <summary>
        /// Last Saida adjustment; it shares its label with EntradaICMSRetidoSubstTributaria.
        /// </summary>
        private TableAdapterField m_SaidaICMSRetidoSubstTributaria = new TableAdapterField(FieldsName.SaidaICMSRetidoSubstTributaria, FieldsDescription.SaidaICMSRetidoSubstTributaria, DbType.Decimal);
        public decimal SaidaICMSRetidoSubstTributaria
        {
            get { return m_SaidaICMSRetidoSubstTributaria.GetDecimal(); }
            set { m_SaidaICMSRetidoSubstTributaria.Value = value; }
        }

        #endregion
        #region EstoqueInicial

        /// <summary>
        /// EstoqueInicial and EstoqueFinal are stored decimals. Reload takes int parameters named
        /// inventarioInicial and inventarioFinal, but what the repository writes into these fields
        /// is decided there, not here.
        /// </summary>
        private TableAdapterField m_EstoqueInicial = new TableAdapterField(FieldsName.EstoqueInicial, FieldsDescription.EstoqueInicial, DbType.Decimal);
        public decimal EstoqueInicial
        {
            get { return m_EstoqueInicial.GetDecimal(); }
            set { m_EstoqueInicial.Value = value; }
        }

        #endregion
        #region EstoqueFinal

        /// <summary>
        /// Separate column from EstoqueInicial. No property derives a difference or movement from
        /// the pair.
        /// </summary>
        private TableAdapterField m_EstoqueFinal = new TableAdapterField(FieldsName.EstoqueFinal, FieldsDescription.EstoqueFinal, DbType.Decimal);
        public decimal EstoqueFinal
        {
            get { return m_EstoqueFinal.GetDecimal(); }
            set { m_EstoqueFinal.Value = value; }
        }

        #endregion
        #region ImportacaoDestinadaIndustOuComerc

        /// <summary>
        /// Standalone decimal column with no partner or derived total in this class.
        /// </summary>
        private TableAdapterField m_ImportacaoDestinadaIndustOuComerc = new TableAdapterField(FieldsName.ImportacaoDestinadaIndustOuComerc, FieldsDescription.ImportacaoDestinadaIndustOuComerc, DbType.Decimal);
        public decimal ImportacaoDestinadaIndustOuComerc
        {
            get { return m_ImportacaoDestinadaIndustOuComerc.GetDecimal(); }
            set { m_ImportacaoDestinadaIndustOuComerc.Value = value; }
        }

        #endregion

        #region ApresentouMovimentosDeOperacoesOuPrestacoes

        /// <summary>
        /// The boolean flags begin here. Each is a DbType.Boolean column read with GetBool, and
        /// their keys sit in FieldsName under the selection-box comment.
        /// </summary>
        private TableAdapterField m_ApresentouMovimentosDeOperacoesOuPrestacoes = new TableAdapterField(FieldsName.ApresentouMovimentosDeOperacoesOuPrestacoes, FieldsDescription.ApresentouMovimentosDeOperacoesOuPrestacoes, DbType.Boolean);
        public bool ApresentouMovimentosDeOperacoesOuPrestacoes
        {
            get { return m_ApresentouMovimentosDeOperacoesOuPrestacoes.GetBool(); }
            set { m_ApresentouMovimentosDeOperacoesOuPrestacoes.Value = value; }
        }

        #endregion
        #region PraticouOperacoesOuPrestacoesNaoRegistradas

        /// <summary>
        /// Stored flag. Its FieldsDescription entry is the longest label in the class, and the
        /// class places no length limit on descriptions.
        /// </summary>
        private TableAdapterField m_PraticouOperacoesOuPrestacoesNaoRegistradas = new TableAdapterField(FieldsName.PraticouOperacoesOuPrestacoesNaoRegistradas, FieldsDescription.PraticouOperacoesOuPrestacoesNaoRegistradas, DbType.Boolean);
        public bool PraticouOperacoesOuPrestacoesNaoRegistradas
        {
            get { return m_PraticouOperacoesOuPrestacoesNaoRegistradas.GetBool(); }
            set { m_PraticouOperacoesOuPrestacoesNaoRegistradas.Value = value; }
        }

        #endregion
        #region ExerceuAtividadeIndustriaComercio

        /// <summary>
        /// Stored flag read with GetBool; setting it boxes the bool into Value.
        /// </summary>
        private TableAdapterField m_ExerceuAtividadeIndustriaComercio = new TableAdapterField(FieldsName.ExerceuAtividadeIndustriaComercio, FieldsDescription.ExerceuAtividadeIndustriaComercio, DbType.Boolean);
        public bool ExerceuAtividadeIndustriaComercio
        {
            get { return m_ExerceuAtividadeIndustriaComercio.GetBool(); }
            set { m_ExerceuAtividadeIndustriaComercio.Value = value; }
        }

        #endregion
        #region ExerceuAtividadeGeracaoEnergiaEletrica

        /// <summary>
        /// Stored boolean column. Its meaning comes from its FieldsDescription label, which is the
        /// text shown for this key.
        /// </summary>
        private TableAdapterField m_ExerceuAtividadeGeracaoEnergiaEletrica = new TableAdapterField(FieldsName.ExerceuAtividadeGeracaoEnergiaEletrica, FieldsDescription.ExerceuAtividadeGeracaoEnergiaEletrica, DbType.Boolean);
        public bool ExerceuAtividadeGeracaoEnergiaEletrica
        {
            get { return m_ExerceuAtividadeGeracaoEnergiaEletrica.GetBool(); }
            set { m_ExerceuAtividadeGeracaoEnergiaEletrica.Value = value; }
        }

        #endregion
        #region ProdutoAgropecuario

        /// <summary>
        /// Stored flag; nothing in this class reads it to decide anything.
        /// </summary>
        private TableAdapterField m_ProdutoAgropecuario = new TableAdapterField(FieldsName.ProdutoAgropecuario, FieldsDescription.ProdutoAgropecuario, DbType.Boolean);
        public bool ProdutoAgropecuario
        {
            get { return m_ProdutoAgropecuario.GetBool(); }
            set { m_ProdutoAgropecuario.Value = value; }
        }

        #endregion
        #region ContribuintePossuiEstabelecimentoDispensado 

        /// <summary>
        /// Flag column. The property name carries a trailing space in the source before the brace,
        /// which has no effect on the key; the key comes from FieldsName.
        /// </summary>
        private TableAdapterField m_ContribuintePossuiEstabelecimentoDispensado = new TableAdapterField(FieldsName.ContribuintePossuiEstabelecimentoDispensado, FieldsDescription.ContribuintePossuiEstabelecimentoDispensado, DbType.Boolean);
        
        
        public bool ContribuintePossuiEstabelecimentoDispensado 
        {
            get { return m_ContribuintePossuiEstabelecimentoDispensado.GetBool(); }
            set { m_ContribuintePossuiEstabelecimentoDispensado.Value = value; }
        }

        #endregion
        #region ContribuinteAutoriazadoRecolherICMS  

        /// <summary>
        /// The key string ContribuinteAutoriazadoRecolherICMS must be used exactly as spelled in
        /// FieldsName, because that string is what the field is built with.
        /// </summary>
        private TableAdapterField m_ContribuinteAutoriazadoRecolherICMS  = new TableAdapterField(FieldsName.ContribuinteAutoriazadoRecolherICMS, FieldsDescription.ContribuinteAutoriazadoRecolherICMS, DbType.Boolean);


        public bool ContribuinteAutoriazadoRecolherICMS 
        {
            get { return m_ContribuinteAutoriazadoRecolherICMS.GetBool(); }
            set { m_ContribuinteAutoriazadoRecolherICMS.Value = value; }
        }

        #endregion
        #region EstabelecimentoPrincipal      
        
        /// <summary>
        /// EstabelecimentoPrincipal and EstabelecimentoUnico are separate columns. Nothing in this
        /// class keeps them consistent with each other, so any rule linking them has to be applied
        /// by callers.
        /// </summary>
        private TableAdapterField m_EstabelecimentoPrincipal = new TableAdapterField(FieldsName.EstabelecimentoPrincipal, FieldsDescription.EstabelecimentoPrincipal, DbType.Boolean);

        public bool EstabelecimentoPrincipal 
        {
            get { return m_EstabelecimentoPrincipal.GetBool(); }
            set { m_EstabelecimentoPrincipal.Value = value; }
        }

        #endregion
        #region EstabelecimentoUnico

        /// <summary>
        /// Second establishment flag, stored and read independently of EstabelecimentoPrincipal.
        /// </summary>
        private TableAdapterField m_EstabelecimentoUnico = new TableAdapterField(FieldsName.EstabelecimentoUnico, FieldsDescription.EstabelecimentoUnico, DbType.Boolean);       
       
        
        public bool EstabelecimentoUnico 
        {
            get { return m_EstabelecimentoUnico.GetBool(); }
            set { m_EstabelecimentoUnico.Value = value; }
        }

        #endregion
        #region EstabelecimentoSemReceita

        /// <summary>
        /// EstabelecimentoSemReceita and EmpresaSemReceita are independent flags. Setting one does
        /// not clear the monthly revenue columns below.
        /// </summary>
        private TableAdapterField m_EstabelecimentoSemReceita= new TableAdapterField(FieldsName.EstabelecimentoSemReceita, FieldsDescription.EstabelecimentoSemReceita, DbType.Boolean);       
        
        
        public bool EstabelecimentoSemReceita
        {
            get { return m_EstabelecimentoSemReceita.GetBool(); }
            set { m_EstabelecimentoSemReceita.Value = value; }
        }

        #endregion
        #region EmpresaSemReceita

        /// <summary>
        /// Company-level counterpart of EstabelecimentoSemReceita. Reload accepts an optional
        /// naoHouveReceitaNoAnoBaseParaEmpresa argument, and how the repository uses it is decided
        /// there.
        /// </summary>
        private TableAdapterField m_EmpresaSemReceita = new TableAdapterField(FieldsName.EmpresaSemReceita, FieldsDescription.EmpresaSemReceita, DbType.Boolean);

        public bool EmpresaSemReceita
        {
            get { return m_EmpresaSemReceita.GetBool(); }
            set { m_EmpresaSemReceita.Value = value; }
        }

        #endregion

        #region ReceitaBrutaEstabelecimentoJaneiro

        /// <summary>
        /// Twelve monthly ReceitaBruta decimals for the Estabelecimento, Janeiro through Dezembro,
        /// each in its own column. There is no yearly total property, so a caller that needs the
        /// sum adds the twelve itself.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoJaneiro = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoJaneiro, FieldsDescription.ReceitaBrutaEstabelecimentoJaneiro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoJaneiro
        {
            get { return m_ReceitaBrutaEstabelecimentoJaneiro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoJaneiro.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoFevereiro  

        /// <summary>
        /// February column of the Estabelecimento set, read with GetDecimal like the other months.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoFevereiro= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoFevereiro, FieldsDescription.ReceitaBrutaEstabelecimentoFevereiro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoFevereiro
        {
            get { return m_ReceitaBrutaEstabelecimentoFevereiro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoFevereiro.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoMarco  

        /// <summary>
        /// March column; its key uses the spelling Marco, and stored rows must match that key
        /// exactly.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoMarco = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoMarco, FieldsDescription.ReceitaBrutaEstabelecimentoMarco, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoMarco
        {
            get { return m_ReceitaBrutaEstabelecimentoMarco.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoMarco.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoAbril  

        /// <summary>
        /// April column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoAbril = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoAbril, FieldsDescription.ReceitaBrutaEstabelecimentoAbril, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoAbril
        {
            get { return m_ReceitaBrutaEstabelecimentoAbril.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoAbril.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoMaio  

        /// <summary>
        /// May column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoMaio= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoMaio, FieldsDescription.ReceitaBrutaEstabelecimentoMaio, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoMaio
        {
            get { return m_ReceitaBrutaEstabelecimentoMaio.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoMaio.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoJunho  

        /// <summary>
        /// June column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoJunho= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoJunho, FieldsDescription.ReceitaBrutaEstabelecimentoJunho, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoJunho
        {
            get { return m_ReceitaBrutaEstabelecimentoJunho.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoJunho.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoJulho  

        /// <summary>
        /// July column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoJulho = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoJulho, FieldsDescription.ReceitaBrutaEstabelecimentoJulho, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoJulho
        {
            get { return m_ReceitaBrutaEstabelecimentoJulho.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoJulho.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoAgosto  

        /// <summary>
        /// August column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoAgosto = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoAgosto, FieldsDescription.ReceitaBrutaEstabelecimentoAgosto, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoAgosto
        {
            get { return m_ReceitaBrutaEstabelecimentoAgosto.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoAgosto.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoSetembro  

        /// <summary>
        /// September column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoSetembro= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoSetembro, FieldsDescription.ReceitaBrutaEstabelecimentoSetembro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoSetembro
        {
            get { return m_ReceitaBrutaEstabelecimentoSetembro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoSetembro.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoOutubro  

        /// <summary>
        /// October column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoOutubro= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoOutubro, FieldsDescription.ReceitaBrutaEstabelecimentoOutubro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoOutubro
        {
            get { return m_ReceitaBrutaEstabelecimentoOutubro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoOutubro.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoNovembro  

        /// <summary>
        /// November column of the Estabelecimento revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoNovembro = new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoNovembro, FieldsDescription.ReceitaBrutaEstabelecimentoNovembro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoNovembro
        {
            get { return m_ReceitaBrutaEstabelecimentoNovembro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoNovembro.Value = value; }
        }

        #endregion
        #region ReceitaBrutaEstabelecimentoDezembro  

        /// <summary>
        /// December column, the last of the twelve Estabelecimento months.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEstabelecimentoDezembro= new TableAdapterField(FieldsName.ReceitaBrutaEstabelecimentoDezembro, FieldsDescription.ReceitaBrutaEstabelecimentoDezembro, DbType.Decimal);
        public decimal ReceitaBrutaEstabelecimentoDezembro
        {
            get { return m_ReceitaBrutaEstabelecimentoDezembro.GetDecimal(); }
            set { m_ReceitaBrutaEstabelecimentoDezembro.Value = value; }
        }

            
        #endregion

        #region ReceitaBrutaEmpresaJaneiro
        /// <summary>
        /// Company-level monthly revenue: another twelve separate decimal columns, parallel to the
        /// Estabelecimento set. Nothing here ties the two sets together or checks that the
        /// establishment figure stays within the company figure.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaJaneiro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaJaneiro, FieldsDescription.ReceitaBrutaEmpresaJaneiro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaJaneiro
        {
            get { return m_ReceitaBrutaEmpresaJaneiro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaJaneiro.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaFevereiro
        /// <summary>
        /// February column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaFevereiro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaFevereiro, FieldsDescription.ReceitaBrutaEmpresaFevereiro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaFevereiro
        {
            get { return m_ReceitaBrutaEmpresaFevereiro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaFevereiro.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaMarco
        /// <summary>
        /// March column of the Empresa revenue set, keyed as ReceitaBrutaEmpresaMarco.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaMarco = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaMarco, FieldsDescription.ReceitaBrutaEmpresaMarco, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaMarco
        {
            get { return m_ReceitaBrutaEmpresaMarco.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaMarco.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaAbril
        /// <summary>
        /// April column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaAbril = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaAbril, FieldsDescription.ReceitaBrutaEmpresaAbril, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaAbril
        {
            get { return m_ReceitaBrutaEmpresaAbril.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaAbril.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaMaio
        /// <summary>
        /// May column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaMaio = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaMaio, FieldsDescription.ReceitaBrutaEmpresaMaio, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaMaio
        {
            get { return m_ReceitaBrutaEmpresaMaio.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaMaio.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaJunho
        /// <summary>
        /// June column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaJunho = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaJunho, FieldsDescription.ReceitaBrutaEmpresaJunho, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaJunho
        {
            get { return m_ReceitaBrutaEmpresaJunho.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaJunho.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaJulho
        /// <summary>
        /// July column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaJulho = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaJulho, FieldsDescription.ReceitaBrutaEmpresaJulho, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaJulho
        {
            get { return m_ReceitaBrutaEmpresaJulho.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaJulho.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaAgosto
        /// <summary>
        /// August column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaAgosto = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaAgosto, FieldsDescription.ReceitaBrutaEmpresaAgosto, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaAgosto
        {
            get { return m_ReceitaBrutaEmpresaAgosto.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaAgosto.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaSetembro
        /// <summary>
        /// September column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaSetembro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaSetembro, FieldsDescription.ReceitaBrutaEmpresaSetembro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaSetembro
        {
            get { return m_ReceitaBrutaEmpresaSetembro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaSetembro.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaOutubro
        /// <summary>
        /// October column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaOutubro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaOutubro, FieldsDescription.ReceitaBrutaEmpresaOutubro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaOutubro
        {
            get { return m_ReceitaBrutaEmpresaOutubro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaOutubro.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaNovembro
        /// <summary>
        /// November column of the Empresa revenue set.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaNovembro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaNovembro, FieldsDescription.ReceitaBrutaEmpresaNovembro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaNovembro
        {
            get { return m_ReceitaBrutaEmpresaNovembro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaNovembro.Value = value; }
        }
        #endregion
        #region ReceitaBrutaEmpresaDezembro
        /// <summary>
        /// December column, the last of the twelve Empresa months.
        /// </summary>
        private TableAdapterField m_ReceitaBrutaEmpresaDezembro = new TableAdapterField(FieldsName.ReceitaBrutaEmpresaDezembro, FieldsDescription.ReceitaBrutaEmpresaDezembro, DbType.Decimal);
        public decimal ReceitaBrutaEmpresaDezembro
        {
            get { return m_ReceitaBrutaEmpresaDezembro.GetDecimal(); }
            set { m_ReceitaBrutaEmpresaDezembro.Value = value; }
        }
        #endregion

        #region SimplesNacionalJaneiro

        /// <summary>
        /// Twelve monthly SimplesNacional booleans, one per month from Janeiro to Dezembro, each
        /// read through GetBool. No code here relates them to the revenue months above.
        /// </summary>
        private TableAdapterField m_SimplesNacionalJaneiro = new TableAdapterField(FieldsName.SimplesNacionalJaneiro, FieldsDescription.SimplesNacionalJaneiro, DbType.Boolean);
        public bool SimplesNacionalJaneiro
        {
            get { return m_SimplesNacionalJaneiro.GetBool(); }
            set { m_SimplesNacionalJaneiro.Value = value; }
        }

        #endregion
        #region SimplesNacionalFevereiro

        /// <summary>
        /// February flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalFevereiro = new TableAdapterField(FieldsName.SimplesNacionalFevereiro, FieldsDescription.SimplesNacionalFevereiro, DbType.Boolean);
        public bool SimplesNacionalFevereiro
        {
            get { return m_SimplesNacionalFevereiro.GetBool(); }
            set { m_SimplesNacionalFevereiro.Value = value; }
        }

        #endregion
        #region SimplesNacionalMarco

        /// <summary>
        /// March flag, keyed SimplesNacionalMarco.
        /// </summary>
        private TableAdapterField m_SimplesNacionalMarco = new TableAdapterField(FieldsName.SimplesNacionalMarco, FieldsDescription.SimplesNacionalMarco, DbType.Boolean);
        public bool SimplesNacionalMarco
        {
            get { return m_SimplesNacionalMarco.GetBool(); }
            set { m_SimplesNacionalMarco.Value = value; }
        }

        #endregion
        #region SimplesNacionalAbril

        /// <summary>
        /// April flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalAbril = new TableAdapterField(FieldsName.SimplesNacionalAbril, FieldsDescription.SimplesNacionalAbril, DbType.Boolean);
        public bool SimplesNacionalAbril
        {
            get { return m_SimplesNacionalAbril.GetBool(); }
            set { m_SimplesNacionalAbril.Value = value; }
        }

        #endregion
        #region SimplesNacionalMaio

        /// <summary>
        /// May flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalMaio = new TableAdapterField(FieldsName.SimplesNacionalMaio, FieldsDescription.SimplesNacionalMaio, DbType.Boolean);
        public bool SimplesNacionalMaio
        {
            get { return m_SimplesNacionalMaio.GetBool(); }
            set { m_SimplesNacionalMaio.Value = value; }
        }

        #endregion
        #region SimplesNacionalJunho

        /// <summary>
        /// June flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalJunho = new TableAdapterField(FieldsName.SimplesNacionalJunho, FieldsDescription.SimplesNacionalJunho, DbType.Boolean);
        public bool SimplesNacionalJunho
        {
            get { return m_SimplesNacionalJunho.GetBool(); }
            set { m_SimplesNacionalJunho.Value = value; }
        }

        #endregion
        #region SimplesNacionalJulho

        /// <summary>
        /// July flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalJulho = new TableAdapterField(FieldsName.SimplesNacionalJulho, FieldsDescription.SimplesNacionalJulho, DbType.Boolean);
        public bool SimplesNacionalJulho
        {
            get { return m_SimplesNacionalJulho.GetBool(); }
            set { m_SimplesNacionalJulho.Value = value; }
        }

        #endregion
        #region SimplesNacionalAgosto

        /// <summary>
        /// August flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalAgosto = new TableAdapterField(FieldsName.SimplesNacionalAgosto, FieldsDescription.SimplesNacionalAgosto, DbType.Boolean);
        public bool SimplesNacionalAgosto
        {
            get { return m_SimplesNacionalAgosto.GetBool(); }
            set { m_SimplesNacionalAgosto.Value = value; }
        }

        #endregion
        #region SimplesNacionalSetembro

        /// <summary>
        /// September flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalSetembro = new TableAdapterField(FieldsName.SimplesNacionalSetembro, FieldsDescription.SimplesNacionalSetembro, DbType.Boolean);
        public bool SimplesNacionalSetembro
        {
            get { return m_SimplesNacionalSetembro.GetBool(); }
            set { m_SimplesNacionalSetembro.Value = value; }
        }

        #endregion
        #region SimplesNacionalOutubro

        /// <summary>
        /// October flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalOutubro = new TableAdapterField(FieldsName.SimplesNacionalOutubro, FieldsDescription.SimplesNacionalOutubro, DbType.Boolean);
        public bool SimplesNacionalOutubro
        {
            get { return m_SimplesNacionalOutubro.GetBool(); }
            set { m_SimplesNacionalOutubro.Value = value; }
        }

        #endregion
        #region SimplesNacionalNovembro

        /// <summary>
        /// November flag of the SimplesNacional set.
        /// </summary>
        private TableAdapterField m_SimplesNacionalNovembro = new TableAdapterField(FieldsName.SimplesNacionalNovembro, FieldsDescription.SimplesNacionalNovembro, DbType.Boolean);
        public bool SimplesNacionalNovembro
        {
            get { return m_SimplesNacionalNovembro.GetBool(); }
            set { m_SimplesNacionalNovembro.Value = value; }
        }

        #endregion
        #region SimplesNacionalDezembro

        /// <summary>
        /// December flag, the last of the twelve SimplesNacional months.
        /// </summary>
        private TableAdapterField m_SimplesNacionalDezembro = new TableAdapterField(FieldsName.SimplesNacionalDezembro, FieldsDescription.SimplesNacionalDezembro, DbType.Boolean);
        public bool SimplesNacionalDezembro
        {
            get { return m_SimplesNacionalDezembro.GetBool(); }
            set { m_SimplesNacionalDezembro.Value = value; }
        }
        #endregion
        #endregion
        /// <summary>
        /// Creates a new ResumoOperacoesRepository on each call and passes this instance along with
        /// the six arguments unchanged and in the same order. Any changes the repository makes
        /// therefore land on this object, and its return value, if any, is ignored. When the last
        /// argument is omitted it is false.
        /// </summary>
        public void Reload(int inventarioInicial, int inventarioFinal, DateTime dataInicial, DateTime dataFinal, int entidadeId, bool naoHouveReceitaNoAnoBaseParaEmpresa = false)
        {
            // Reload itself calls no save and does not touch DistribuicoesVA. Persisting the
            // refreshed values, and with them the child lines, is left to a later add or update by
            // the caller.
            new ResumoOperacoesRepository().RealoadResumoOperacoes(this, inventarioInicial, inventarioFinal, dataInicial, dataFinal, entidadeId, naoHouveReceitaNoAnoBaseParaEmpresa);            
        }
        #region Declaração dos Campos da Tabela

        /// <summary>
        /// Column keys: one static readonly string per stored field, and each m_ field passes its
        /// entry as the first TableAdapterField argument. The struct has no instance members and
        /// acts only as a container for these strings. The four Total properties have no entry
        /// because they are not stored.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each value here equals its member name. Renaming a member without its string, or the
            /// reverse, makes the code name and the stored key diverge.
            /// </summary>
            public static readonly string ID = "ID";
            /// <summary>
            /// The ID and EscrituracaoID keys are the only two built for DbType.Int32; every other
            /// key below is paired with a decimal or boolean field.
            /// </summary>
            public static readonly string EscrituracaoID = "EscrituracaoID";
            /// <summary>
            /// The twelve Resumo keys come in the same order as their fields: Mercadoria before
            /// Servico, and within each, Entrada and Saida for Estado, OutrosEstados and Exterior.
            /// </summary>
            public static readonly string ResumoMercadoriaEntradaEstado = "ResumoMercadoriaEntradaEstado";
            public static readonly string ResumoMercadoriaSaidaEstado = "ResumoMercadoriaSaidaEstado";
            public static readonly string ResumoMercadoriaEntradaOutrosEstados = "ResumoMercadoriaEntradaOutrosEstados";
            public static readonly string ResumoMercadoriaSaidaOutrosEstados = "ResumoMercadoriaSaidaOutrosEstados";
            public static readonly string ResumoMercadoriaEntradaExterior = "ResumoMercadoriaEntradaExterior";
            public static readonly string ResumoMercadoriaSaidaExterior = "ResumoMercadoriaSaidaExterior";
            public static readonly string ResumoServicoEntradaEstado = "ResumoServicoEntradaEstado";
            public static readonly string ResumoServicoSaidaEstado = "ResumoServicoSaidaEstado";
            public static readonly string ResumoServicoEntradaOutrosEstados = "ResumoServicoEntradaOutrosEstados";
            public static readonly string ResumoServicoSaidaOutrosEstados = "ResumoServicoSaidaOutrosEstados";
            public static readonly string ResumoServicoEntradaExterior = "ResumoServicoEntradaExterior";
            public static readonly string ResumoServicoSaidaExterior = "ResumoServicoSaidaExterior";

            /// <summary>
            /// Adjustment keys: five Entrada entries followed by six Saida entries, matching the
            /// fields declared above.
            /// </summary>
            public static readonly string EntradaOpRelativasAtivoImobilizado = "EntradaOpRelativasAtivoImobilizado";
            public static readonly string EntradaOpRelativasUsoConsumo = "EntradaOpRelativasUsoConsumo";
            public static readonly string EntradaIPIEntradaMateriaPrima = "EntradaIPIEntradaMateriaPrima";
            public static readonly string EntradaOpqueNaoSaoFGdoICMS = "EntradaOpqueNaoSaoFGdoICMS";
            public static readonly string EntradaICMSRetidoSubstTributaria = "EntradaICMSRetidoSubstTributaria";
            public static readonly string SaidaOpRelativasAtivoImobilizado = "SaidaOpRelativasAtivoImobilizado";
            public static readonly string SaidaOpRelativasUsoConsumo = "SaidaOpRelativasUsoConsumo";
            /// <summary>
            /// The two IPI exit keys differ only by the Nao in the middle, so check which one a
            /// caller means before swapping them.
            /// </summary>
            public static readonly string SaidaIPINaoIntegraBaseICMS = "SaidaIPINaoIntegraBaseICMS";
            public static readonly string SaidaIPIIntegraBaseICMS = "SaidaIPIIntegraBaseICMS";
            public static readonly string SaidaOpqueNaoSaoFGdoICMS = "SaidaOpqueNaoSaoFGdoICMS";
            public static readonly string SaidaICMSRetidoSubstTributaria = "SaidaICMSRetidoSubstTributaria";

            /// <summary>
            /// Stock and import keys, all paired with decimal fields.
            /// </summary>
            public static readonly string EstoqueInicial = "EstoqueInicial";
            public static readonly string EstoqueFinal = "EstoqueFinal";
            public static readonly string ImportacaoDestinadaIndustOuComerc = "ImportacaoDestinadaIndustOuComerc";

            // Caixas de campos de Seleção
            public static readonly string EstabelecimentoPrincipal = "EstabelecimentoPrincipal";
            /// <summary>
            /// Selection keys for the boolean fields; their order here differs from the property
            /// order above, which does not matter because each field looks up its key by name.
            /// </summary>
            public static readonly string EstabelecimentoUnico = "EstabelecimentoUnico";
            public static readonly string EstabelecimentoSemReceita = "EstabelecimentoSemReceita";
            public static readonly string EmpresaSemReceita = "EmpresaSemReceita";            
            public static readonly string ApresentouMovimentosDeOperacoesOuPrestacoes = "ApresentouMovimentosDeOperacoesOuPrestacoes";
            public static readonly string PraticouOperacoesOuPrestacoesNaoRegistradas = "PraticouOperacoesOuPrestacoesNaoRegistradas";
            public static readonly string ExerceuAtividadeIndustriaComercio = "ExerceuAtividadeIndustriaComercio";
            public static readonly string ExerceuAtividadeGeracaoEnergiaEletrica = "ExerceuAtividadeGeracaoEnergiaEletrica";
            public static readonly string ProdutoAgropecuario = "ProdutoAgropecuario";
            public static readonly string ContribuintePossuiEstabelecimentoDispensado = "ContribuintePossuiEstabelecimentoDispensado";
            /// <summary>
            /// Kept exactly as spelled, since the m_ field for ContribuinteAutoriazadoRecolherICMS
            /// is built from this string.
            /// </summary>
            public static readonly string ContribuinteAutoriazadoRecolherICMS = "ContribuinteAutoriazadoRecolherICMS";


            // Campos de receita bruta
            public static readonly string ReceitaBrutaEstabelecimentoJaneiro = "ReceitaBrutaEstabelecimentoJaneiro";
            /// <summary>
            /// The monthly Estabelecimento revenue keys run Janeiro to Dezembro, twelve entries in
            /// total.
            /// </summary>
            public static readonly string ReceitaBrutaEstabelecimentoFevereiro = "ReceitaBrutaEstabelecimentoFevereiro";
            public static readonly string ReceitaBrutaEstabelecimentoMarco = "ReceitaBrutaEstabelecimentoMarco";
            public static readonly string ReceitaBrutaEstabelecimentoAbril = "ReceitaBrutaEstabelecimentoAbril";
            public static readonly string ReceitaBrutaEstabelecimentoMaio = "ReceitaBrutaEstabelecimentoMaio";
            public static readonly string ReceitaBrutaEstabelecimentoJunho = "ReceitaBrutaEstabelecimentoJunho";
            public static readonly string ReceitaBrutaEstabelecimentoJulho = "ReceitaBrutaEstabelecimentoJulho";
            public static readonly string ReceitaBrutaEstabelecimentoAgosto = "ReceitaBrutaEstabelecimentoAgosto";
            public static readonly string ReceitaBrutaEstabelecimentoSetembro = "ReceitaBrutaEstabelecimentoSetembro";
            public static readonly string ReceitaBrutaEstabelecimentoOutubro = "ReceitaBrutaEstabelecimentoOutubro";
            public static readonly string ReceitaBrutaEstabelecimentoNovembro = "ReceitaBrutaEstabelecimentoNovembro";
            public static readonly string ReceitaBrutaEstabelecimentoDezembro = "ReceitaBrutaEstabelecimentoDezembro";

            /// <summary>
            /// Empresa revenue keys, twelve entries that follow the same month order as the
            /// Estabelecimento block.
            /// </summary>
            public static readonly string ReceitaBrutaEmpresaJaneiro = "ReceitaBrutaEmpresaJaneiro";
            public static readonly string ReceitaBrutaEmpresaFevereiro = "ReceitaBrutaEmpresaFevereiro";
            public static readonly string ReceitaBrutaEmpresaMarco = "ReceitaBrutaEmpresaMarco";
            public static readonly string ReceitaBrutaEmpresaAbril = "ReceitaBrutaEmpresaAbril";
            public static readonly string ReceitaBrutaEmpresaMaio = "ReceitaBrutaEmpresaMaio";
            public static readonly string ReceitaBrutaEmpresaJunho = "ReceitaBrutaEmpresaJunho";
            public static readonly string ReceitaBrutaEmpresaJulho = "ReceitaBrutaEmpresaJulho";
            public static readonly string ReceitaBrutaEmpresaAgosto = "ReceitaBrutaEmpresaAgosto";
            public static readonly string ReceitaBrutaEmpresaSetembro = "ReceitaBrutaEmpresaSetembro";
            public static readonly string ReceitaBrutaEmpresaOutubro = "ReceitaBrutaEmpresaOutubro";
            public static readonly string ReceitaBrutaEmpresaNovembro = "ReceitaBrutaEmpresaNovembro";
            public static readonly string ReceitaBrutaEmpresaDezembro = "ReceitaBrutaEmpresaDezembro";

            /// <summary>
            /// SimplesNacional keys, one per month, each paired with a boolean field.
            /// </summary>
            public static readonly string SimplesNacionalJaneiro = "SimplesNacionalJaneiro";
            public static readonly string SimplesNacionalFevereiro = "SimplesNacionalFevereiro";
            public static readonly string SimplesNacionalMarco = "SimplesNacionalMarco";
            public static readonly string SimplesNacionalAbril = "SimplesNacionalAbril";
            public static readonly string SimplesNacionalMaio = "SimplesNacionalMaio";
            public static readonly string SimplesNacionalJunho = "SimplesNacionalJunho";
            public static readonly string SimplesNacionalJulho = "SimplesNacionalJulho";
            public static readonly string SimplesNacionalAgosto = "SimplesNacionalAgosto";
            public static readonly string SimplesNacionalSetembro = "SimplesNacionalSetembro";
            public static readonly string SimplesNacionalOutubro = "SimplesNacionalOutubro";
            public static readonly string SimplesNacionalNovembro = "SimplesNacionalNovembro";
            public static readonly string SimplesNacionalDezembro = "SimplesNacionalDezembro";
        }

        /// <summary>
        /// Human-readable labels passed as the second TableAdapterField argument. Unlike FieldsName
        /// they are not unique: the Mercadoria and Servico amounts share labels such as Entrada
        /// Estado, and each Entrada/Saida adjustment pair shares its text. A label alone therefore
        /// cannot identify a field.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// ID is the only entry whose label is the same as its key.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string EscrituracaoID = "ID da Escrituração";
            /// <summary>
            /// The six merchandise labels repeat exactly as the six service labels that follow,
            /// differing only in which FieldsName key they are attached to.
            /// </summary>
            public static readonly string ResumoMercadoriaEntradaEstado = "Entrada Estado";
            public static readonly string ResumoMercadoriaSaidaEstado = "Saida Estado";
            public static readonly string ResumoMercadoriaEntradaOutrosEstados = "Entrada Outros Estados";
            public static readonly string ResumoMercadoriaSaidaOutrosEstados = "Saida Outros Estados";
            public static readonly string ResumoMercadoriaEntradaExterior = "Entrada Exterior";
            public static readonly string ResumoMercadoriaSaidaExterior = "Saida Exterior";
            /// <summary>
            /// Service labels, textually identical to the merchandise labels above.
            /// </summary>
            public static readonly string ResumoServicoEntradaEstado = "Entrada Estado";
            public static readonly string ResumoServicoSaidaEstado = "Saida Estado";
            public static readonly string ResumoServicoEntradaOutrosEstados = "Entrada Outros Estados";
            public static readonly string ResumoServicoSaidaOutrosEstados = "Saida Outros Estados";
            public static readonly string ResumoServicoEntradaExterior = "Entrada Exterior";
            public static readonly string ResumoServicoSaidaExterior = "Saida Exterior";
            /// <summary>
            /// The Entrada and Saida adjustment labels come in matching pairs, such as these ativo
            /// imobilizado texts at the start of each group.
            /// </summary>
            public static readonly string EntradaOpRelativasAtivoImobilizado = "Operações Relativas ao Ativo Imobilizado";
            public static readonly string EntradaOpRelativasUsoConsumo = "Operações Relativas ao Uso ou Consumo";
            public static readonly string EntradaIPIEntradaMateriaPrima = "IPI nas Entradas de Matéria Prima";
            public static readonly string EntradaOpqueNaoSaoFGdoICMS = "Operações/Prestações que não são FG do ICMS ou não Utilizadas no VA de Mercadorias (Especif)";
            public static readonly string EntradaICMSRetidoSubstTributaria = "ICMS Retido por Substituição Tributária";
            public static readonly string SaidaOpRelativasAtivoImobilizado = "Operações Relativas ao Ativo Imobilizado";
            public static readonly string SaidaOpRelativasUsoConsumo = "Operações Relativas ao Uso ou Consumo";
            /// <summary>
            /// The two IPI exit labels differ by the words não Integra versus Integra, which is the
            /// only difference a user sees between the two columns.
            /// </summary>
            public static readonly string SaidaIPINaoIntegraBaseICMS = "IPI que não Integra a Base de Cálculo de ICMS";
            public static readonly string SaidaIPIIntegraBaseICMS = "IPI que Integra a Base de Cálculo de ICMS";
            public static readonly string SaidaOpqueNaoSaoFGdoICMS = "Operações/Prestações que não são FG do ICMS ou não Utilizadas no VA de Mercadorias (Especif)";
            public static readonly string SaidaICMSRetidoSubstTributaria = "ICMS Retido por Substituição Tributária";
            /// <summary>
            /// Plain labels for the stock and import columns.
            /// </summary>
            public static readonly string EstoqueInicial = "Estoque Inicial";
            public static readonly string EstoqueFinal = "Estoque Final";
            public static readonly string ImportacaoDestinadaIndustOuComerc = "Importações Destinadas a Industrialização ou Comercialização";
            /// <summary>
            /// The selection labels are full sentences, some ending in a period. The class applies
            /// no trimming or length check when a field is built with them.
            /// </summary>
            public static readonly string ApresentouMovimentosDeOperacoesOuPrestacoes = "Apresentou Movimento de Operações com Mercadorias ou Prestação de Serviços alcançada pela incidência do ICMS.";
            public static readonly string PraticouOperacoesOuPrestacoesNaoRegistradas = "Praticou Operações ou Prestações não registradas ou não acobertadas por documentação fiscal, denunciadas espontaneamente ou apuradas mediante ação fiscal, inclusive em exercícios anteriores, cujo crédito tributário tenha se tornado definitivo no ano-base";
            public static readonly string ExerceuAtividadeIndustriaComercio = "Indústria, Comércio, Produção Agropecuária, Extração Vegetal ou Atividade Pesqueira.";
            public static readonly string ExerceuAtividadeGeracaoEnergiaEletrica = "Prestação de Serviço de Transporte Interestadual ou Intermunicipal.";
            public static readonly string ProdutoAgropecuario = "Produtos Agropecuários ou da Atividade Pesqueira adquiridos com trânsito acobertado por nota fiscal emitida pelo próprio adquirente e não acompanhado por nota fiscal emitida pelo fornecedor.";
            public static readonly string ContribuintePossuiEstabelecimentoDispensado = "Contribuinte autorizado, em processo ou legislação específica, a possuir estabelecimento dispensado de inscrição estadual ou a centralizar operações de estabelecimento inscrito.";
            public static readonly string ContribuinteAutoriazadoRecolherICMS = "Contribuinte autorizado, em processo de Regime Especial, a recolher ICMS devido nas operações praticadas por revendedores autônomos.";
            /// <summary>
            /// The double space before the equals sign has no effect; the label is the string on
            /// the right.
            /// </summary>
            public static readonly string EstabelecimentoPrincipal  = "Estabelecimento Principal ou Único no Estado.";
            public static readonly string EstabelecimentoUnico = "Estabelecimento Único em Território Nacional.";
            /// <summary>
            /// The two no-revenue labels differ only in p/ o Estabelecimento versus p/ a Empresa.
            /// </summary>
            public static readonly string EstabelecimentoSemReceita = "Não Houve Receita no Ano-Base p/ o Estabelecimento.";
            public static readonly string EmpresaSemReceita = "Não Houve Receita no Ano-Base p/ a Empresa.";

            // Campos de receita bruta
            public static readonly string ReceitaBrutaEstabelecimentoJaneiro = "Receita Bruta do Estabelecimento no Mes de Janeiro";
            /// <summary>
            /// Monthly labels follow one pattern, the base text plus the month name. A new
            /// month-based column would follow the same form.
            /// </summary>
            public static readonly string ReceitaBrutaEstabelecimentoFevereiro = "Receita Bruta do Estabelecimento no Mes de Fevereiro";
            public static readonly string ReceitaBrutaEstabelecimentoMarco = "Receita Bruta do Estabelecimento no Mes de Marco";
            public static readonly string ReceitaBrutaEstabelecimentoAbril = "Receita Bruta do Estabelecimento no Mes de Abril";
            public static readonly string ReceitaBrutaEstabelecimentoMaio = "Receita Bruta do Estabelecimento no Mes de Maio";
            public static readonly string ReceitaBrutaEstabelecimentoJunho = "Receita Bruta do Estabelecimento no Mes de Junho";
            public static readonly string ReceitaBrutaEstabelecimentoJulho = "Receita Bruta do Estabelecimento no Mes de Julho";
            public static readonly string ReceitaBrutaEstabelecimentoAgosto = "Receita Bruta do Estabelecimento no Mes de Agosto";
            public static readonly string ReceitaBrutaEstabelecimentoSetembro = "Receita Bruta do Estabelecimento no Mes de Setembro";
            public static readonly string ReceitaBrutaEstabelecimentoOutubro = "Receita Bruta do Estabelecimento no Mes de Outubro";
            public static readonly string ReceitaBrutaEstabelecimentoNovembro = "Receita Bruta do Estabelecimento no Mes de Novembro";
            public static readonly string ReceitaBrutaEstabelecimentoDezembro = "Receita Bruta do Estabelecimento no Mes de Dezembro";

            /// <summary>
            /// Empresa monthly labels, parallel to the Estabelecimento labels with Empresa in place
            /// of Estabelecimento.
            /// </summary>
            public static readonly string ReceitaBrutaEmpresaJaneiro = "Receita Bruta da Empresa no Mes de Janeiro";
            public static readonly string ReceitaBrutaEmpresaFevereiro = "Receita Bruta da Empresa no Mes de Fevereiro";
            public static readonly string ReceitaBrutaEmpresaMarco = "Receita Bruta da Empresa no Mes de Marco";
            public static readonly string ReceitaBrutaEmpresaAbril = "Receita Bruta da Empresa no Mes de Abril";
            public static readonly string ReceitaBrutaEmpresaMaio = "Receita Bruta da Empresa no Mes de Maio";
            public static readonly string ReceitaBrutaEmpresaJunho = "Receita Bruta da Empresa no Mes de Junho";
            public static readonly string ReceitaBrutaEmpresaJulho = "Receita Bruta da Empresa no Mes de Julho";
            public static readonly string ReceitaBrutaEmpresaAgosto = "Receita Bruta da Empresa no Mes de Agosto";
            public static readonly string ReceitaBrutaEmpresaSetembro = "Receita Bruta da Empresa no Mes de Setembro";
            public static readonly string ReceitaBrutaEmpresaOutubro = "Receita Bruta da Empresa no Mes de Outubro";
            public static readonly string ReceitaBrutaEmpresaNovembro = "Receita Bruta da Empresa no Mes de Novembro";
            public static readonly string ReceitaBrutaEmpresaDezembro = "Receita Bruta da Empresa no Mes de Dezembro";
            
            /// <summary>
            /// Each SimplesNacional label is its key split into words, with the month name at the
            /// end.
            /// </summary>
            public static readonly string SimplesNacionalJaneiro = "Simples Nacional Janeiro";
            public static readonly string SimplesNacionalFevereiro = "Simples Nacional Fevereiro";
            public static readonly string SimplesNacionalMarco = "Simples Nacional Marco";
            public static readonly string SimplesNacionalAbril = "Simples Nacional Abril";
            public static readonly string SimplesNacionalMaio = "Simples Nacional Maio";
            public static readonly string SimplesNacionalJunho = "Simples Nacional Junho";
            public static readonly string SimplesNacionalJulho = "Simples Nacional Julho";
            public static readonly string SimplesNacionalAgosto = "Simples Nacional Agosto";
            public static readonly string SimplesNacionalSetembro = "Simples Nacional Setembro";
            public static readonly string SimplesNacionalOutubro = "Simples Nacional Outubro";
            public static readonly string SimplesNacionalNovembro = "Simples Nacional Novembro";
            public static readonly string SimplesNacionalDezembro = "Simples Nacional Dezembro";
        }

        #endregion
    }
}
