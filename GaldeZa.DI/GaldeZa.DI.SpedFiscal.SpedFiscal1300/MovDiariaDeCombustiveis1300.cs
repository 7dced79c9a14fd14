/*
 * Maps one row of the MovDiariaDeCombustiveis1300 table to typed properties, each backed by a
 * TableAdapterField that holds its column name, label, type and size. The row also holds a list of
 * MovDiariaDeCombustiveisPorTanque1310 children, linked to it through their Registro1300Id. After
 * an add or update, the handlers stamp this row's Id on every child and save each one. Before a
 * remove, the children are reloaded from the database and removed, so the delete reaches rows that
 * were never loaded. CalcularCampos derives the available and book stock from the entered volumes,
 * because the setters do not recompute them.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1300
{
    public class MovDiariaDeCombustiveis1300 : TableAdapter
    {
        public MovDiariaDeCombustiveis1300() : base(Definition.TableName, false)
        {
            // The handlers are attached once per instance: children are saved after an add or
            // update, and deleted before a remove.
            this.OnAfterAdd += AoSalvar;
            this.OnAfterUpdate += AoSalvar;
            this.OnBeforeRemove += AoRemover;
          
        }
        /// <summary>
        /// Starts empty rather than null, so AoSalvar and AoRemover can iterate without a check.
        /// LoadMovDiariaDeCombustiveisPorTanque1310S replaces the whole list with what the database
        /// holds, so children that exist only in memory are dropped.
        /// </summary>
        public List<MovDiariaDeCombustiveisPorTanque1310> MovDiariaDeCombustiveisPorTanque1310S { get; set; } = new List<MovDiariaDeCombustiveisPorTanque1310>();

        /// <summary>
        /// Copies this row's Id into every child's Registro1300Id before saving any child, so
        /// children built in memory are written already linked to this parent.
        /// </summary>
        private void AoSalvar(object sender, TableAdapterEventArgs e)
        {
            MovDiariaDeCombustiveisPorTanque1310S.ForEach(x => x.Registro1300Id = Id);
            MovDiariaDeCombustiveisPorTanque1310S.ForEach(x => x.Salvar());
        }

        /// <summary>
        /// Reloads before removing because the list may hold only what the caller built in memory.
        /// The reload lists every 1310 row whose Registro1300Id equals this Id, and each of those
        /// is removed.
        /// </summary>
        private void AoRemover(object sender, TableAdapterEventArgs e)
        {
            LoadFilhos();
            MovDiariaDeCombustiveisPorTanque1310S.ForEach(x => x.Remove());
        }

        /// <summary>
        /// Single entry point for loading dependents; it loads the per-tank 1310 list, and that in
        /// turn asks each child to load its own.
        /// </summary>
        public void LoadFilhos()
        {
            LoadMovDiariaDeCombustiveisPorTanque1310S();
        }

        /// <summary>
        /// Id is the only field here declared with the two trailing true arguments. Salvar treats
        /// Id greater than 0 as an existing row.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 60);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        private readonly TableAdapterField m_DataFechamentoMov = new TableAdapterField(FieldsName.DataFechamentoMov, FieldsDescription.DataFechamentoMov, DbType.DateTime);
        /// <summary>
        /// Every volume column in this class is declared as Decimal with the same 19 and 3 size
        /// arguments; their labels in FieldsDescription mark them as litres.
        /// </summary>
        private readonly TableAdapterField m_EstoqueInicialDia = new TableAdapterField(FieldsName.EstoqueInicialDia, FieldsDescription.EstoqueInicialDia, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeEntradaDia = new TableAdapterField(FieldsName.VolumeEntradaDia, FieldsDescription.VolumeEntradaDia, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeDisponivel = new TableAdapterField(FieldsName.VolumeDisponivel, FieldsDescription.VolumeDisponivel, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_EstoqueEscritural = new TableAdapterField(FieldsName.EstoqueEscritural, FieldsDescription.EstoqueEscritural, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeSaida = new TableAdapterField(FieldsName.VolumeSaida, FieldsDescription.VolumeSaida, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_ValorDePerda = new TableAdapterField(FieldsName.ValorDePerda, FieldsDescription.ValorDePerda, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_ValorDeGanho = new TableAdapterField(FieldsName.ValorDeGanho, FieldsDescription.ValorDeGanho, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_EstoqueDeFechamento = new TableAdapterField(FieldsName.EstoqueDeFechamento, FieldsDescription.EstoqueDeFechamento, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_TipoCombustivel = new TableAdapterField(FieldsName.TipoCombustivel, FieldsDescription.TipoCombustivel, DbType.String, 10, null, false, false);

        /// <summary>
        /// Salvar reads Id to choose between insert and update. AoSalvar copies it into each child,
        /// and it is the filter value when loading children.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public string ItemCode
        {
            get => m_ItemCode.GetString();
            set => m_ItemCode.Value = value;
        }

        public string ItemName
        {
            get => m_ItemName.GetString();
            set => m_ItemName.Value = value;
        }

        public DateTime DataFechamentoMov
        {
            get => m_DataFechamentoMov.GetDateTime();
            set => m_DataFechamentoMov.Value = value;
        }

        public decimal EstoqueInicialDia
        {
            get => m_EstoqueInicialDia.GetDecimal();
            set => m_EstoqueInicialDia.Value = value;
        }

        public decimal VolumeEntradaDia
        {
            get => m_VolumeEntradaDia.GetDecimal();
            set => m_VolumeEntradaDia.Value = value;
        }

        public decimal VolumeDisponivel
        {
            get => m_VolumeDisponivel.GetDecimal();
            set => m_VolumeDisponivel.Value = value;
        }

        public decimal EstoqueEscritural
        {
            get => m_EstoqueEscritural.GetDecimal();
            set => m_EstoqueEscritural.Value = value;
        }

        public decimal VolumeSaida
        {
            get => m_VolumeSaida.GetDecimal();
            set => m_VolumeSaida.Value = value;
        }

        public decimal ValorDePerda
        {
            get => m_ValorDePerda.GetDecimal();
            set => m_ValorDePerda.Value = value;
        }

        public decimal ValorDeGanho
        {
            get => m_ValorDeGanho.GetDecimal();
            set => m_ValorDeGanho.Value = value;
        }

        public decimal EstoqueDeFechamento
        {
            get => m_EstoqueDeFechamento.GetDecimal();
            set => m_EstoqueDeFechamento.Value = value;
        }

        /// <summary>
        /// Queries every 1310 row whose Registro1300Id equals this Id, replaces the list with the
        /// result, then has each child load its own dependents. For a record whose Id is still 0,
        /// the filter looks for children keyed to 0.
        /// </summary>
        public void LoadMovDiariaDeCombustiveisPorTanque1310S()
        {
            MovDiariaDeCombustiveisPorTanque1310S =
                DBGaldeZa.GetAll<MovDiariaDeCombustiveisPorTanque1310>(new KeyValuePair<string, object>(
                    MovDiariaDeCombustiveisPorTanque1310.FieldsName.Registro1300Id, Id));

            MovDiariaDeCombustiveisPorTanque1310S.ForEach(c => c.LoadFilhos());
        }

        /// <summary>
        /// Order matters because EstoqueEscritural reads the freshly set VolumeDisponivel. Example:
        /// EstoqueInicialDia 1000, VolumeEntradaDia 500 and VolumeSaida 1200 give VolumeDisponivel
        /// 1500 and EstoqueEscritural 300. Loss, gain and closing stock are left as they are.
        /// </summary>
        public void CalcularCampos()
        {
            VolumeDisponivel = EstoqueInicialDia + VolumeEntradaDia;
            EstoqueEscritural = VolumeDisponivel - VolumeSaida;
        }

        /// <summary>
        /// Chooses the state from Id: 0 or below means Insert, while an Id such as 7 means Update.
        /// DBGaldeZa.Save then writes the row.
        /// </summary>
        public void Salvar()
        {
            if (this.Id > 0)
            {
                StateRecord = eState.Update;
            }
            else
            {
                StateRecord = eState.Insert;
            }

            DBGaldeZa.Save(this);
            // Resets the state once the write returns, so the object is not left marked for insert
            // or update.
            StateRecord = eState.Nothing;
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MovDiariaDeCombustiveis1300";
        }

        /// <summary>
        /// Column names used both to declare the fields and as query keys, such as the EntidadeId
        /// and DataFechamentoMov filters in SpedFiscal1300Servico.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string DataFechamentoMov = "DataFechamentoMov";
            public static readonly string EstoqueInicialDia = "EstoqueInicialDia";
            public static readonly string VolumeEntradaDia = "VolumeEntradaDia";
            public static readonly string VolumeDisponivel = "VolumeDisponivel";
            public static readonly string EstoqueEscritural = "EstoqueEscritural";
            public static readonly string VolumeSaida = "VolumeSaida";
            public static readonly string ValorDePerda = "ValorDePerda";
            public static readonly string ValorDeGanho = "ValorDeGanho";
            public static readonly string EstoqueDeFechamento = "EstoqueDeFechamento";
            public static readonly string TipoCombustivel = "TipoCombustivel";

        }

        /// <summary>
        /// Display labels for each field; the (L) suffix marks volumes in litres.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicio = "Data Início";
            public static readonly string DataFinal = "Data Final";
            public static readonly string ItemCode = "Cod. do Item";
            public static readonly string ItemName = "Desc.do Item";
            public static readonly string DataFechamentoMov = "Data de Fechamento do Movimento";
            public static readonly string EstoqueInicialDia = "Estoque no Início do Dia (L)";
            public static readonly string VolumeEntradaDia = "Volume Recebido no Dia (L)";
            public static readonly string VolumeDisponivel = "Volume Disponível (L)";
            public static readonly string EstoqueEscritural = "Estoque Escritural (L)";
            public static readonly string VolumeSaida = "Volume Total de Saída (L)";
            public static readonly string ValorDePerda = "Valor da Perda (L)";
            public static readonly string ValorDeGanho = "Valor de Ganho (L)";
            public static readonly string EstoqueDeFechamento = "Estoque de Fechamento (L)";
            public static readonly string TipoCombustivel = "Tipo de combustível";

        }
    }
}
