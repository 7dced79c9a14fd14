/*
 * Maps one row of the LcdprContasBancarias table and keeps a list of LcdprContasRazao child rows
 * in step with it through the base adapter's lifecycle events. After a select, the child list is
 * reloaded by this row's ID. After an add or update, each child gets the current ID in
 * LcdprContaBancariaId and the list goes to SaveLines. A remove reloads the stored children
 * beforehand and sets them to eState.Removed afterwards. Columns are TableAdapterField instances
 * read and written through typed properties, named by FieldsName and labelled by
 * FieldsDescription.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LinqToDB.Mapping;
using Obberel.DI;
using GaldeZa.Comum;
using GaldeZa.Infra.DB.Sqlite;
using GaldeZa.Tipos.Eventos;
using System.Data;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprContasBancarias : TableAdapter
    {
        /// <summary>
        /// Handlers are wired per instance, so each object reacts only to its own events. The list
        /// starts empty rather than null, so the add and update handlers, which call ForEach on it,
        /// also work on an object that never ran a select.
        /// </summary>
        public LcdprContasBancarias() : base(Definition.TableName, false)
        {             
            OnAfterAdd += LcdprContasBancarias_OnAfterAdd;
            OnAfterSelect += LcdprContasBancarias_OnAfterSelect;
            OnAfterUpdate += LcdprContasBancarias_OnAfterUpdate;
            OnBeforeRemove += LcdprContasBancarias_OnBeforeRemove;
            OnAfterRemove += LcdprContasBancarias_OnAfterRemove;

            LcdprContasRazaoList = new List<LcdprContasRazao>();
        }

        /// <summary>
        /// Runs after the row itself is gone. The list, filled from the database in the
        /// before-remove step, is given eState.Removed and passed to SaveLines, so the child rows
        /// linked to this ID follow the parent out.
        /// </summary>
        private void LcdprContasBancarias_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            LcdprContasRazaoList.SetState(eState.Removed);
            SaveLines(LcdprContasRazaoList);
        }

        /// <summary>
        /// Order matters here. The in-memory list is first passed to SaveLines, then replaced with
        /// every stored LcdprContasRazao whose LcdprContaBancariaId equals ID, and saved again. The
        /// reload has to happen at this point, while ID still names the row, because the
        /// after-remove handler works only on whatever this list holds.
        /// </summary>
        private void LcdprContasBancarias_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            SaveLines(LcdprContasRazaoList);
            LcdprContasRazaoList = DBGaldeZa.GetAll<LcdprContasRazao>(new KeyValuePair<string, object>(LcdprContasRazao.FieldsName.LcdprContaBancariaId, ID));
            SaveLines(LcdprContasRazaoList);
        }

        /// <summary>
        /// Stamps ID into every child before saving, as after an add, so children put into the list
        /// while editing end up tied to this account.
        /// </summary>
        private void LcdprContasBancarias_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            LcdprContasRazaoList.ForEach(c => {
                c.LcdprContaBancariaId = ID;
            });

            SaveLines(LcdprContasRazaoList);
        }

        /// <summary>
        /// Replaces the list wholesale with the stored children for this ID, dropping any unsaved
        /// entries held before the select. For example, after selecting the account with ID 7, the
        /// list holds exactly the LcdprContasRazao rows whose LcdprContaBancariaId is 7.
        /// </summary>
        private void LcdprContasBancarias_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LcdprContasRazaoList = DBGaldeZa.GetAll<LcdprContasRazao>(new KeyValuePair<string, object>(LcdprContasRazao.FieldsName.LcdprContaBancariaId, ID));
        }

        /// <summary>
        /// Runs once the add is done, so each child receives whatever ID holds at that moment. With
        /// an empty list this reduces to a SaveLines call on nothing.
        /// </summary>
        private void LcdprContasBancarias_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            LcdprContasRazaoList.ForEach(c => {
                c.LcdprContaBancariaId = ID;
            });

            SaveLines(LcdprContasRazaoList);
        }      

        /// <summary>
        /// ID is the key every child-list handler filters or stamps with. Unlike the other columns,
        /// it is built with the extra numeric and boolean arguments.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32 , 11, 0, true, true);
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }

        TableAdapterField m_LcdprEntidadeBancariaId = new TableAdapterField(FieldsName.LcdprEntidadeBancariaId, FieldsDescription.LcdprEntidadeBancariaId, DbType.Int32);
        public int LcdprEntidadeBancariaId { get { return m_LcdprEntidadeBancariaId.GetInt32(); } set { m_LcdprEntidadeBancariaId.Value = value; } }

        TableAdapterField m_Conta = new TableAdapterField(FieldsName.Conta, FieldsDescription.Conta, 3);
        public string Conta { get { return m_Conta.GetString(); } set { m_Conta.Value = value; } }

        TableAdapterField m_NomeContaBancaria = new TableAdapterField(FieldsName.NomeContaBancaria, FieldsDescription.NomeContaBancaria, 100);
        public string NomeContaBancaria { get { return m_NomeContaBancaria.GetString(); } set { m_NomeContaBancaria.Value = value; } }

        TableAdapterField m_CodigoPais = new TableAdapterField(FieldsName.CodigoPais, FieldsDescription.CodigoPais, 3);
        public string CodigoPais { get { return m_CodigoPais.GetString(); } set { m_CodigoPais.Value = value; } }
        /// <summary>
        /// NomePais has no TableAdapterField behind it, so unlike its neighbours its value lives
        /// only on this object.
        /// </summary>
        public string NomePais{ get; set; }

        TableAdapterField m_Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, 3);
        public string Banco { get { return m_Banco.GetString(); } set { m_Banco.Value = value; } }

        TableAdapterField m_NomeBanco = new TableAdapterField(FieldsName.NomeBanco, FieldsDescription.NomeBanco, 30);
        public string NomeBanco { get { return m_NomeBanco.GetString(); } set { m_NomeBanco.Value = value; } }

        TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, 4);
        public string Agencia { get { return m_Agencia.GetString(); } set { m_Agencia.Value = value; } }

        TableAdapterField m_NumeroConta = new TableAdapterField(FieldsName.NumeroConta, FieldsDescription.NumeroConta, 16);
        public string NumeroConta { get { return m_NumeroConta.GetString(); } set { m_NumeroConta.Value = value; } }

        /// <summary>
        /// Child rows owned by this account. The select handler replaces this list, and the add,
        /// update and remove handlers save through it, so assigning a different list here changes
        /// what the next save touches.
        /// </summary>
        public List<LcdprContasRazao> LcdprContasRazaoList { get; set; }

        public struct Definition
        {
            public static readonly string TableName = "LcdprContasBancarias";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprEntidadeBancariaId = "LcdprEntidadeBancariaId";
            public static readonly string Conta = "Conta";
            public static readonly string NomeContaBancaria = "NomeContaBancaria";
            public static readonly string CodigoPais = "CodigoPais";
            public static readonly string Banco = "Banco";
            public static readonly string NomeBanco = "NomeBanco";
            public static readonly string Agencia = "Agencia";
            public static readonly string NumeroConta = "NumeroConta";
            public static readonly string NomePais = "Nome do Pais";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprEntidadeBancariaId = "Código Conta Bancária";
            public static readonly string Conta = "Conta";
            public static readonly string NomeContaBancaria = "Nome Conta Bancária";
            public static readonly string CodigoPais = "Código Pais";
            public static readonly string Banco = "Banco";
            public static readonly string NomeBanco = "Nome do Banco";
            public static readonly string Agencia = "Agência";
            public static readonly string NumeroConta = "Número da Conta";
            public static readonly string NomePais = "Nome do Pais";
        }
    }
}
